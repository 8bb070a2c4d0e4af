// Stand-in for Unity's 2D and 3D physics (colliders, Rigidbody2D, ray casts); not the real UnityEngine.
// Shapes are axis-aligned in world space: box sizes and circle radii are scaled by the transform's
// lossyScale, rotation is not taken into account. Rigidbody2D only falls and stops on what it hits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	// ---- 2D ----

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;

		// World-space box around the shape.
		internal abstract void GetBox(out Vector2 min, out Vector2 max);

		internal virtual bool OverlapPoint(Vector2 p)
		{
			Vector2 min, max;
			GetBox(out min, out max);
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}

		// Distance along a unit direction at which a ray enters the shape, or -1.
		internal virtual float Enter(Vector2 origin, Vector2 dir)
		{
			Vector2 min, max;
			GetBox(out min, out max);
			return Physics.EnterBox(origin, dir, min, max);
		}

		internal Vector2 WorldCenter
		{
			get { return (Vector2)transform.position + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override void GetBox(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale;
			Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f;
			min = WorldCenter - half;
			max = WorldCenter + half;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		}

		internal override void GetBox(out Vector2 min, out Vector2 max)
		{
			Vector2 r = new Vector2(WorldRadius, WorldRadius);
			min = WorldCenter - r;
			max = WorldCenter + r;
		}

		internal override bool OverlapPoint(Vector2 p) { return (p - WorldCenter).sqrMagnitude <= WorldRadius * WorldRadius; }

		internal override float Enter(Vector2 origin, Vector2 dir)
		{
			Vector2 m = origin - WorldCenter;
			float b = Vector2.Dot(m, dir), c = m.sqrMagnitude - WorldRadius * WorldRadius;
			if (c <= 0f) return 0f;
			float disc = b * b - c;
			if (b > 0f || disc < 0f) return -1f;
			return -b - (float)Math.Sqrt(disc);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		// A zero direction is a point test: the enabled collider under origin, the one whose object's
		// SpriteRenderer has the highest sortingOrder when several are.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers)
		{
			var hit = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			int bestOrder = int.MinValue;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (dir == Vector2.zero)
				{
					if (!c.OverlapPoint(origin)) continue;
					SpriteRenderer sr = c.GetComponent<SpriteRenderer>();
					int order = sr != null ? sr.sortingOrder : int.MinValue;
					if (hit.collider != null && order <= bestOrder) continue;
					bestOrder = order;
					hit.collider = c;
					hit.point = origin;
				}
				else
				{
					float d = c.Enter(origin, dir);
					if (d < 0f || d > distance || (hit.collider != null && d >= hit.distance)) continue;
					hit.collider = c;
					hit.distance = d;
					hit.point = origin + dir * d;
				}
			}
			return hit;
		}
	}

	// Falls under gravity unless isKinematic; stops when it moves into another object's enabled collider.
	// A Behaviour here (a Component in Unity) so that the frame loop ticks it.
	public class Rigidbody2D : Behaviour
	{
		public bool isKinematic;
		public bool useAutoMass;
		public float gravityScale = 1f;
		public Vector2 velocity;

		void Update()
		{
			if (isKinematic) return;
			float dt = Time.deltaTime;
			velocity += Physics2D.gravity * gravityScale * dt;
			Vector3 before = transform.position;
			bool wasTouching = Touching();
			transform.position = before + (Vector3)(velocity * dt);
			if (!wasTouching && Touching())
			{
				transform.position = before;
				velocity = Vector2.zero;
			}
		}

		// Whether an enabled collider on this object overlaps one on an object outside this body.
		bool Touching()
		{
			List<Collider2D> own = gameObject.components.FindAll(c => c is Collider2D).ConvertAll(c => (Collider2D)c);
			if (own.Count == 0) return false;
			foreach (Collider2D other in Object.FindObjectsOfType<Collider2D>())
			{
				if (!other.enabled || Inside(other.transform)) continue;
				Vector2 omin, omax;
				other.GetBox(out omin, out omax);
				foreach (Collider2D c in own)
				{
					if (!c.enabled) continue;
					Vector2 min, max;
					c.GetBox(out min, out max);
					if (min.x < omax.x && omin.x < max.x && min.y < omax.y && omin.y < max.y) return true;
				}
			}
			return false;
		}

		bool Inside(Transform t)
		{
			for (; t != null; t = t.parent) if (t == transform) return true;
			return false;
		}
	}

	// ---- 3D ----

	// Unity's Collider is a Component with its own enabled flag.
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled BoxCollider on an active object that the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			foreach (BoxCollider b in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!b.enabled) continue;
				Vector3 s = b.transform.lossyScale;
				Vector3 c = b.transform.position + Vector3.Scale(b.center, s);
				Vector3 half = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)) * 0.5f;
				float d = EnterBox(ray.origin, ray.direction, c - half, c + half);
				if (d < 0f || d > maxDistance || (hitInfo.collider != null && d >= hitInfo.distance)) continue;
				hitInfo.collider = b;
				hitInfo.distance = d;
			}
			return hitInfo.collider != null;
		}

		// Slab test: distance along dir at which origin + t*dir enters the box (0 when inside), or -1.
		internal static float EnterBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
				float d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
				float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi) return -1f;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			return tmin;
		}
	}
}
