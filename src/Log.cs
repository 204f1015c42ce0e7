/*
 * Sends messages to Debug.Log only while the static ENABLE flag is true.
 */
using UnityEngine;

public class Log : MonoBehaviour {
	
	public static bool ENABLE = true;
	
		
	public static void debug(string msg)
	{
		if(ENABLE)
		{
			Debug.Log(msg);	
		}
	}
	
}
