// The host's side of the engine stand-in: what Unity's player and the device do for the game here.
// Resets everything, sets the screen, the PlayerPrefs file and the level builder, loads the first
// level, runs frames and feeds touches, keys, the keyboard's text and the device's orientation, and
// tells whether the level just loaded is shown yet and whether a web request's answer is awaited.
using System;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
	public static class Host
	{
		public static void Reset()
		{
			Engine.objects.Clear();
			Engine.behaviours.Clear();
			Engine.routines.Clear();
			Engine.invokes.Clear();
			Engine.frame = 0;
			Engine.pendingLevel = null;
			Physics.contacts.Clear();
			Engine.fixedTime = 0;
			Application.targetFrameRate = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.nextTouches = new Touch[0];
			Input.nextKeysUp.Clear();
			Input.NextFrame();
			Input.deviceOrientation = DeviceOrientation.Unknown;
			Screen.current = ScreenOrientation.LandscapeLeft;
			TouchScreenKeyboard.open = null;
			PlayerPrefs.file = null;
			PlayerPrefs.values.Clear();
			SetScreen(960, 640);
			AudioController.Reset();
			GameCenterBinding.Reset();
			PoolManager.Pools.Clear();
		}

		public static Action<string> LevelBuilder { set { Engine.levelBuilder = value; } }

		/// <summary>Where the engine's and the stand-ins' lines go, each with its frame number.</summary>
		public static Action<string> Output { set { Engine.output = value; } }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetPrefsFile(string path)
		{
			PlayerPrefs.file = path;
			PlayerPrefs.Load();
		}

		public static void LoadFirstLevel(string name)
		{
			Engine.pendingLevel = name;
			Engine.LoadLevelNow();
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Engine.Frame();
		}

		/// <summary>One touch for the next frame.</summary>
		public static void Touch(TouchPhase phase, Vector3 screenPoint)
		{
			Input.nextTouches = new[] { new Touch { position = screenPoint, phase = phase } };
		}

		/// <summary>Whether the level last loaded has run its first frame (its Start), so it is shown.</summary>
		public static bool LevelShown { get { return Engine.frame > Engine.levelFrame; } }

		/// <summary>The screen point of the named object, through the camera that sees it.</summary>
		public static Vector3 ScreenPointOf(string name)
		{
			Vector3 p = GameObject.Find(name).transform.position;
			Camera seeing = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.camera).Where(c => c != null)
				.FirstOrDefault(c => Math.Abs(p.x - c.transform.position.x) <= c.orthographicSize * c.aspect
					&& Math.Abs(p.y - c.transform.position.y) <= c.orthographicSize);
			return (seeing ?? Camera.main).WorldToScreenPoint(p);
		}

		public static void KeyUp(string key) { Input.nextKeysUp.Add(key); }

		/// <summary>The open keyboard gets the text and is done.</summary>
		public static void FillKeyboard(string text)
		{
			TouchScreenKeyboard.open.text = text;
			TouchScreenKeyboard.open.done = true;
		}

		/// <summary>Whether a coroutine still waits for a WWW request's answer.</summary>
		public static bool AwaitingAnswer { get { return Engine.routines.Any(r => r.www != null); } }

		public static void SetDeviceOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
	}
}
