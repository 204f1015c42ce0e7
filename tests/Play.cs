// Helpers for the tests: each test starts the game as the example host does and plays it with
// touches on named objects. The engine and the scripts are static, so the tests run one at a time.
using System.Collections.Generic;
using System.Linq;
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

	/// <summary>basic_scene, reached from the main menu's play button, past its first two frames; the
	/// intro was seen twice unless the prefs say otherwise.</summary>
	public static void Game(params (string key, object value)[] prefs)
	{
		Start("MainMenu", new[] { ("introCount", (object)2) }.Concat(prefs).ToArray());
		Tap("playbutton");
		Host.RunFrames(2);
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

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	/// <summary>Puts the player at a point with a velocity, as if it had got there.</summary>
	public static void Put(float x, float y, float vy = 0)
	{
		Player.transform.position = new Vector3(x, y, 0);
		Player.rigidbody.velocity = new Vector3(0, vy, 0);
	}

	/// <summary>The live spawned objects of a template.</summary>
	public static List<GameObject> Clones(string template)
	{
		return Engine.objects.Where(o => o.name == template + "(Clone)" && o.activeInHierarchy).ToList();
	}

	public static string Texture(string name) { return Find(name).renderer.material.mainTexture.name; }
}
