using UnityEngine;

public class PlayerDies : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Score and last scene are stored before the scene switch to HighScores.
	/// </summary>
	public static void killPlayer(int score)
	{
			
		HighScoreManager.AddScore(score);
		
		PlayerPrefsScript.SavePrefString("last_loaded", "Game");
	
		Application.LoadLevel("HighScores");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
