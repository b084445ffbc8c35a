// Stand-in for Unity's engine (UnityEngine is not on this machine): colliders with world bounds, trigger events
// from overlapping colliders each fixed step, and raycasts against collider bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isTrigger;
		/// <summary>
		/// Every collider other than BoxCollider has zero-size bounds at its position, so triggers
		/// and raycasts treat it as a point, not as Unity's shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if(r != null) return r;
				}
				return null;
			}
		}
		internal bool Live { get { return enabledFlag && !destroyed && owner != null && owner.activeInHierarchy; } }
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			// Tests the ray against the axis-aligned world bounds rather than the collider's own
			// shape as Unity does, so a rotated box is hit anywhere in its enclosing box.
			if(!Live || !bounds.IntersectRay(ray, out d) || d > distance) return false;
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 h = size * 0.5f;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for(int i = 0; i < 8; i++)
				{
					Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
					Vector3 w = transform.TransformPoint(corner);
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}


	/// <summary>
	/// Nothing moves here: AddForce and Sleep do nothing, unlike Unity's.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public void AddForce(Vector3 force) { }
		public void Sleep() { }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void ResetState() { touching.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			foreach(GameObject go in World.AllObjects)
			{
				if(!go.activeInHierarchy) continue;
				foreach(Collider c in go.GetComponents<Collider>()) if(c.Live) yield return c;
			}
		}

		// One fixed step's triggers: Enter, Stay and Exit to both sides of each pair in which one collider is a
		// trigger and one side has a Rigidbody.
		internal static void Simulate()
		{
			List<Collider> all = Colliders().ToList();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for(int i = 0; i < all.Count; i++)
				for(int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Pairs without a trigger get no OnCollision messages here, unlike Unity.
					if(!(a.isTrigger || b.isTrigger)) continue;
					if(bodies[i] == null && bodies[j] == null) continue;
					if(bodies[i] != null && bodies[i] == bodies[j]) continue;
					if(bounds[i].Intersects(bounds[j])) now.Add(Tuple.Create(a, b));
				}
			foreach(Tuple<Collider, Collider> p in now)
				Notify(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach(Tuple<Collider, Collider> p in touching.ToList())
				if(!now.Contains(p) && (bool)p.Item1 && (bool)p.Item2) Notify(p, "OnTriggerExit");
			touching = now;
		}

		static void Notify(Tuple<Collider, Collider> p, string message)
		{
			if(p.Item1.Live && p.Item2.Live) SendTo(p.Item1, message, p.Item2);
			if(p.Item1.Live && p.Item2.Live) SendTo(p.Item2, message, p.Item1);
		}

		static void SendTo(Collider c, string message, Collider other)
		{
			World.Send(c.gameObject, message, other);
			Rigidbody r = c.attachedRigidbody;
			if(r != null && r.gameObject != c.gameObject) World.Send(r.gameObject, message, other);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach(Collider c in Colliders())
			{
				if(((1 << c.gameObject.layer) & layerMask) == 0) continue;
				RaycastHit h;
				if(c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { return Raycast(new Ray(start, end - start), out hit, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast(start, end, out hit, DefaultRaycastLayers); }
	}
}
