/*
 * Handles taps on the pause menu. On each touch that ends, a raycast from this object's camera
 * picks the resume, new game or main menu button. Resume and both scene loads set Time.timeScale
 * to 1 and touchEvents.pauseState to 0. Click sounds follow settingsSoundStatus on the touchEvents
 * component of steuerung_cam. The main menu button also steps through the intro help pages, driven
 * by texturenzuweisung.introStatus.
 */
using UnityEngine;

public class pausemenucontrol : MonoBehaviour {
	
	private GameObject resume;
	private GameObject newgame;
	private GameObject mainmenu;
	private Camera mainCamera;
	private bool resumeON;
	private bool newgameON;
	private bool mainmenuON;
	
	// Use this for initialization
	void Start () {
		mainCamera=Camera.mainCamera;
		resume = GameObject.Find("resume_button");
		newgame = GameObject.Find("newgame_button");
		mainmenu = GameObject.Find("mainmenu_button");
		
		resumeON = false;
		newgameON = false;
		mainmenuON = false;
	}
	
	// Update is called once per frame
	void Update () {
		TapSelect();
	}
	void TapSelect(){
		foreach (Touch touch in Input.touches){
			
			if(touch.phase == TouchPhase.Ended){
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit) && hit.collider != null){
					print (hit.collider.gameObject.name);
					if(hit.collider.gameObject.name.Equals ("resume_button")){
						//fortsetzen
						if(GameObject.Find("steuerung_cam").GetComponent<touchEvents>().settingsSoundStatus == 1){
							AudioController.Play("Click");
						}
						// Unpausing restarts physics on the Player rigidbody and gives it back the
						// velocity held in PlayerScript.rigidbodyVelocity.
						Time.timeScale = 1;
						touchEvents.pauseState = 0;
						GameObject helper = GameObject.Find("Player");
						helper.rigidbody.isKinematic = false;
						helper.rigidbody.velocity = PlayerScript.rigidbodyVelocity;
					}
					if(hit.collider.gameObject.name.Equals ("newgame_button")){
						//spiel neu starten
						if(GameObject.Find("steuerung_cam").GetComponent<touchEvents>().settingsSoundStatus == 1){
							AudioController.Play("Click");
						}
						// Unity keeps Time.timeScale across scene loads, so it is reset before
						// LoadLevel too.
						Time.timeScale = 1;
						touchEvents.pauseState = 0;
						GameObject pm = GameObject.Find ("pause_menu");
						// Shows the texture held by _loadingCache on the pause menu while the next
						// scene loads.
						pm.renderer.material.mainTexture = GameObject.Find ("_loadingCache").renderer.material.mainTexture;
						GameObject _background_language = GameObject.Find("background_language");
						Vector3 pos = _background_language.transform.position;
						pos.x  = 200f;
						_background_language.transform.position = pos;
						Application.LoadLevel("basic_scene");		
					}
					// The introStatus checks run 3, then 2, then 1, so each tap advances one step:
					// 1 shows the second help page and sets 2, 2 shows the pause screen and sets
					// 3, and only at 3 does the button load MainMenu.
					if(hit.collider.gameObject.name.Equals ("mainmenu_button") && texturenzuweisung.introStatus == 3){
						//hauptmenu anzeigen
						Time.timeScale = 1;
						touchEvents.pauseState = 0;
						if(GameObject.Find("steuerung_cam").GetComponent<touchEvents>().settingsSoundStatus == 1){
							AudioController.Play("Click");
						}
						
						GameObject pm = GameObject.Find ("pause_menu");
						pm.renderer.material.mainTexture = GameObject.Find ("_loadingCache").renderer.material.mainTexture;
						GameObject _background_language = GameObject.Find("background_language");
						Vector3 pos = _background_language.transform.position;
						pos.x  = 200f;
						_background_language.transform.position = pos;
						Application.LoadLevel("MainMenu");
					}
					if(hit.collider.gameObject.name.Equals ("mainmenu_button") && texturenzuweisung.introStatus == 2){
						mainCamera.GetComponent<texturenzuweisung>().showPauseScreen();
						texturenzuweisung.introStatus=3;
					}
					if(hit.collider.gameObject.name.Equals ("mainmenu_button") && texturenzuweisung.introStatus == 1){
						mainCamera.GetComponent<texturenzuweisung>().show2ndHelpScreen();
						texturenzuweisung.introStatus=2;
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
