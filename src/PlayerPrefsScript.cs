/*
 * Thin static wrappers over PlayerPrefs, plus the key names of the five high-score slots; the read
 * helpers return -1, -1.0 or an empty string for a key that was never saved.
 */
using UnityEngine;

public class PlayerPrefsScript : MonoBehaviour
{
	public const string HIGHT = "hight";
	
	public const string SCORE1 = "SCORE1";
	public const string SCORE2 = "SCORE2";
	public const string SCORE3 = "SCORE3";
	public const string SCORE4 = "SCORE4";
	public const string SCORE5 = "SCORE5";

    public static void SavePrefInt(string key, int value)
    {
        PlayerPrefs.SetInt(key,value);
    }

    public static int ReadPrefInt(string key)
    {
        return PlayerPrefs.GetInt(key, /*defaultValue*/ -1);
    }

    public static void SavePrefFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static float ReadPrefFloat(string key)
    {
        return PlayerPrefs.GetFloat(key, /*defaultValue*/ -1.0f);
    }

    public static void SavePrefString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    /// <summary>
    /// HighScoreManager reads last_loaded through this, so an unsaved key leads to the menu branch.
    /// </summary>
    public static string ReadPrefString(string key)
    {
        return PlayerPrefs.GetString(key, /*defaultValue*/ string.Empty);
    }
}
