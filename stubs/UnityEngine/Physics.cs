// Stand-in for Unity 4's physics: Collider (a unit box in its object's space), Rigidbody,
// ConstantForce, Collision and Physics.Raycast, and a plain step that moves bodies and reports
// overlaps as triggers or collisions. Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }

		// The world box: the eight corners of the unit box through the transform.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public enum ForceMode { Impulse }

	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>An impulse: adds force/mass to the velocity at once.</summary>
		public void AddForce(float x, float y, float z, ForceMode mode) { velocity = velocity + new Vector3(x, y, z) / mass; }
	}

	public class ConstantForce : Component
	{
		/// <summary>A force in the body's own space, turned by its rotation.</summary>
		public Vector3 relativeForce;
	}

	public struct ContactPoint
	{
		/// <summary>Points from the other collider toward the one that receives the message.</summary>
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		/// <summary>The nearest live collider on the ray, triggers included (rays run along +z).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in AllColliders())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				Vector3 o = ray.origin;
				if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z) continue;
				float distance = Math.Max(min.z - o.z, 0f);
				if (distance < best)
				{
					best = distance;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static List<Collider> AllColliders()
		{
			return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}

		// Contacts of the last step: (receiver, other) pairs with the kind of message each gets.
		internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(b => b != null && !b.isKinematic).ToList())
			{
				ConstantForce cf = body.constantForce;
				if (cf != null) body.velocity = body.velocity + body.transform.rotation * cf.relativeForce / body.mass * dt;
				if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
				if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) body.velocity.y = 0;
				body.transform.position = body.transform.position + body.velocity * dt;
			}

			List<Collider> all = AllColliders();
			var mins = new Vector3[all.Count];
			var maxs = new Vector3[all.Count];
			for (int i = 0; i < all.Count; i++) all[i].Bounds(out mins[i], out maxs[i]);
			var now = new Dictionary<(Collider, Collider), bool>();
			var normals = new Dictionary<(Collider, Collider), Vector3>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider a = all[i];
				if (a.rigidbody == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					Collider b = all[j];
					if (a == b || (b.rigidbody != null && j < i)) continue;
					Vector3 aMin = mins[i], aMax = maxs[i], bMin = mins[j], bMax = maxs[j];
					float ox = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x);
					float oy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
					float oz = Math.Min(aMax.z, bMax.z) - Math.Max(aMin.z, bMin.z);
					if (ox <= 0 || oy <= 0 || oz <= 0) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					now[(b, a)] = trigger;
					if (trigger) continue;
					// The normal for a points from b toward a along the axis of least overlap.
					Vector3 normal = ox < oy
						? new Vector3(aMin.x + aMax.x > bMin.x + bMax.x ? 1 : -1, 0, 0)
						: new Vector3(0, aMin.y + aMax.y > bMin.y + bMax.y ? 1 : -1, 0);
					normals[(a, b)] = normal;
					normals[(b, a)] = -normal;
					float depth = ox < oy ? ox : oy;
					if (!a.rigidbody.isKinematic)
					{
						PushOut(a.rigidbody, normal, depth);
						a.Bounds(out mins[i], out maxs[i]);
					}
					else if (b.rigidbody != null && !b.rigidbody.isKinematic)
					{
						PushOut(b.rigidbody, -normal, depth);
						b.Bounds(out mins[j], out maxs[j]);
					}
				}
			}

			var before = contacts;
			contacts = now;
			foreach (var pair in before)
				if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value)
					Message(pair.Key, pair.Value, "Exit", Vector3.zero);
			foreach (var pair in now)
			{
				bool known = before.TryGetValue(pair.Key, out bool trigger) && trigger == pair.Value;
				normals.TryGetValue(pair.Key, out Vector3 normal);
				Message(pair.Key, pair.Value, known ? "Stay" : "Enter", normal);
			}
		}

		static void PushOut(Rigidbody body, Vector3 normal, float depth)
		{
			body.transform.position = body.transform.position + normal * depth;
			float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
			if (into < 0) body.velocity = body.velocity - normal * into;
		}

		static void Message((Collider receiver, Collider other) pair, bool trigger, string phase, Vector3 normal)
		{
			GameObject go = pair.receiver.gameObject;
			if (go.destroyed || !go.activeInHierarchy) return;
			object arg = trigger ? (object)pair.other : new Collision { collider = pair.other, contacts = new[] { new ContactPoint { normal = normal } } };
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
		}
	}
}
