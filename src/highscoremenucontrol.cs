/*
 * Sets up the highscore menu scene. It applies the music volume from PlayerPrefs, sizes the
 * orthographic camera and the pixel-perfect resolution by the stored deviceID, and renames
 * persistent cache objects. Each frame, TapSelect raycasts every ended touch and acts on the name
 * of the hit object. Play again and main menu show the loading texture and load a scene, while the
 * other two buttons open Game Center views.
 */
using UnityEngine;

public class highscoremenucontrol : MonoBehaviour {

	private Texture2D imgTexture;
	private TextAsset tmp;
	GameObject _background;

	GameObject playagain;
	GameObject achievements;
	GameObject gamecenter;
	GameObject mainmenu;
	GameObject colorwheel;
	
	bool playagainON;
	bool achievementsON;
	bool gamecenterON;
	bool mainmenuON;
	bool colorwheelON;
	
	Camera mainCamera;
	int device;

	int settingsSoundStatus;
	int settingsMusicStatus;
	
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		//sound music settings
		settingsMusicStatus = PlayerPrefs.GetInt("musicStatus");
		// Music status 1 halves the global volume; 0 leaves it as it is.
		if(settingsMusicStatus == 1) {
			AudioController.SetGlobalVolume(0.5f);
		}
		else if(settingsMusicStatus == 0) {
			
		}
		//sound sound settings
		settingsSoundStatus = PlayerPrefs.GetInt("soundStatus");
		// The sound status only matters later, where TapSelect plays the click sound just when it
		// is 1.
		if(settingsSoundStatus == 1) {
			
		}
		else if(settingsSoundStatus == 0) {
			
		}
		
		mainCamera = Camera.mainCamera;
		device = PlayerPrefs.GetInt("deviceID");
		playagain = GameObject.Find("playagain");
		achievements = GameObject.Find("Achievments");
		gamecenter = GameObject.Find("Highscore");
		mainmenu = GameObject.Find("back_to_menu");
		colorwheel = GameObject.Find("colorwheel");

		playagainON = false;
		achievementsON = false;
		gamecenterON = false;
		mainmenuON = false;
		colorwheelON = false;
		
		if (device == 0){  //ipod!!!
		// deviceID 0 uses orthographic size 10 with a 960x640 pixel-perfect target.
		mainCamera.orthographicSize = 10;
		exPixelPerfectCamera pixelCam = mainCamera.GetComponent<exPixelPerfectCamera>();
		pixelCam.width = 960;
		pixelCam.height = 640;
		}
		else if (device == 1){ //ipad!!!
			// On deviceID 1 the logo cube drops to y=-4, and the language button is placed at the
			// same position.
			Vector3 logoPos = GameObject.Find("Cube").transform.position;
			logoPos.y = -4;
			GameObject.Find("Cube").transform.position = logoPos;
			GameObject.Find("background_language").transform.position = logoPos;
			mainCamera.orthographicSize = 12;  
			exPixelPerfectCamera pixelCam = mainCamera.GetComponent<exPixelPerfectCamera>();
			// The 1024x768 target is set only for screens 1024 or 2048 pixels wide; other widths
			// keep the component's existing values.
			if(mainCamera.pixelWidth == 1024 || mainCamera.pixelWidth == 2048) {
				pixelCam.width = 1024;
				pixelCam.height = 768;
			}

		}

		//rename caches cause they are in the way during import of new textures otherwise
		GameObject bg1Cache = GameObject.Find("bg1Cache");
		// After the rename, background_change_texture.Awake in the next scene finds _bg1Cache and
		// reuses its texture instead of decoding again. The null checks cover caches that were
		// never created or did not survive the load.
		if(bg1Cache != null){
			bg1Cache.name = "_bg1Cache";
		}
		GameObject bg2Cache = GameObject.Find("bg2Cache");
		if(bg2Cache != null){
			bg2Cache.name = "_bg2Cache";
		}
		GameObject bg3Cache = GameObject.Find("bg3Cache");
		if(bg3Cache != null){
			bg3Cache.name = "_bg3Cache";
		}
		GameObject bg4Cache = GameObject.Find("bg4Cache");
		if(bg4Cache != null){
			bg4Cache.name = "_bg4Cache";
		}
		GameObject bg5Cache = GameObject.Find("bg5Cache");
		if(bg5Cache != null){
			bg5Cache.name = "_bg5Cache";
		}
		GameObject helpscreen1Cache = GameObject.Find("helpscreen1Cache");
		if(helpscreen1Cache != null){
			helpscreen1Cache.name = "_helpscreen1Cache";
		}
		GameObject helpscreen2Cache = GameObject.Find("helpscreen2Cache");
		if(helpscreen2Cache != null){
			helpscreen2Cache.name = "_helpscreen2Cache";
		}
		GameObject langLoadingCache = GameObject.Find("loadingCache");
		if(langLoadingCache != null){
			langLoadingCache.name = "_loadingCache";
		}
	}
	
	// Update is called once per frame
	void Update () {
		TapSelect();
	}
	
	void TapSelect () {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Ended)
			{
				// Rays come from this object's own camera component, not from the mainCamera
				// field.
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit) == true && hit.collider != null)
				{
					// The name checks are separate ifs, but because the names differ, at most one
					// of them matches a given hit.
					if (hit.collider.gameObject.name.Equals ("playagain")) 
					{
						if (settingsSoundStatus == 1) {
							AudioController.Play("Click");
						}

						GameObject textbox = GameObject.Find("textbox");
						Vector3 position = textbox.transform.position;
						// Before the blocking LoadLevel, the textbox is moved to depth 2 and the
						// logo shows the loading image.
						position.z = 2;
						textbox.transform.position = position;

						GameObject Cube = GameObject.Find("Cube");
						// This needs _loadingCache to exist, meaning loadingCache was renamed in
						// Start; otherwise Find returns null and the renderer access throws.
						Cube.renderer.material.mainTexture = GameObject.Find("_loadingCache").renderer.material.mainTexture;
						GameObject langButton = GameObject.Find("background_language");
						position = langButton.transform.position;
						position.x = 200;
						langButton.transform.position = position;
						Application.LoadLevel("basic_scene");
					}

					if (hit.collider.gameObject.name.Equals ("Achievments")) 
					{
						//ausloeser
						if (settingsSoundStatus == 1) {
							AudioController.Play("Click");
						}
						GameCenterBinding.showAchievements();
					}


					if (hit.collider.gameObject.name.Equals ("Highscore")) 
					{
						// The scale is shrunk and restored within the same frame, so no size
						// change shows and gamecenterON ends false.
						gamecenter.transform.localScale -= new Vector3(1.1875f,0.4375f,0);
						gamecenterON = true;
						gamecenter.transform.localScale += new Vector3(1.1875f,0.4375f,0);
						gamecenterON = false;
						if (settingsSoundStatus == 1) {
							AudioController.Play("Click");
						}
						// Opens the all-time leaderboard.
						GameCenterBinding.showLeaderboardWithTimeScope( GameCenterLeaderboardTimeScope.AllTime );
					}


					if (hit.collider.gameObject.name.Equals ("back_to_menu")) 
					{
						if (settingsSoundStatus == 1) {
							AudioController.Play("Click");
						}
						GameObject textbox = GameObject.Find("textbox");
						Vector3 position = textbox.transform.position;
						position.z = 2;
						textbox.transform.position = position;

						GameObject Cube = GameObject.Find("Cube");
						Cube.renderer.material.mainTexture = GameObject.Find("_loadingCache").renderer.material.mainTexture;
						Debug.Log("1111");
						GameObject langButton = GameObject.Find("background_language");
						Debug.Log("22222");
						Vector3 langPosition = langButton.transform.position;
						Debug.Log("33333");
						langPosition.x = 200;
						Debug.Log("444444");
						langButton.transform.position = langPosition;
						Debug.Log("55555");
						Application.LoadLevel("MainMenu");
					}
				}

			}
			if (touch.phase == TouchPhase.Moved){
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit) == true && hit.collider != null){
				}
			}
	}
}
}
