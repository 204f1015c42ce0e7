// Stand-in for Unity 4's player loop: the frame order, messages found by name, coroutines,
// invokes and level loading. A frame lasts 1/Application.targetFrameRate s (1/60 s when unset) of
// scaled time; the physics steps at Time.fixedDeltaTime, as often as the frames' time allows. No
// renderer, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int readyFrame;
			public float readyTime;
			public WWW www;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static int frame;
		internal static string pendingLevel;
		internal static int levelFrame;
		internal static float fixedTime;
		internal static Action<string> levelBuilder;
		internal static Action<string> output = Console.WriteLine;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Log(string line) { output("[" + frame + "] " + line); }

		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			// Awake is sent here even when the object is inactive; Unity holds Awake back until
			// the object is first active.
			Send(b, "Awake", null);
			if (b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
		}

		/// <summary>A method of that name at any access level, inherited public ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a message; one given a value falls back to the method that takes none.
		/// An exception is printed and the frame goes on, as in Unity.</summary>
		internal static void Send(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = value == null ? null : FindMethod(b.GetType(), name, 1);
			object[] args = m == null ? new object[0] : new[] { value };
			if (m == null) m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			try
			{
				m.Invoke(m.IsStatic ? null : b, args);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + name + ")");
			}
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnDisable", null);
			// No OnDestroy is sent in this stub; Unity calls OnDestroy on each script of a
			// destroyed object.
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			behaviours.RemoveAll(b => b.gameObject == go);
			routines.RemoveAll(r => r.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Log(e.GetType().Name + ": " + e.Message + " (coroutine of " + r.owner.GetType().Name + ")");
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			object wait = r.body.Current;
			// Any yield other than WaitForSeconds and WWW, WaitForFixedUpdate included, resumes
			// after the next frame's Update here; Unity resumes WaitForFixedUpdate after the
			// physics step.
			r.readyFrame = frame + 1;
			r.readyTime = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
			r.www = wait as WWW;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return behaviours.ToList().Where(b => b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void Frame()
		{
			frame++;
			Input.NextFrame();
			Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60f);
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start", null);
			}
			for (fixedTime += Time.deltaTime; fixedTime > Time.fixedDeltaTime / 2; fixedTime -= Time.fixedDeltaTime)
			{
				foreach (MonoBehaviour b in Running()) Send(b, "FixedUpdate", null);
				Physics.Step(Time.fixedDeltaTime);
			}
			// No LateUpdate follows here; Unity calls LateUpdate after Update and the coroutines
			// each frame.
			foreach (MonoBehaviour b in Running()) Send(b, "Update", null);
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && frame >= r.readyFrame && Time.time >= r.readyTime && (r.www == null || r.www.isDone))
					Advance(r);
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.time) continue;
				if (i.repeat >= 0) i.time += i.repeat; else invokes.Remove(i);
				Send(i.owner, i.method, null);
			}
			if (pendingLevel != null) LoadLevelNow();
		}

		/// <summary>Destroys all not kept by DontDestroyOnLoad, then builds the level.</summary>
		internal static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			levelFrame = frame;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Destroy(go);
			Log("level " + level);
			levelBuilder(level);
		}
	}
}
