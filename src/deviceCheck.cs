/*
 * Reads the main camera's aspect ratio and stores a device code in PlayerPrefs under deviceID: 0
 * at exactly 1.5, 1 when strictly between 1.2 and 1.4; otherwise nothing is stored and -1 is
 * returned.
 */
using UnityEngine;

public class deviceCheck : MonoBehaviour {

	Camera mainCamera;
	float myAspect;


	// Use this for initialization

	void Start () {
		mainCamera = Camera.mainCamera;
		myAspect = mainCamera.aspect;
		Debug.Log(myAspect);
		int answer = whichDevice();
		Debug.Log(answer);
	}

	int whichDevice(){
		if (myAspect == 1.5f) {  //ipod!!!
			PlayerPrefs.SetInt("deviceID", 0);
			return 0;
		}
		if (myAspect > 1.2f && myAspect < 1.4f) { //ipad!!!
			PlayerPrefs.SetInt("deviceID", 1);
			return 1;
		}

		return -1;
	}

}
