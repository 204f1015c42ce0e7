/*
 * Shows the intro help screens on the first two launches and the pause screen otherwise, each
 * under a language overlay picked from the system language. Start counts launches in PlayerPrefs.
 * On the intro path it freezes time and the player, puts help screen 1 on the pause panel and
 * prepares help screen 2 and the pause texture. show2ndHelpScreen and then showPauseScreen step
 * through the intro using those fields, so both need Start's intro path to have run first. The
 * three language methods differ only in the asset names they load.
 */
using UnityEngine;

/// <summary>
/// Sets the pause and help screen textures, shows the intro help on the first two launches, and
/// lays a language overlay over them.
/// </summary>
public class texturenzuweisung : MonoBehaviour
{	
	/// <summary>
	/// Scratch fields reused by every load: each decode makes a fresh 1024x1024 texture, and
	/// LoadImage then replaces its contents with the decoded image.
	/// </summary>
	private Texture2D imgTexture;
	private TextAsset tmp;
	/// <summary>
	/// Set only in Start, so show2ndHelpScreen and showPauseScreen fail if called before it.
	/// </summary>
	private GameObject _pause;
	
	private int introCount;
	/// <summary>
	/// Static so other classes can read it without an instance; Start sets it to 1 or 3.
	/// </summary>
	public static int introStatus;
	
	/// <summary>
	/// Both are filled only on the intro path and held until the intro advances.
	/// </summary>
	private Texture introscreen2;
	private Texture pausescreen;
	
	/// <summary>
	/// Looked up again on every language call rather than cached in Start.
	/// </summary>
	private GameObject _background_language;
	
	public void LoadLanguageHelp1 ()
	{
		// The English overlay is moved off screen to x = 200 and is never loaded. Languages
		// without their own image get the "unsupportedlanguage" image.
		string systemLanguage = Application.systemLanguage.ToString();
		_background_language = GameObject.Find("background_language");
		if(systemLanguage.Equals("Japanese")) {
			tmp = Resources.Load("cut_japan_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Chinese")) {
			tmp = Resources.Load("cut_china_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Italian")) {
			tmp = Resources.Load("cut_italien_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Spanish")) {
			tmp = Resources.Load("cut_spanien_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("German")) {
			tmp = Resources.Load("cut_deutsch_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("French")) {
			tmp = Resources.Load("cut_frankreich_help1_menu", typeof(TextAsset)) as TextAsset;
		} else {
			tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
		}
		if(!systemLanguage.Equals("English")) {
			imgTexture = new Texture2D(1024, 1024);
			imgTexture.LoadImage(tmp.bytes);
			_background_language.renderer.material.mainTexture = imgTexture;
		} else {
			Vector3 xchange = _background_language.transform.position;
			xchange.x = 200f;
			_background_language.transform.position = xchange;
		}
	}
	/// <summary>
	/// Chooses the language the same way as LoadLanguageHelp1 but with help-2 assets, so a German
	/// system loads "cut_deutsch_help2_menu".
	/// </summary>
	public void LoadLanguageHelp2 ()
	{
		string systemLanguage = Application.systemLanguage.ToString();
		_background_language = GameObject.Find("background_language");
		if(systemLanguage.Equals("Japanese")) {
			tmp = Resources.Load("cut_japan_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Chinese")) {
			tmp = Resources.Load("cut_china_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Italian")) {
			tmp = Resources.Load("cut_italien_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Spanish")) {
			tmp = Resources.Load("cut_spanien_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("German")) {
			tmp = Resources.Load("cut_deutsch_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("French")) {
			tmp = Resources.Load("cut_frankreich_help2_menu", typeof(TextAsset)) as TextAsset;
		} else {
			tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
		}
		if(!systemLanguage.Equals("English")) {
			imgTexture = new Texture2D(1024, 1024);
			imgTexture.LoadImage(tmp.bytes);
			_background_language.renderer.material.mainTexture = imgTexture;
		} else {
			Vector3 xchange = _background_language.transform.position;
			xchange.x = 200f;
			_background_language.transform.position = xchange;
		}
	}
	/// <summary>
	/// Same language choice again, with the pause-menu assets; both the skip path and
	/// showPauseScreen call it.
	/// </summary>
	public void LoadLanguagePause ()
	{
		string systemLanguage = Application.systemLanguage.ToString();
		_background_language = GameObject.Find("background_language");
		if(systemLanguage.Equals("Japanese")) {
			tmp = Resources.Load("cut_japan_pause_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Chinese")) {
			tmp = Resources.Load("cut_china_pause_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Italian")) {
			tmp = Resources.Load("cut_italien_pause_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("Spanish")) {
			tmp = Resources.Load("cut_spanien_pause_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("German")) {
			tmp = Resources.Load("cut_deutsch_pause_menu", typeof(TextAsset)) as TextAsset;
		} else if(systemLanguage.Equals("French")) {
			tmp = Resources.Load("cut_frankreich_pause_menu", typeof(TextAsset)) as TextAsset;
		} else {
			tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
		}
		if(!systemLanguage.Equals("English")) {
			imgTexture = new Texture2D(1024, 1024);
			imgTexture.LoadImage(tmp.bytes);
			_background_language.renderer.material.mainTexture = imgTexture;
		} else {
			Vector3 xchange = _background_language.transform.position;
			xchange.x = 200f;
			_background_language.transform.position = xchange;
		}
	}
	
	void Start ()
	{
		// Frees the previous scene's assets before several 1024x1024 textures are decoded below.
		Resources.UnloadUnusedAssets();
		// The renames come before the lookups by underscored name further down, so a cache object
		// that arrives unrenamed is still found in this scene.
		GameObject cache1 = GameObject.Find("helpscreen1Cache");
		if(cache1 != null) {
			cache1.name = "_helpscreen1Cache";
		}
		GameObject cache2 = GameObject.Find("helpscreen2Cache");
		if(cache2 != null) {
			cache2.name = "_helpscreen2Cache";
		}
		GameObject cache3 = GameObject.Find("loadingCache");
		if(cache3 != null) {
			cache3.name = "_loadingCache";
		}
		
		introCount = 0;
		// On the first launch the key is missing, so 0 is saved and the intro runs. If the stored
		// value is 1, the intro runs once more and 2 is saved; from then on it is skipped.
		if(PlayerPrefs.HasKey("introCount")) {
			introCount = PlayerPrefs.GetInt("introCount");
		} else {
			PlayerPrefs.SetInt("introCount", introCount);
		}
		Debug.Log(introCount);
		// The intro runs while introCount is 0 or 1, so on the first two launches. The count goes
		// up by one each time it runs.
		if(introCount < 2) {
			// Stopping time and making the player kinematic freezes play. The velocity is saved
			// first so showPauseScreen can restore it.
			Time.timeScale = 0f;
			// A static flag, set here so other code sees the game as paused while the intro shows.
			touchEvents.pauseState = 1;
			introStatus = 1;
			
			GameObject player = GameObject.Find("Player");
			PlayerScript.rigidbodyVelocity = player.rigidbody.velocity;
			player.rigidbody.isKinematic = true;
			
			_pause = GameObject.Find("pause_menu");
            // Uses the cached help texture when the cache object exists, and otherwise decodes the
            // image from Resources.
            GameObject help1Cache = GameObject.Find("_helpscreen1Cache");
            if (help1Cache != null) {
                _pause.renderer.material.mainTexture = help1Cache.renderer.material.mainTexture;
            } else {
                tmp = Resources.Load("help_screen_1", typeof(TextAsset)) as TextAsset;
                imgTexture = new Texture2D(1024, 1024);
                imgTexture.LoadImage(tmp.bytes);
                _pause.renderer.material.mainTexture = imgTexture;
            }
            GameObject help2Cache = GameObject.Find("_helpscreen2Cache");
            if (help2Cache != null) {
            	introscreen2 = help2Cache.renderer.material.mainTexture;
            } else {
	       		tmp = Resources.Load("help_screen_2", typeof(TextAsset)) as TextAsset;
        		imgTexture = new Texture2D(1024, 1024);
        		imgTexture.LoadImage(tmp.bytes);
        		introscreen2 = imgTexture;
            }
            
			// Decoded now but not shown until showPauseScreen swaps it onto the panel.
			tmp = Resources.Load("falsche_pause_update", typeof(TextAsset)) as TextAsset;
			imgTexture = new Texture2D(1024, 1024);
			imgTexture.LoadImage(tmp.bytes);
			pausescreen = imgTexture;
			
			// Puts the help-1 overlay over the help screen that was just set.
			LoadLanguageHelp1();
			
			// Saved at once, so the count rises even if the intro is left before it ends.
			introCount += 1;
			PlayerPrefs.SetInt("introCount", introCount);
		} else {
			// On the skip path the pause texture goes straight onto the panel and introscreen2 and
			// pausescreen stay unset.
			tmp = Resources.Load("falsche_pause_update", typeof(TextAsset)) as TextAsset;
        	imgTexture = new Texture2D(1024, 1024);
        	imgTexture.LoadImage(tmp.bytes);
        	_pause = GameObject.Find("pause_menu");
        	_pause.renderer.material.mainTexture = imgTexture;
        	// introStatus is set to 1 while the intro is shown and 3 when it is skipped.
        	introStatus = 3;
        	
        	LoadLanguagePause();
		}
	}
	/// <summary>
	/// Shows the second help screen with its overlay; introscreen2 is null unless Start took the
	/// intro path.
	/// </summary>
	public void show2ndHelpScreen () {
		_pause.renderer.material.mainTexture = introscreen2;
		LoadLanguageHelp2();
	}
	/// <summary>
	/// Ends the intro: restores time and physics and puts back the velocity saved in Start. This
	/// needs Start to have taken the intro path, or pausescreen is null.
	/// </summary>
	public void showPauseScreen () {
		// Time and pause state are restored before the physics are unfrozen. Turning isKinematic
		// off comes before the velocity is set, so the saved velocity lands on a body that physics
		// moves again.
		Time.timeScale = 1f;
		touchEvents.pauseState = 0;
		_pause.renderer.material.mainTexture = pausescreen;
		LoadLanguagePause();
		
		GameObject player = GameObject.Find("Player");
		player.rigidbody.isKinematic = false;
		player.rigidbody.velocity = PlayerScript.rigidbodyVelocity;
	}
	/// <summary>
	/// Empty; all work is done in Start and the public methods.
	/// </summary>
	void Update ()
	{
	}
}
