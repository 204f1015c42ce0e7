using UnityEngine;

/// <summary>
/// Swaps the colour-wheel button's material to match the saved on/off status.
/// </summary>
public class colorWheelControl : MonoBehaviour {
	
	//not in use right now
	
	public static int colorWheelStatus; /*1 -> on, 0 -> off*/
	
	GameObject colorwheel_button;


	// Use this for initialization
	void Start () {
		colorWheelStatus = 0;
		colorwheel_button = GameObject.Find ("colorwheel");
		// On first run the default 0 is written, so later reads always find the key.
		if (PlayerPrefs.HasKey ("colorWheelStatus")) {
			colorWheelStatus = PlayerPrefs.GetInt ("colorWheelStatus");
		} else {
			PlayerPrefs.SetInt ("colorWheelStatus", colorWheelStatus);
		}
	}
	
	public Material ON;
	public Material OFF;
	// Update is called once per frame
	void Update () {
			if (colorWheelStatus == 1) {
				// The material instance is destroyed before the swap to avoid leaking a new
				// instance every frame.
				Destroy(colorwheel_button.renderer.material);
				colorwheel_button.renderer.material = ON;
			}
			else if (colorWheelStatus == 0) {
				Destroy(colorwheel_button.renderer.material);
				colorwheel_button.renderer.material = OFF;
			}
	}
}
