/*
 * Handles menu buttons through mouse-button raycasts from the main camera. Each hit collider name
 * maps to a scene load, a toggle of colorWheelControl.colorWheelStatus saved to PlayerPrefs, or a
 * Game Center view. Mouse presses count only when the previous frame had no active touches,
 * tracked in allowTouchOnButton.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	
	bool allowTouchOnButton;
	
	void Start () {
		allowTouchOnButton = false;
	}
	
	void Update () {
		getRayFromInput();
	}
	
	/// <summary>
	/// The flag is read before it is recomputed, so the mouse check uses the previous frame's touch
	/// count; Start sets it false, so the first frame never acts on a press. GetMouseButton stays
	/// true while held, so a held press calls loadButtonFunction every frame.
	/// </summary>
	void getRayFromInput(){
		if(allowTouchOnButton){
			if (Input.GetMouseButton(0)){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				loadButtonFunction(ray);
			}
		}
		
		int totalFingers = 0;
		foreach(Touch touch in Input.touches){
			// Only touches that have not ended or been canceled count as active fingers.
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
				totalFingers++;
			}
		}
		if(totalFingers > 0){
			allowTouchOnButton = false;
		}else {
			if(totalFingers== 0){
				allowTouchOnButton = true;
			}
			
		}
	}
	
	void loadButtonFunction(Ray ray){
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)){
			if(hit.collider.gameObject.name.Equals ("Button_play")){
				Application.LoadLevel("basic_scene");	
			}
			if(hit.collider.gameObject.name.Equals ("Button_red")){
				Application.LoadLevel("help_menu");
			}
			if(hit.collider.gameObject.name.Equals ("Button_green")){
				Application.LoadLevel("settings_menu");
			}
			if(hit.collider.gameObject.name.Equals ("Button_blue")){
				PlayerPrefsScript.SavePrefString("last_loaded", "MainMenu");
				Application.LoadLevel("HighScores");
			}
			if(hit.collider.gameObject.name.Equals ("playagain")){
				Application.LoadLevel("basic_scene");
			}
			
			if(hit.collider.gameObject.name.Equals ("back_to_menu")){
				
				Application.LoadLevel("MainMenu");
			}
			if(hit.collider.gameObject.name.Equals ("colorwheel")){
				// change allows one toggle per call. Status 0 becomes 1 and is saved, and change =
				// 1 stops the second block from turning it back to 0. Status 1 skips the first
				// block and becomes 0. Any other value is left unchanged.
				int change= 0;
				
				Debug.Log("1 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
				if(colorWheelControl.colorWheelStatus==0 && change == 0){
					Debug.Log("2 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					colorWheelControl.colorWheelStatus=1;
					Debug.Log("3 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					PlayerPrefs.SetInt ("colorWheelStatus",colorWheelControl.colorWheelStatus);
					Debug.Log("4 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					change=1;
					Debug.Log("5 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
				}
				if(colorWheelControl.colorWheelStatus==1 && change==0){
					Debug.Log("6 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					colorWheelControl.colorWheelStatus=0;
					Debug.Log("7 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					PlayerPrefs.SetInt ("colorWheelStatus",colorWheelControl.colorWheelStatus);
					Debug.Log("8 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
					change=1;		
					Debug.Log("9 - status: " + colorWheelControl.colorWheelStatus + " change: " + change) ;
				}
				
			}
			if(hit.collider.gameObject.name.Equals ("Achievments")){
				
				GameCenterBinding.showAchievements();	
			}
			if(hit.collider.gameObject.name.Equals ("Highscore")){
				
				GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);	
			}
			
		}
	}
}
