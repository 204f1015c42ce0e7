// Helpers for the tests: each test starts the game as the example host does and plays it with
// touches on named objects. The engine and the scripts are static, so the tests run one at a time.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static readonly List<string> Lines = new List<string>();

	/// <summary>A fresh engine with these PlayerPrefs, on the given level (built by the game's own
	/// Levels) after its first frame.</summary>
	public static void Start(string level, params (string key, object value)[] prefs) { StartOn(960, 640, level, prefs); }

	public static void StartOn(int width, int height, string level, params (string key, object value)[] prefs)
	{
		Host.Reset();
		Host.SetScreen(width, height);
		Lines.Clear();
		Host.Output = Lines.Add;
		foreach (var (key, value) in prefs)
		{
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Host.LevelBuilder = Levels.Build;
		Host.LoadFirstLevel(level);
		Host.RunFrames(1);
	}

	public static void Tap(string name)
	{
		Vector3 point = Host.ScreenPointOf(name);
		Host.Touch(TouchPhase.Began, point);
		Host.RunFrames(1);
		Host.Touch(TouchPhase.Ended, point);
		Host.RunFrames(1);
	}

	public static void Seconds(float seconds) { Host.RunFrames((int)(seconds * 60)); }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Texture(string name) { return Find(name).renderer.material.mainTexture.name; }
}
