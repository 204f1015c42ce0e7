/*
 * Holds one achievement's inspector-set definition and its running progress. addProgress adds to
 * the progress and setProgress replaces it. Each returns true only on the call that switches
 * earned from false to true; once earned is set, both return false and leave the progress alone.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{
	public string name;
	public string nameInPlayerPrefs;
	public string description;
	public string earnedDescription;
	public Material iconAchieved;
	public float targetProgress; // Just not to complicate things, make it be an integer somewhere
	public bool secret;
	public int gameCenterID;
	public bool dontSaveProgress; 
	
	[HideInInspector]
	public bool earned;
	
	private float currentProgress;
	
	
	public bool addProgress( float progress )
	{
		if (earned) return false;
		
		currentProgress += progress;
		// With targetProgress 10 and 9.5 already stored, adding 0.5 reaches 10 and earns the
		// achievement.
		if (currentProgress >= targetProgress)
		{
			earned = true;
			return true;	
		}
		return false;
	}
	
	public bool setProgress( float progress )
	{
		if (earned) return false;
		
		currentProgress = progress;
		if (progress >= targetProgress)
		{
			earned = true;
			return true;	
		}
		return false;
	}
		
	public float getProgress () { 
		return currentProgress;
	}
}
