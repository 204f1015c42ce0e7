using UnityEngine;

/// <summary>
/// Loads the main menu as soon as this scene starts.
/// </summary>
public class entryScript : MonoBehaviour {

	int counter;
	int levelswitch;

	// Use this for initialization
	void Start () {
		counter = 0;
		levelswitch = 0;
		// The level loads after the current frame.
		Application.LoadLevel("MainMenu");

	}

	// Update is called once per frame
	void Update () {
		counter++;
		if(counter > 2 && levelswitch == 0) {
			levelswitch = 1;

		}
		if(levelswitch == 1) {
			levelswitch = 2;
		}
	}
}
