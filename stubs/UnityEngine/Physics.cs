// Stand-in for the Unity engine (the host program, not rebuilt here): plain physics. Forces are recorded, not
// simulated; bodies move by their velocity; triggers and collisions come from overlapping bounds; rays and
// spheres are tested against collider bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World.Frame calls Physics.Step once per frame, after FixedUpdate. Step moves each
	/// non-kinematic body by its velocity and pairs the live colliders whose bounds overlap. It
	/// then checks those pairs against the previous frame's contacts to send Enter, Stay and Exit
	/// messages to both sides, and to a separate rigidbody's object too.
	/// </summary>
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Mass, drag, useGravity and constraints are never read here, so a velocity stays as set,
		/// unlike Unity.
		/// </summary>
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>Every force asked for, in order (AddForceAtPosition records the force alone).</summary>
		public List<Vector3> forces = new List<Vector3>();
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force) { forces.Add(force); }
		public void AddForce(float x, float y, float z) { forces.Add(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { forces.Add(force); }
	}

	public class HingeJoint : Component { }

	public class Collider : Component
	{
		bool _enabled = true;
		public bool isTrigger;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.GetComponent<Rigidbody>(); if (r) return r; }
				return null;
			}
		}
		public new Rigidbody rigidbody { get { return attachedRigidbody; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		internal bool Live { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// Rotation is ignored here, unlike Unity, whose bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(s, size));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.one * (2 * r));
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in World.objects)
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
			return all;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, -1); }
		/// <summary>The nearest collider along the ray (triggers count), skipping those that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			float best = distance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float d;
				// Hits are tested against the bounding box, so a sphere is also hit at its box's
				// corners, unlike Unity.
				if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > best) continue;
				best = d;
				hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(position) - position).magnitude <= radius) found.Add(c);
			return found.ToArray();
		}

		internal static void Step()
		{
			foreach (GameObject g in World.objects.ToArray())
			{
				Rigidbody r = g.activeInHierarchy ? g.GetComponent<Rigidbody>() : null;
				if (r && !r.isKinematic) r.transform.position += r.velocity * Time.fixedDeltaTime;
			}
			List<Collider> all = Colliders();
			Dictionary<KeyValuePair<Collider, Collider>, bool> now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || ra == rb || !a.bounds.Intersects(b.bounds)) continue;
					now[new KeyValuePair<Collider, Collider>(a, b)] = a.isTrigger || b.isTrigger;
				}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in now)
			{
				bool fresh = !contacts.ContainsKey(p.Key);
				// Collisions get only Enter and Exit, never OnCollisionStay, which Unity sends on
				// each frame of contact, and the bodies pass through each other.
				if (p.Value) { if (fresh) Pair(p.Key, "OnTriggerEnter", true); Pair(p.Key, "OnTriggerStay", true); }
				else if (fresh) Pair(p.Key, "OnCollisionEnter", false);
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in contacts)
				if (!now.ContainsKey(p.Key) && p.Key.Key.Live && p.Key.Value.Live) Pair(p.Key, p.Value ? "OnTriggerExit" : "OnCollisionExit", p.Value);
			contacts = now;
		}
		static void Pair(KeyValuePair<Collider, Collider> p, string message, bool trigger)
		{
			Tell(p.Key, p.Value, message, trigger);
			Tell(p.Value, p.Key, message, trigger);
		}
		static void Tell(Collider self, Collider other, string message, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject, collider = other, rigidbody = other.attachedRigidbody, transform = other.transform };
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody r = self.attachedRigidbody;
			if (r && r.gameObject != self.gameObject) targets.Add(r.gameObject);
			foreach (GameObject g in targets) World.Message(g, message, arg, true);
		}
	}
}
