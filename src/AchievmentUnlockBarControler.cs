using UnityEngine;

public class AchievmentUnlockBarControler : MonoBehaviour {
	
	private bool moveBar;
	private GameObject Achievmentbar;
	private Vector3 oldPos ,newPos;
	
	private float start, timeSinceStart;
	
	private GameObject AchievmentNameTag;
	
	// Use this for initialization
	void Start () {
		// Both objects are found by name once, so they must already exist when this starts.
		Achievmentbar = GameObject.Find("AchievmentUnlockedBar");
		AchievmentNameTag = GameObject.Find("AchievmentName");
	}
	
	// Update is called once per frame
	void Update () {
		// For the first 2 seconds the bar is held at y -9. After 6 seconds it returns to y -13 and
		// stops. In between it is left where it is.
		if (moveBar)
		{
			timeSinceStart = Time.time - start; // Creating a timer.
			
			// these are from left to right on the y axis.
			if (timeSinceStart < 2){
				oldPos = new Vector3(34,-9,0.633f);
				Achievmentbar.transform.position = oldPos;
			}if (timeSinceStart >2 && timeSinceStart <4){
				
			}if (timeSinceStart > 4 && timeSinceStart <6){
				
			}
			if (timeSinceStart >6){
				oldPos = new Vector3(34,-13,0.633f); //This resets the bar when it disappears.
				Achievmentbar.transform.position = oldPos;
				moveBar = false; // Set Bar back to not moving.
			}
		}
	}
	
	
	/// <summary>
	/// AchievementManager calls this when a new acheivment is gotten.
	/// It wil start the animation to show what acheivment was recived.
	/// you have to give it what acheivment nummer was recived when you call this function.
	/// </summary>
	/// <param name='AchievmentID'>
	/// Achievment I.
	/// </param>
	public void AchievmentUnlockedwithID(int AchievmentID)
	{
		// A second call restarts the 6-second timer and replaces the shown name.
		start = Time.time; // Starting the timer.
		moveBar = true;
		// An ID with no case here keeps whatever name was shown before.
		switch (AchievmentID)
		{
		case 1:
			AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;
		case 2:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Little Red Shifter";
			break;
		case 3:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Little Green Shifter";
			break;
		case 4:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Noone likes the left Wall";
			break;
		case 5:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Can't touch this";
			break;
		case 6:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Who needs walls anyways?";
			break;
		case 7:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Good Climber";
			break;
		case 8:
				AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;
		case 9:
				AchievmentNameTag.GetComponent<TextMesh>().text = "So fast so huerious";
			break;
		case 10:
				AchievmentNameTag.GetComponent<TextMesh>().text = "This colour suits me";
			break;
		case 11:
				AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;		
		case 12:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Big Chameleon"; 
			break;		
		case 13:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Maelstrom's Friend";
			break;
		case 14:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Little Hue Shifter";
			break;
		case 15:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Change colour 35 times during jump";
			break;
		case 16:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Booooooooooost";
			break;
		case 17:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Little Blue Shifter";
			break;
		case 18:
				AchievmentNameTag.GetComponent<TextMesh>().text = "Such great heights";
			break;
		case 19:
				AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;
		case 20:
				AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;
		case 21:
				AchievmentNameTag.GetComponent<TextMesh>().text = "1";
			break;
		}
	}
}
