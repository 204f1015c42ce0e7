// Stand-in for Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain, renderer-less version with only the members the scripts call, written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName = "";
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Any non-GameObject is only marked destroyed here, and at once, so it compares equal to
		/// null right after the call. Unity waits until the current frame's update loop ends.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Engine.Destroy(go);
			else if (!(obj is null)) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		/// <summary>Copies a GameObject with its children and components, named "name(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied. Passing a Component throws InvalidCastException
			// here, while Unity copies that component's GameObject and returns the copy's
			// component.
			GameObject go = (GameObject)original;
			GameObject copy = go.Copy(null);
			copy.name = go.name + "(Clone)";
			copy.Wake();
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool keptOnLoad;
		internal readonly bool inScene;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			Attach(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (inScene) Engine.Awaken(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// The whole name is compared, so a path such as "a/b" finds nothing here. Unity treats
			// a slash as a path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal void SetActive(bool active)
		{
			if (activeSelf == active) return;
			activeSelf = active;
			// Every behaviour in the subtree gets the message, even disabled ones and even under
			// an inactive parent. Unity only sends OnEnable or OnDisable to enabled behaviours
			// whose activeInHierarchy actually changes.
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
				Engine.Send(b, active ? "OnEnable" : "OnDisable", null);
		}

		internal IEnumerable<T> GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToList();
		}

		// A copy for Instantiate: children and components, public fields copied as Unity copies
		// serialized ones; engine components copy their whole state.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name, true) { tag = tag };
			copy.transform.CopyFrom(transform);
			copy.transform.parent = parent;
			foreach (Component c in components.Skip(1))
			{
				Component n;
				if (c is MonoBehaviour)
				{
					n = (Component)Activator.CreateInstance(c.GetType());
					// Only public fields are copied, and object references are shared with the
					// original. Unity also copies private SerializeField fields and redirects
					// references inside the copied hierarchy to the copy.
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(n, f.GetValue(c));
				}
				else n = c.Clone();
				copy.Attach(n);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		// Awake then OnEnable for every behaviour of a new copy, children included.
		internal void Wake()
		{
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) Engine.Awaken(b);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public ConstantForce constantForce { get { return gameObject.constantForce; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		/// <summary>Calls the method of that name on every script of this object; a method that
		/// takes no parameter is called without the value.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, methodName, value);
		}

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine, null); }

		public void StartCoroutine(string methodName) { StartNamed(methodName, new object[0]); }

		/// <summary>Calls the named method with exactly this argument, as Unity does.</summary>
		public void StartCoroutine(string methodName, object value) { StartNamed(methodName, new[] { value }); }

		void StartNamed(string methodName, object[] args)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, args.Length);
			if (m == null)
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started: no method taking " + args.Length + " argument(s)");
				return;
			}
			Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class HideInInspector : Attribute { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
