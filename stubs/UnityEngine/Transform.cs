// Stand-in for Unity 4's Transform: parent and children, world and local position and rotation,
// scale, Translate, Rotate and TransformDirection. Only the members the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The world position stays where it was, as in Unity.
				Vector3 world = position;
				Quaternion worldRot = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				// Only the world position and rotation are kept, and localScale is left as it was.
				// Under a scaled parent the world size therefore changes, while Unity also adjusts
				// the local scale to keep the world scale.
				position = world;
				rotation = worldRot;
			}
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		internal Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>The angles that Quaternion.Euler turns by, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				double x = System.Math.Asin(System.Math.Clamp(2.0 * (q.w * q.x - q.y * q.z), -1, 1));
				double y = System.Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1 - 2.0 * (q.x * q.x + q.y * q.y));
				double z = System.Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1 - 2.0 * (q.x * q.x + q.z * q.z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		static float Degrees(double radians)
		{
			float degrees = (float)((radians * 180 / System.Math.PI + 360) % 360);
			return degrees > 359.995f ? 0 : degrees;
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		internal Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>Moves in this transform's own space.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Moves in the space of relativeTo.</summary>
		public void Translate(Vector3 translation, Transform relativeTo) { position = position + relativeTo.TransformDirection(translation); }

		/// <summary>Turns about this transform's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		/// <summary>The direct child of that name, or null.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal void CopyFrom(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			scale = other.scale;
		}
	}
}
