/*
 * Loads the sound setting from PlayerPrefs, defaulting to 1 and saving it if missing, then shows
 * the ON or OFF material on "soundonoff".
 */
using UnityEngine;

public class soundControl : MonoBehaviour {
	public static int soundStatus;
	GameObject sound_button;
	public Material ON;
	public Material OFF;
	// Use this for initialization
	void Start () {
		soundStatus = 1;
		sound_button = GameObject.Find("soundonoff");
		if(PlayerPrefs.HasKey("soundStatus")) {
			soundStatus = PlayerPrefs.GetInt("soundStatus");
		} else {
			PlayerPrefs.SetInt("soundStatus", soundStatus);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so changes made elsewhere appear at once.
		if(soundStatus == 1) {
			Destroy(sound_button.renderer.material);
			sound_button.renderer.material = ON;
		} else if(soundStatus == 0) {
			Destroy(sound_button.renderer.material);
			sound_button.renderer.material = OFF;
		}
		
	}
}
