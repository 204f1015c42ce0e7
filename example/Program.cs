// The host example: starts the game's first level and feeds the commands typed on stdin to it as
// touches, keys and frames, printing each engine and stand-in line with its frame number.
// dotnet run --project example [-- --screen 1024x768 --prefs FILE]
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Host.Reset();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				Host.SetScreen(int.Parse(size[0]), int.Parse(size[1]));
			}
			if (args[i] == "--prefs") Host.SetPrefsFile(args[i + 1]);
		}
		Host.LevelBuilder = Levels.Build;
		Host.LoadFirstLevel(Levels.FIRST);
		Host.RunFrames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1] : "";
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words[0], argument);
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
		// A score posted at the end of input still gets its answer, within 10 seconds.
		Stopwatch waited = Stopwatch.StartNew();
		while (Host.AwaitingAnswer && waited.Elapsed.TotalSeconds < 10)
		{
			Host.RunFrames(1);
			Thread.Sleep(1000 / 60);
		}
		PlayerPrefs.Save();
	}

	static void Run(string command, string argument)
	{
		switch (command)
		{
		case "tap":
			// A finger lifts where it went down, even when the down loaded another level.
			Vector3 point = PointOf(argument);
			Touch(TouchPhase.Began, point);
			Touch(TouchPhase.Ended, point);
			break;
		case "down":
			Touch(TouchPhase.Began, PointOf(argument));
			break;
		case "move":
			Touch(TouchPhase.Moved, PointOf(argument));
			break;
		case "up":
			Touch(TouchPhase.Ended, PointOf(argument));
			break;
		case "frames":
			Host.RunFrames(int.Parse(argument));
			break;
		case "seconds":
			Host.RunFrames((int)(float.Parse(argument, CultureInfo.InvariantCulture) * 60));
			break;
		case "key":
			Host.KeyUp(argument);
			Host.RunFrames(1);
			break;
		case "type":
			// With no text, done is pressed on what the keyboard holds.
			Host.FillKeyboard(argument.Length > 0 ? argument : TouchScreenKeyboard.open.text);
			Host.RunFrames(1);
			break;
		case "orientation":
			Host.SetDeviceOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), argument));
			Host.RunFrames(1);
			break;
		case "where":
			GameObject go = GameObject.Find(argument);
			Renderer renderer = go.renderer;
			exSpriteAnimation animation = go.GetComponent<exSpriteAnimation>();
			exSpriteFont font = go.GetComponent<exSpriteFont>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			Console.WriteLine(argument + ": position " + go.transform.position + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale
				+ (renderer != null && renderer.material.mainTexture != null ? ", texture " + renderer.material.mainTexture.name : "")
				+ (renderer != null ? ", material " + renderer.material.name : "")
				+ (animation != null ? ", clip " + animation.playing : "")
				+ (font != null ? ", text " + font.text : "")
				+ (mesh != null ? ", text " + mesh.text : ""));
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.values.OrderBy(p => p.Key)) Console.WriteLine(pref.Key + " = " + pref.Value);
			break;
		default:
			Console.WriteLine("commands: tap|down|move|up NAME, frames N, seconds S, key K, type TEXT, orientation NAME, where NAME, prefs");
			break;
		}
	}

	/// <summary>A user touches what is shown: a level just loaded is shown after its first frame.</summary>
	static Vector3 PointOf(string name)
	{
		if (!Host.LevelShown) Host.RunFrames(1);
		return Host.ScreenPointOf(name);
	}

	static void Touch(TouchPhase phase, Vector3 point)
	{
		Host.Touch(phase, point);
		Host.RunFrames(1);
	}
}
