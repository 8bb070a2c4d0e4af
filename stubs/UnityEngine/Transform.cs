// Stand-in for UnityEngine.Transform; not the real Unity engine. A real parent/child hierarchy: local
// position, rotation and scale, world values through the parents, child lookup by name or path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, rotation and scale are stored, while world position and rotation are
	/// computed on each read by walking up the parents, and world writes are converted back into
	/// the parent's space. SetParent reads the world values before switching parents inside
	/// GameObject.SetActiveState, so they can be restored afterwards.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Mul(parentTransform.lossyScale, localScale); }
		}

		// From this transform's local space to the world, and back.
		internal Vector3 TransformPoint(Vector3 p)
		{
			var v = localRotation * Mul(localScale, p) + localPosition;
			return parentTransform == null ? v : parentTransform.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// ---- hierarchy ----

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTransform)) return;
			var pos = position;
			var rot = rotation;
			var scale = lossyScale;
			GameObject.SetActiveState(gameObject, () =>
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = p;
				if (p != null) p.children.Add(this);
				if (!worldPositionStays) return;
				position = pos;
				rotation = rot;
				localScale = p == null ? scale : Div(scale, p.lossyScale);
			});
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a descendant by a path such as "a/b"; inactive ones included.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
