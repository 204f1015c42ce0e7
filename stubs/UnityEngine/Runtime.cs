// Stand-in for Unity 4's Time, Application, Debug, Screen, Camera, Input, TouchScreenKeyboard and
// PlayerPrefs: only the members the scripts call. The host (Host.cs) sets the screen, the touches
// and the keyboard's text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// No smoothing is done: this is the raw deltaTime, unlike Unity's smoothed value.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 1f / 60;
		public static float timeScale = 1f;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>The process's UI culture (set by LANG): its language's English name.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.Parent.Equals(CultureInfo.InvariantCulture) && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		internal static ScreenOrientation current;
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				Engine.Log("screen orientation " + value);
			}
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			// The camera's enabled flag is not checked here, so a disabled camera tagged
			// MainCamera can be returned. Unity returns the first enabled one.
			get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.camera).FirstOrDefault(c => c != null); }
		}

		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public float pixelWidth { get { return Screen.width; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float x = c.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Ray(new Vector3(x, y, c.z), Vector3.forward);
		}

		internal Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((position.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, position.z - c.z);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] nextTouches = new Touch[0];
		internal static List<string> nextKeysUp = new List<string>();
		static Touch[] current = new Touch[0];
		static List<string> keysUp = new List<string>();

		public static Touch[] touches { get { return current; } }
		public static DeviceOrientation deviceOrientation { get; internal set; }

		/// <summary>Button 0 mirrors the first touch while it is down.</summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled;
		}

		public static Vector3 mousePosition { get { return current.Length > 0 ? current[0].position : Vector3.zero; } }

		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }

		internal static void NextFrame()
		{
			current = nextTouches;
			nextTouches = new Touch[0];
			keysUp = nextKeysUp;
			nextKeysUp = new List<string>();
		}
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
		public string text;
		public bool done;

		/// <summary>
		/// Every argument but text is ignored and no keyboard is shown. The keyboard stays not done
		/// until Host.FillKeyboard sets its text and done.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Engine.Log("keyboard open");
			return open = new TouchScreenKeyboard { text = text };
		}
	}

	/// <summary>In memory; loaded from and saved to the file the host names.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }

		// One line a key: name, type letter (i, f, s) and value, separated by tabs.
		internal static void Load()
		{
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}
	}
}
