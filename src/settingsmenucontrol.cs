/*
 * Runs the settings screen. Start applies the saved music setting, decodes the background image
 * onto the object "Cube" and renames three cached help and loading objects. Each frame it raycasts
 * every finished touch from this camera and, by the name of the object hit, toggles music, sound
 * or the colour wheel, or goes back to the main menu. The toggles write the static status fields
 * in musicControl, soundControl and colorWheelControl and save them to PlayerPrefs.
 */
using UnityEngine;

public class settingsmenucontrol : MonoBehaviour
{	
	private Texture2D imgTexture;
	private TextAsset tmp;
	private GameObject _background;
	
	private GameObject playagain;
	
	private GameObject achievements;
	
	private GameObject gamecenter;
	
	private GameObject mainmenu;
	
	private GameObject colorwheel;
	
	private GameObject soundonoff;
	
	private GameObject musiconoff;
	
	private bool playagainON;
	private bool achievementsON;
	private bool gamecenterON;
	
	private bool mainmenuON;
	
	private bool colorwheelON;

	private int settingsMusicStatus;
	private int settingsSoundStatus;
	
	void Start()
	{
		// A stored 1 sets the global volume to 0.5; a stored 0, or a missing key (which GetInt
		// reads as 0), changes nothing.
		settingsMusicStatus = PlayerPrefs.GetInt("musicStatus");
		if(settingsMusicStatus == 1) {
			Debug.Log("settings - status ist 1");
			AudioController.SetGlobalVolume(0.5f);
		} else if(settingsMusicStatus == 0) {
			Debug.Log("settings - status ist 0");
		}
		
		settingsSoundStatus = PlayerPrefs.GetInt("soundStatus");
		if(settingsSoundStatus == 1) {
			Debug.Log("settings - status ist 1");
		} else if(settingsSoundStatus == 0) {
			Debug.Log("settings - status ist 0");
		}
		
		Resources.UnloadUnusedAssets();
		// The image bytes are stored as a TextAsset, and LoadImage decodes them into the texture,
		// replacing the 1024x1024 placeholder size.
		tmp = Resources.Load("hs_ipad2_menu_settings_v2", typeof(TextAsset)) as TextAsset;		
		imgTexture = new Texture2D(1024, 1024);
		imgTexture.LoadImage(tmp.bytes);
		_background = GameObject.Find("Cube");
		_background.renderer.material.mainTexture = imgTexture;
		
		playagain = GameObject.Find("playagain");
		achievements = GameObject.Find("Achievments");
		gamecenter = GameObject.Find("Highscore");
		
		mainmenu = GameObject.Find("back_to_menu");
		
		colorwheel = GameObject.Find("colorwheel");
		
		musiconoff = GameObject.Find("musiconoff");
		soundonoff = GameObject.Find("soundonoff");
		
		playagainON = false;
		achievementsON = false;
		gamecenterON = false;
		
		mainmenuON = false;
		
		colorwheelON = false;
		
		// The underscore names matter: the "back_to_menu" branch later looks up "_loadingCache" by
		// its new name.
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
	}
	
	void Update ()
	{
		TapSelect();
	}
	
	void TapSelect ()
	{	
		foreach (Touch touch in Input.touches) { 
			// Only ended touches count, so a button acts when the finger lifts, and every touch
			// ending in the same frame is handled.
			if (touch.phase == TouchPhase.Ended) {
				
				Ray myRay = camera.ScreenPointToRay(touch.position);
				RaycastHit myHit;
						
				if (Physics.Raycast(myRay, out myHit) && myHit.collider != null) {
					
					if(myHit.collider.gameObject.name.Equals("musiconoff")) {
						// The changed guard stops the second check from seeing the value just set
						// and flipping it back; from 0, the first block sets 1 and the second is
						// skipped.
						int changed = 0;
						if(musicControl.musicStatus == 0 && changed == 0) {
							musicControl.musicStatus = 1;
							PlayerPrefs.SetInt("musicStatus", musicControl.musicStatus);
							Debug.Log("settings - status change 0 to 1");
							AudioController.PlayMusicPlaylist();
							AudioController.SetGlobalVolume(0.5f);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
						if(musicControl.musicStatus == 1 && changed == 0) {
							musicControl.musicStatus = 0;
							AudioController.StopMusic();
							Debug.Log("settings - status change 1 to 0");
							PlayerPrefs.SetInt("musicStatus", musicControl.musicStatus);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
					}
					if(myHit.collider.gameObject.name.Equals("soundonoff")) {
						int changed = 0;
						// The click is checked after the new value is saved, so switching sound on
						// clicks and switching it off is silent.
						if(soundControl.soundStatus == 0 && changed == 0) {
							soundControl.soundStatus = 1;
							PlayerPrefs.SetInt("soundStatus", soundControl.soundStatus);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
						if(soundControl.soundStatus == 1 && changed == 0) {
							soundControl.soundStatus = 0;
							PlayerPrefs.SetInt("soundStatus", soundControl.soundStatus);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
					}
					if(myHit.collider.gameObject.name.Equals("back_to_menu")) {
						// The button shrinks by fixed amounts as a visible press before the scene
						// changes.
						mainmenu.transform.localScale -= new Vector3(1.1875f,0.4375f,0);
						mainmenuON = true;
						if(PlayerPrefs.GetInt("soundStatus") == 1) {
							AudioController.Play("Click");
						}
						
						// The panel is moved to z -0.9 and given the loading cache's texture, so
						// it shows while MainMenu loads.
						GameObject panel = GameObject.Find("Cube");
						Vector3 tmppos = panel.transform.position;
						tmppos.z = -0.9f;
						panel.transform.position = tmppos;
						
						GameObject loadingCache = GameObject.Find("_loadingCache");
						
						panel.renderer.material.mainTexture = loadingCache.renderer.material.mainTexture;
						
						Application.LoadLevel("MainMenu");
					}
					if(myHit.collider.gameObject.name.Equals("colorwheel")) {
						colorwheelON = true;
						int changed = 0;
						// Same guarded toggle, stored under "colorWheelStatus".
						if(colorWheelControl.colorWheelStatus == 0 && changed == 0) {
							colorWheelControl.colorWheelStatus = 1;
							PlayerPrefs.SetInt("colorWheelStatus", colorWheelControl.colorWheelStatus);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
						if(colorWheelControl.colorWheelStatus == 1 && changed == 0) {
							colorWheelControl.colorWheelStatus = 0;
							PlayerPrefs.SetInt("colorWheelStatus", colorWheelControl.colorWheelStatus);
							changed = 1;
							if(PlayerPrefs.GetInt("soundStatus") == 1) {
								AudioController.Play("Click");
							}
						}
					}
					
				}
				
			}
		}
	}
}
