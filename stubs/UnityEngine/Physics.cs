// Stand-in for the Unity engine (not Unity): plain physics in which every collider is a sphere.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled && !destroyed; } set { isEnabled = value; } }
		public bool isTrigger;
		internal virtual float Radius { get { return 0.5f; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }

		internal Vector3 WorldCenter { get { return transform.TransformPoint(Center); } }
		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// the object whose body moves this collider: a Rigidbody or a CharacterController, here or above
		internal Component Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Component c = (Component)t.GetComponent<Rigidbody>() ?? t.GetComponent<CharacterController>();
					if (c != null) return c;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override float Radius { get { return radius; } }
		internal override Vector3 Center { get { return center; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Height is ignored here: the capsule collides as a sphere of this radius around its
		/// center, where Unity uses the full capsule shape.
		/// </summary>
		public float height = 2f;
		public Vector3 center;
		internal override float Radius { get { return radius; } }
		internal override Vector3 Center { get { return center; } }
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		/// <summary>
		/// As with the capsule, height plays no part; Move has no slope limit or step offset as
		/// Unity's controller has, and only pushes the sphere back out along each overlap normal.
		/// </summary>
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		internal override float Radius { get { return radius; } }
		internal override Vector3 Center { get { return center; } }

		// moves by the motion, then steps out of every solid collider it went into
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			transform.position = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			foreach (Collider other in Engine.colliders.ToArray())
			{
				if (other == this || other.isTrigger || !other.Live || other.transform.IsChildOf(transform)) continue;
				Vector3 n;
				double depth = Physics.Depth(this, other, out n);
				if (depth <= 0) continue;
				transform.position += n * (float)depth;
				flags |= n.y > 0.5f ? CollisionFlags.Below : n.y < -0.5f ? CollisionFlags.Above : CollisionFlags.Sides;
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;

		// a force for one fixed step
		public void AddForce(Vector3 force)
		{
			// Only Unity's default ForceMode.Force is modelled: the force acts over one 0.02 s
			// step, so 10 N on a 1 kg body adds 0.2 to the velocity.
			if (!isKinematic) velocity += force * (0.02f / mass);
		}
		/// <summary>
		/// The position is ignored, so no torque is added, unlike Unity, where a force off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		// one fixed step: gravity and drag, then out of the solid colliders it fell into
		internal void Step(List<Collider> solids, Dictionary<Collider, Component> owners)
		{
			if (isKinematic || !gameObject.activeInHierarchy) return;
			if (useGravity) velocity += Physics.gravity * 0.02f;
			velocity *= Mathf.Clamp01(1 - drag * 0.02f);
			transform.position += velocity * 0.02f;
			foreach (Collider own in solids)
			{
				Component mine;
				if (!owners.TryGetValue(own, out mine) || mine != this) continue;
				foreach (Collider other in solids)
				{
					Component theirs;
					if (owners.TryGetValue(other, out theirs) && theirs == this) continue;
					Vector3 n;
					double depth = Physics.Depth(own, other, out n);
					if (depth <= 0) continue;
					transform.position += n * (float)depth;
					float into = Vector3.Dot(velocity, n);
					if (into < 0) velocity -= n * into;
				}
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Raycast(origin, direction, out _, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		// the nearest sphere the ray enters within maxDistance; a ray that starts inside a sphere does not hit it
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			double best = maxDistance;
			bool found = false;
			foreach (Collider c in Engine.colliders)
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 center = c.WorldCenter;
				double r = c.WorldRadius;
				double ox = (double)origin.x - center.x, oy = (double)origin.y - center.y, oz = (double)origin.z - center.z;
				double b = ox * dir.x + oy * dir.y + oz * dir.z;
				double cc = ox * ox + oy * oy + oz * oz - r * r;
				if (cc <= 0) continue;
				double disc = b * b - cc;
				if (disc < 0) continue;
				double t = -b - Math.Sqrt(disc);
				if (t < 0 || t > best) continue;
				best = t;
				found = true;
				Vector3 point = origin + dir * (float)t;
				hitInfo = new RaycastHit { point = point, normal = (point - center).normalized, distance = (float)t, collider = c };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Engine.colliders)
				if (c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(position, c.WorldCenter) < radius + c.WorldRadius)
					list.Add(c);
			return list.ToArray();
		}

		// one fixed step: bodies move, then OnTriggerStay for every trigger pair that overlaps and OnTriggerExit for those that stopped
		internal static void Step()
		{
			Engine.colliders.RemoveAll(c => c.destroyed);
			List<Collider> live = Engine.colliders.FindAll(c => c.Live);
			List<Collider> triggers = live.FindAll(c => c.isTrigger);
			Dictionary<Collider, Component> bodies = new Dictionary<Collider, Component>();
			foreach (Collider c in live)
			{
				Component body = c.Body;
				if (body != null) bodies[c] = body;
			}
			List<Collider> solids = live.FindAll(c => !c.isTrigger);
			foreach (Rigidbody rb in Engine.bodies.ToArray()) if (rb) rb.Step(solids, bodies);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			Dictionary<Collider, Vector3> centers = new Dictionary<Collider, Vector3>();
			foreach (Collider c in triggers) centers[c] = c.WorldCenter;
			foreach (Collider c in bodies.Keys) centers[c] = c.WorldCenter;
			foreach (Collider t in triggers)
				foreach (KeyValuePair<Collider, Component> other in bodies)
				{
					Collider c = other.Key;
					Component tb;
					if (c == t || bodies.TryGetValue(t, out tb) && tb == other.Value) continue;
					if (Distance(centers[t], centers[c]) >= t.WorldRadius + c.WorldRadius) continue;
					// one entry a pair, in the order the colliders were made
					int ti = Engine.colliders.IndexOf(t), ci = Engine.colliders.IndexOf(c);
					now.Add(ti < ci ? Tuple.Create(t, c) : Tuple.Create(c, t));
				}
			// A pair that starts to overlap gets OnTriggerStay in this very step; Unity sends
			// OnTriggerEnter when a pair begins, which this step never sends.
			foreach (Tuple<Collider, Collider> p in now)
			{
				if (!p.Item1.Live || !p.Item2.Live) continue;
				Tell(p.Item1, p.Item2, "OnTriggerStay");
				Tell(p.Item2, p.Item1, "OnTriggerStay");
			}
			foreach (Tuple<Collider, Collider> p in touching)
				if (!now.Contains(p) && p.Item1 && p.Item2)
				{
					Tell(p.Item1, p.Item2, "OnTriggerExit");
					Tell(p.Item2, p.Item1, "OnTriggerExit");
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(Collider self, Collider other, string message)
		{
			Engine.Notify(self.gameObject, message, other);
			Component body = self.Body;
			if (body != null && body.gameObject != self.gameObject) Engine.Notify(body.gameObject, message, other);
		}

		internal static void Clear() { touching.Clear(); }

		// in double precision, so that a very large sphere (the ground) stays exact near its top
		static double Distance(Vector3 a, Vector3 b)
		{
			double x = (double)a.x - b.x, y = (double)a.y - b.y, z = (double)a.z - b.z;
			return Math.Sqrt(x * x + y * y + z * z);
		}

		// how deep sphere a is in sphere b, and the way out for a
		internal static double Depth(Collider a, Collider b, out Vector3 normal)
		{
			Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
			double dist = Distance(ca, cb);
			normal = dist > 1e-6 ? new Vector3((float)((ca.x - (double)cb.x) / dist), (float)((ca.y - (double)cb.y) / dist), (float)((ca.z - (double)cb.z) / dist)) : Vector3.up;
			return a.WorldRadius + (double)b.WorldRadius - dist;
		}
	}
}
