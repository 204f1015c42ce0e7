/*
 * Keeps the musiconoff button in step with the shared static musicStatus: Start reads it from
 * PlayerPrefs (writing 1 if the key is missing), and Update sets the ON or OFF material every
 * frame.
 */
using UnityEngine;

public class musicControl : MonoBehaviour {
	//0 off - 1 on
	public static int musicStatus;
	
	private GameObject music_button;
	public Material ON;
	public Material OFF;
	
	// Use this for initialization
	void Start () {
		musicStatus=1;
		music_button = GameObject.Find("musiconoff");
		if(PlayerPrefs.HasKey("musicStatus")){
			musicStatus = PlayerPrefs.GetInt("musicStatus");
		}else{
			PlayerPrefs.SetInt("musicStatus",musicStatus);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(musicStatus==1){
			Destroy(music_button.renderer.material);
			music_button.renderer.material = ON;
		}else if(musicStatus==0){
			Destroy(music_button.renderer.material);
			music_button.renderer.material = OFF;
		}
	}
}
