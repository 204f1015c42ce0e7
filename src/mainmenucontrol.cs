/*
 * Drives the main menu scene. Start decodes the menu backgrounds from image bytes stored as
 * TextAssets, reuses or creates cache objects that hold the loading and help textures across scene
 * loads, sizes the camera for the stored device ID, and applies the music and sound preferences.
 * Each frame TapSelect raycasts finished touches against named colliders, then either loads
 * another scene or steps the help-page state kept in helpscreen. LoadLanguage, LoadLanguageHelp1
 * and LoadLanguageHelp2 reload the localized overlay on background_language, and all three share
 * the tmp and imgTexture fields as scratch storage.
 */
using UnityEngine;

public class mainmenucontrol : MonoBehaviour {

	private Texture2D imgTexture;
	private TextAsset tmp;
	private GameObject _background;
	private GameObject _loadingscreen;
	private GameObject _background_language;
	private Texture helpscreen1;
	private Texture helpscreen2;
	/// <summary>
	/// Texture put back onto the loadingscreen object when the help pages close, either decoded in
	/// Start or taken from the existing _loadingCache object.
	/// </summary>
	private Texture loadingscreen;
	private Camera mainCamera;
	private bool settings_up;
	private bool scores_up;
	private bool help_up;
	private Vector3 settingsposition;
	private Vector3 scoresposition;
	private Vector3 helpposition;
	private GameObject set;
	private GameObject sco;
	private GameObject help;
	/// <summary>
	/// 1 plays the click sound on taps; it is read from PlayerPrefs in Start, which writes 1 if the
	/// key is missing.
	/// </summary>
	private int soundStatus;
	/// <summary>
	/// Help page state: 0 while the menu is active, 1 on the first help page, 2 on the second;
	/// every button branch in TapSelect checks it.
	/// </summary>
	private int helpscreen;
	/// <summary>
	/// Read from the deviceID preference. 0 and 1 choose the camera size and loading-screen
	/// offsets, and any other value keeps the scene's own layout.
	/// </summary>
	private int device;
	
	/// <summary>
	/// Picks the localized menu overlay from the system language and decodes it onto
	/// background_language. English gets no overlay and the object is moved to x = 200 instead,
	/// while a language not listed shows the unsupportedlanguage asset.
	/// </summary>
	private void LoadLanguage(){

		
			string language = Application.systemLanguage.ToString();
		_background_language = GameObject.Find("background_language");
			if (language.Equals("Japanese")) {	//japanisch
				tmp = Resources.Load("cut_japan_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			} else if (language.Equals("Chinese")) {	//chinesisch
				tmp = Resources.Load("cut_china_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			} else if (language.Equals("Italian")) {	//italienisch
				tmp = Resources.Load("cut_italien_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			} else if (language.Equals("Spanish")) {	//spanisch
				tmp = Resources.Load("cut_spanien_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			} else if (language.Equals("German")) { //german
				tmp = Resources.Load("cut_deutsch_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			} else if (language.Equals("French")) { //french
				tmp = Resources.Load("cut_frankreich_mainmenu_menu", typeof(TextAsset)) as TextAsset;
			
			}
			else{
				tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
			}
		
		if(!language.Equals("English")){
			// The 1024 by 1024 size is only a starting value; LoadImage resizes the texture to the
			// decoded image.
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			_background_language.renderer.material.mainTexture = imgTexture;
		
		}else{
			Vector3 pos = _background_language.transform.position;
			pos.x  = 200f;
			_background_language.transform.position = pos;
		}
	}

	/// <summary>
	/// Same selection as LoadLanguage but with the help1 assets; TapSelect calls it when the first
	/// help page opens.
	/// </summary>
	public void LoadLanguageHelp1(){

		
		string language = Application.systemLanguage.ToString();
		_background_language = GameObject.Find("background_language");
		if (language.Equals("Japanese")) {	//japanisch
			tmp = Resources.Load("cut_japan_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Chinese")) {	//chinesisch
			tmp = Resources.Load("cut_china_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Italian")) {	//italienisch
			tmp = Resources.Load("cut_italien_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Spanish")) {	//spanisch
			tmp = Resources.Load("cut_spanien_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("German")) { //german
			tmp = Resources.Load("cut_deutsch_help1_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("French")) { //french
			tmp = Resources.Load("cut_frankreich_help1_menu", typeof(TextAsset)) as TextAsset;
			
		}
		else{
			tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
		}
		
		if(!language.Equals("English")){
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			_background_language.renderer.material.mainTexture = imgTexture;
			
		}else{
			Vector3 pos = _background_language.transform.position;
			pos.x  = 200f;
			_background_language.transform.position = pos;
		}
	}

	/// <summary>
	/// Same selection with the help2 assets, called when TapSelect advances to the second help
	/// page.
	/// </summary>
	public void LoadLanguageHelp2(){
		string language = Application.systemLanguage.ToString();
		print (language);
		_background_language = GameObject.Find("background_language");
		if (language.Equals("Japanese")) {	//japanisch
			tmp = Resources.Load("cut_japan_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Chinese")) {	//chinesisch
			tmp = Resources.Load("cut_china_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Italian")) {	//italienisch
			tmp = Resources.Load("cut_italien_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("Spanish")) {	//spanisch
			tmp = Resources.Load("cut_spanien_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("German")) { //german
			print("load germanz");
			tmp = Resources.Load("cut_deutsch_help2_menu", typeof(TextAsset)) as TextAsset;
		} else if (language.Equals("French")) { //french
			tmp = Resources.Load("cut_frankreich_help2_menu", typeof(TextAsset)) as TextAsset;
			
		}
		else{
			tmp = Resources.Load("unsupportedlanguage", typeof(TextAsset)) as TextAsset;
		}
		if(!language.Equals("English")){
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			_background_language.renderer.material.mainTexture = imgTexture;	
		}else{
			Vector3 pos = _background_language.transform.position;
			pos.x  = 200f;
			_background_language.transform.position = pos;
		}
	}
	
	// Use this for initialization
	void Start () {
		helpscreen = 0;
		mainCamera=Camera.mainCamera;
		
		device = PlayerPrefs.GetInt("deviceID");
		
		Application.targetFrameRate = 60;
		

		// Frees assets left unreferenced by the previous scene before more textures are decoded.
		Resources.UnloadUnusedAssets();
		// Runs before tmp and imgTexture are reused below, because LoadLanguage writes to the same
		// fields.
		LoadLanguage();
		// The main background is decoded again each time the scene starts, unlike the cached
		// textures further down.
		tmp = Resources.Load( "hs_ipad2_menu_main_v4", typeof(TextAsset) ) as TextAsset;
		
		imgTexture = new Texture2D( 1024, 1024 );
		imgTexture.LoadImage( tmp.bytes );
		
		_background = GameObject.Find ("background");
		_background.renderer.material.mainTexture = imgTexture;
		
		
		tmp = Resources.Load( "cut_loading_notext", typeof(TextAsset) ) as TextAsset;
		imgTexture = new Texture2D( 1024, 1024 );
		imgTexture.LoadImage( tmp.bytes );

		_loadingscreen = GameObject.Find ("loadingscreen");
		_loadingscreen.renderer.material.mainTexture = imgTexture;
		loadingscreen = imgTexture;
		// When no _loadingCache object exists, the texture is decoded, attached to loadingCache,
		// its collider enabled, and the object kept across scene loads. Otherwise the texture is
		// read back from _loadingCache, so decoding is skipped.
		if(GameObject.Find ("_loadingCache") == null){
			tmp = Resources.Load( "cut_loading_notext", typeof(TextAsset) ) as TextAsset;
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			loadingscreen = imgTexture;
			
			GameObject _loading =  GameObject.Find ("loadingCache");
			_loading.renderer.material.mainTexture = loadingscreen;
			_loading.collider.enabled = true;
			
			Object.DontDestroyOnLoad(_loading);
		}else{
			GameObject _loading =  GameObject.Find ("_loadingCache");
			loadingscreen = _loading.renderer.material.mainTexture;
			
		}
		//textures for help screen-cache
		if(GameObject.Find ("_helpscreen1Cache") == null){
			tmp = Resources.Load( "help_screen_1", typeof(TextAsset) ) as TextAsset;
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			helpscreen1 = imgTexture;
			GameObject cache =  GameObject.Find ("helpscreen1Cache");
			cache.renderer.material.mainTexture = helpscreen1;
			cache.collider.enabled = true;
			
			Object.DontDestroyOnLoad(cache);
		}else{
			GameObject cache =  GameObject.Find ("_helpscreen1Cache");
			helpscreen1 = cache.renderer.material.mainTexture;
			
		}
		if(GameObject.Find ("_helpscreen2Cache") == null){
			tmp = Resources.Load( "help_screen_2", typeof(TextAsset) ) as TextAsset;
			imgTexture = new Texture2D( 1024, 1024 );
			imgTexture.LoadImage( tmp.bytes );
			helpscreen2 = imgTexture;
			GameObject cache =  GameObject.Find ("helpscreen2Cache");
			cache.renderer.material.mainTexture = helpscreen2;
			cache.collider.enabled = true;
			
			Object.DontDestroyOnLoad(cache);
		}else{
			GameObject cache =  GameObject.Find ("_helpscreen2Cache");
			helpscreen2 = cache.renderer.material.mainTexture;
			
		}
		
		// Device 0 uses orthographic size 10 and lowers both backgrounds to y = -3.3, matching the
		// loading-screen offset TapSelect uses for that device; device 1 uses size 12 and y = -4
		// offsets.
		if(device==0){
			mainCamera.orthographicSize=10f;
			Vector3 pos = GameObject.Find ("background").transform.position;
			pos.y = -3.3f;
			GameObject.Find ("background").transform.position = pos;
			
			pos = GameObject.Find ("background_language").transform.position;
			pos.y = -3.3f;
			GameObject.Find ("background_language").transform.position = pos;
			
		}else if(device==1){
			mainCamera.orthographicSize=12f;
		}
		
		settings_up = false;
		scores_up = false;
		help_up = false;
		
		set = GameObject.Find ("neu_settings");
		settingsposition = set.transform.position;
		
		sco = GameObject.Find ("neu_scores");
		
		scoresposition = sco.transform.position;
		
		help = GameObject.Find ("neu_help");
		helpposition = help.transform.position;
		
		//_loadingCaches
		GameObject bg1 = GameObject.Find ("bg1Cache");
		if(bg1 != null){
			bg1.name = "_bg1Cache";
		}
		GameObject bg2 = GameObject.Find ("bg2Cache");
		if(bg2 != null){
			bg2.name = "_bg2Cache";
		}
		GameObject bg3 = GameObject.Find ("bg3Cache");
		if(bg3 != null){
			bg3.name = "_bg3Cache";
		}
		GameObject bg4 = GameObject.Find ("bg4Cache");
		if(bg4 != null){
			bg4.name = "_bg4Cache";
		}
		GameObject bg5 = GameObject.Find ("bg5Cache");
		if(bg5 != null){
			bg5.name = "_bg5Cache";
		}
		
		
		// A missing musicStatus key is written as 1. The playlist starts whenever it is not
		// playing; then status 1 sets the global volume to 0.5 and status 0 stops the music, so
		// any other value leaves the playlist playing unchanged.
		int musicStatus=0;

		if(PlayerPrefs.HasKey("musicStatus")){
			musicStatus = PlayerPrefs.GetInt("musicStatus");
		}else{
			PlayerPrefs.SetInt("musicStatus",1);
			musicStatus=1;
		}
		if(!AudioController.IsPlaylistPlaying())
		{
			AudioController.PlayMusicPlaylist();
		}
		if(musicStatus==1){
			AudioController.SetGlobalVolume (0.5f);
		}else if(musicStatus==0){
			AudioController.StopMusic();
		}

		if(PlayerPrefs.HasKey("soundStatus")){
			soundStatus = PlayerPrefs.GetInt("soundStatus");
		}else{
			PlayerPrefs.SetInt("soundStatus",1);
			soundStatus=1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		TapSelect();
	}
	
	/// <summary>
	/// Acts only on touches that end this frame, raycasting from this object's camera; each touch
	/// in Input.touches is handled in turn. Buttons that leave the scene first move
	/// background_language to x = 200 and bring loadingscreen in front at the device offset, then
	/// call LoadLevel.
	/// </summary>
	void TapSelect(){
		foreach (Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Ended){
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit) && hit.collider != null){
					// helpscreen == 0 keeps the menu buttons inactive while a help page is shown.
					if(hit.collider.gameObject.name.Equals ("neu_settings") && helpscreen==0){
						GameObject _background_language = GameObject.Find("background_language");
						
						Vector3 pos = _background_language.transform.position;
						pos.x  = 200f;
						_background_language.transform.position = pos;
						pos = set.transform.position;
						pos.y = pos.y+3f;
						set.transform.position = pos;
						settings_up = true;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						if(device==0){
							_loading.transform.position = new Vector3(0f,-3.3f,-8.43f);
						}else if(device==1){
							_loading.transform.position = new Vector3(0f,-4f,-8.43f);
						}
						
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
						
						Application.LoadLevel("settings_menu");	
					}
					
					if(hit.collider.gameObject.name.Equals ("neu_scores") && helpscreen==0){
						GameObject _background_language = GameObject.Find("background_language");
						
						Vector3 pos = _background_language.transform.position;
						pos.x  = 200f;
						_background_language.transform.position = pos;
						pos = sco.transform.position;
						pos.y = pos.y+3f;
						sco.transform.position = pos;
						scores_up = true;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						if(device==0){
							_loading.transform.position = new Vector3(0f,-3.3f,-8.43f);
						}else if(device==1){
							_loading.transform.position = new Vector3(0f,-4f,-8.43f);
						}
						
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
						// Passes last_loaded and MainMenu to PlayerPrefsScript.SavePrefString
						// before HighScores loads, the same call menu.cs makes for its scores
						// button.
						PlayerPrefsScript.SavePrefString("last_loaded", "MainMenu");
						Application.LoadLevel("HighScores");
					}
					
					// Opens help page 1 by putting the first help texture and its localized
					// overlay on the loading screen and moving it into view.
					if(hit.collider.gameObject.name.Equals ("neu_help") && helpscreen==0){
						helpscreen = 1;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						_loading.renderer.material.mainTexture = helpscreen1;
						LoadLanguageHelp1();
						if(device==0){
							_loading.transform.position = new Vector3(0f,-3.3f,-8.43f);
						}else if(device==1){
							_loading.transform.position = new Vector3(0f,-4f,-8.43f);
						}
						
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
					}
					
					
					// In the menu state, helpscreentoggle acts like the scores button.
					if(hit.collider.gameObject.name.Equals ("helpscreentoggle") &&	helpscreen==0){
						Vector3 pos = sco.transform.position;
						pos.y = pos.y+3f;
						sco.transform.position = pos;
						scores_up = true;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						if(device==0){
							_loading.transform.position = new Vector3(0f,-3.3f,-8.43f);
						}else if(device==1){
							_loading.transform.position = new Vector3(0f,-4f,-8.43f);
						}
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
						PlayerPrefsScript.SavePrefString("last_loaded", "MainMenu");
						Application.LoadLevel("HighScores");
					}
					// The state 2 check runs before the state 1 check. A tap at state 1 sets 2 in
					// the later block and is not taken on to 0 in the same pass; with the checks
					// swapped, one tap would go 1, 2, 0.
					if(hit.collider.gameObject.name.Equals ("helpscreentoggle") &&	helpscreen==2){
						helpscreen=0;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						_loading.renderer.material.mainTexture = loadingscreen;
						LoadLanguage();
						
						// Moves the loading screen sideways to x = 38.3 instead of the x = 0
						// position used while a help page shows, after the menu overlay has been
						// restored.
						_loading.transform.position = new Vector3(38.3f,-4f,-8.43f);
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
					}
					
					if(hit.collider.gameObject.name.Equals ("helpscreentoggle") && helpscreen == 1){
						helpscreen=2;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						_loading.renderer.material.mainTexture = helpscreen2;
						
						LoadLanguageHelp2();
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
					}
					
					
					
					if(hit.collider.gameObject.name.Equals ("playbutton") && helpscreen == 0){
						GameObject _background_language = GameObject.Find("background_language");
						
						
						Vector3 pos = _background_language.transform.position;
						pos.x  = 200f;
						_background_language.transform.position = pos;
						GameObject _loading =  GameObject.Find ("loadingscreen");
						if(device==0){
							_loading.transform.position = new Vector3(0f,-3.3f,-8.43f);
						}else if(device==1){
							_loading.transform.position = new Vector3(0f,-4f,-8.43f);
						}
						
						if(soundStatus == 1){
							AudioController.Play("Click");
						}
						
						Application.LoadLevel("basic_scene");	
					}
				}
			}
			if(touch.phase == TouchPhase.Began){
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit) && hit.collider != null){
				}
			}
		}
		
		
	}
}
