// The host example: starts the game's first level and feeds the commands typed on stdin to it as
// touches, keys and frames, printing each engine and stand-in line with its frame number.
// dotnet run --project example [-- --screen 1024x768 --prefs FILE]
using System;
using System.Globalization;
using System.Linq;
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
		PlayerPrefs.Save();
	}

	static void Run(string command, string argument)
	{
		switch (command)
		{
		case "tap":
			Touch(TouchPhase.Began, argument);
			Touch(TouchPhase.Ended, argument);
			break;
		case "down":
			Touch(TouchPhase.Began, argument);
			break;
		case "move":
			Touch(TouchPhase.Moved, argument);
			break;
		case "up":
			Touch(TouchPhase.Ended, argument);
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
			Host.FillKeyboard(argument);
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
			Console.WriteLine(argument + ": position " + go.transform.position + ", scale " + go.transform.localScale
				+ (renderer != null && renderer.material.mainTexture != null ? ", texture " + renderer.material.mainTexture.name : "")
				+ (renderer != null ? ", material " + renderer.material.name : "")
				+ (animation != null ? ", clip " + animation.playing : "")
				+ (font != null ? ", text " + font.text : ""));
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.values.OrderBy(p => p.Key)) Console.WriteLine(pref.Key + " = " + pref.Value);
			break;
		default:
			Console.WriteLine("commands: tap|down|move|up NAME, frames N, seconds S, key K, type TEXT, orientation NAME, where NAME, prefs");
			break;
		}
	}

	static void Touch(TouchPhase phase, string name)
	{
		Host.Touch(phase, Host.ScreenPointOf(name));
		Host.RunFrames(1);
	}
}
