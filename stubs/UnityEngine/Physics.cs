// Stand-in for UnityEngine physics: colliders, Rigidbody, Collision, RaycastHit and Physics casts against the
// active, enabled colliders' world-space bounding boxes (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None, Interpolate }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		protected virtual Vector3 localCenter => Vector3.zero;
		protected virtual Vector3 localSize => Vector3.one;

		// World axis-aligned box around the collider's local box placed by the transform.
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 c = localCenter, e = localSize * 0.5f, s = t.lossyScale, p = t.position;
				Quaternion r = t.rotation;
				Bounds b = new Bounds(p + r * Vector3.Scale(c, s), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 k = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(p + r * Vector3.Scale(c + k, s));
				}
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		protected override Vector3 localCenter => center;
		protected override Vector3 localSize => size;
	}

	// Unity's default capsule: radius 0.5, height 2, upright.
	public class CapsuleCollider : Collider
	{
		/// <summary>
		/// Casts hit this 1 by 2 by 1 box, whereas Unity tests the rounded capsule, so a ray
		/// grazing a corner of the box hits here but misses in Unity.
		/// </summary>
		protected override Vector3 localSize => new Vector3(1f, 2f, 1f);
	}

	public class Collision
	{
		public Collider collider { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		/// <summary>
		/// Velocity changes at once, at the call, while Unity applies a force at its next physics
		/// step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
				default: velocity += force * Time.fixedDeltaTime; break;
			}
		}
	}

	public struct RaycastHit
	{
		Collider m_collider;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider => m_collider;
		/// <summary>
		/// This gives the collider's own transform even when the hit object's Rigidbody sits on a
		/// parent, whereas Unity then gives the Rigidbody's transform.
		/// </summary>
		public Transform transform => m_collider != null ? m_collider.transform : null;

		internal RaycastHit(Collider c, Vector3 p, Vector3 n, float d) { m_collider = c; point = p; normal = n; distance = d; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(ray, 0f, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, 0f, maxDistance, layerMask).ToArray();
		}
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, radius, maxDistance, layerMask).ToArray();
		}

		// Every hit within maxDistance, nearest first (RaycastAll's order is unspecified in Unity).
		static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Object obj in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = obj as Collider;
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0)
					continue;
				// A rotated collider is tested as its axis-aligned box, so a unit cube turned 45
				// degrees about y is about 1.41 wide here. A sphere cast grows that box by the
				// radius, keeping square corners, where Unity sweeps a round sphere.
				Bounds box = c.bounds, grown = box;
				grown.extents += Vector3.one * radius;
				float tmin = 0f, tmax = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				Vector3 a = grown.min, b = grown.max;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1E-12f) { miss = o[i] < a[i] || o[i] > b[i]; continue; }
					float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				// A ray that starts inside a collider does not hit it; a sphere that starts overlapping does, at 0.
				if (miss || tmin > maxDistance || axis < 0 && radius == 0f) continue;
				Vector3 n = -d;
				if (axis >= 0) { n = Vector3.zero; n[axis] = d[axis] > 0 ? -1f : 1f; }
				Vector3 p = o + d * tmin, lo = box.min, hi = box.max;
				if (radius > 0f)
					p = new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
				hits.Add(new RaycastHit(c, p, n, tmin));
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}
	}
}
