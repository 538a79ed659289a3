// Stands in for UnityEngine's physics: Rigidbody, colliders, CharacterController, Collision, Physics (plain integration, overlap contacts, raycasts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		// ForceMode.Force over one default fixed step (0.02 s), as Unity applies it.
		public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
	}

	public class Collision
	{
		internal Collider m_Other;
		public GameObject gameObject { get { return m_Other.gameObject; } }
		public Transform transform { get { return m_Other.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Physics.Shape Shape() { return default(Physics.Shape); }
		internal static float MaxScale(Transform t) { Vector3 s = t.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Physics.Shape Shape() { Vector3 c = transform.TransformPoint(center); return new Physics.Shape { a = c, b = c, r = radius * MaxScale(transform) }; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Physics.Shape Shape()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			return new Physics.Shape { box = true, a = transform.TransformPoint(center), rot = transform.rotation, half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) };
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Physics.Shape Shape()
		{
			Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
			axis = axis * Math.Max(0f, height * 0.5f - radius);
			return new Physics.Shape { a = transform.TransformPoint(center - axis), b = transform.TransformPoint(center + axis), r = radius * MaxScale(transform) };
		}
	}

	public class CharacterController : CapsuleCollider
	{
		/// <summary>
		/// Move shifts the object by the full motion without testing for colliders and always
		/// reports CollisionFlags.None. Unity's CharacterController.Move stops at colliders and
		/// returns the sides that were touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		// A convex core (a segment a-b, or an oriented box) grown by r.
		internal struct Shape
		{
			public bool box;
			public Vector3 a, b, half;
			public Quaternion rot;
			public float r;
			public Vector3 Closest(Vector3 p)
			{
				if (box)
				{
					Vector3 l = Quaternion.Inverse(rot) * (p - a);
					return a + rot * new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
				}
				Vector3 d = b - a;
				float n = d.sqrMagnitude;
				return n < 1e-12f ? a : a + d * Mathf.Clamp01(Vector3.Dot(p - a, d) / n);
			}
			public Vector3 Center { get { return box ? a : (a + b) * 0.5f; } }
			public float Bound { get { return box ? half.magnitude : (b - a).magnitude * 0.5f + r; } }
			// For a point inside the box: the outward normal of the nearest face; d becomes the depth below it, grown by radius.
			public Vector3 Out(Vector3 p, float radius, ref float d)
			{
				Vector3 l = Quaternion.Inverse(rot) * (p - a);
				float x = half.x - Math.Abs(l.x), y = half.y - Math.Abs(l.y), z = half.z - Math.Abs(l.z);
				d = -Math.Min(x, Math.Min(y, z)) - radius;
				return rot * (x < y && x < z ? new Vector3(l.x < 0 ? -1 : 1, 0, 0) : y < z ? new Vector3(0, l.y < 0 ? -1 : 1, 0) : new Vector3(0, 0, l.z < 0 ? -1 : 1));
			}
		}

		// Distance between the grown shapes (negative when they overlap); p on a's core, q on b's core.
		static float Distance(Shape a, Shape b, out Vector3 p, out Vector3 q)
		{
			p = a.Center;
			q = b.Closest(p);
			for (int i = 0; i < 16; i++) { p = a.Closest(q); q = b.Closest(p); }
			return (p - q).magnitude - a.r - b.r;
		}
		static float Distance(Vector3 point, Shape s) { return (point - s.Closest(point)).magnitude - s.r; }

		static Collider[] Colliders()
		{
			return Host.s_Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_Comps.OfType<Collider>()).Where(c => c.enabled && !c.m_bDead).ToArray();
		}

		internal static readonly HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

		// Once per frame: move bodies, keep them out of static colliders, report new overlaps.
		internal static void Step()
		{
			// Step runs once per frame using Time.deltaTime. Unity instead simulates at its fixed
			// timestep, which can run zero or several times in one frame.
			float dt = Time.deltaTime;
			foreach (GameObject o in Host.s_Objects.ToArray())
			{
				Rigidbody rb = o.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic || !o.activeInHierarchy) continue;
				Vector3 v = rb.velocity + (rb.useGravity ? gravity * dt : Vector3.zero);
				RigidbodyConstraints k = rb.constraints;
				if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.velocity = v;
				o.transform.position += v * dt;
			}
			Collider[] all = Colliders();
			Shape[] shapes = all.Select(c => c.Shape()).ToArray();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					if ((shapes[i].Center - shapes[j].Center).magnitude > shapes[i].Bound + shapes[j].Bound + 0.01f) continue;
					float d = Distance(shapes[i], shapes[j], out Vector3 p, out Vector3 q);
					if (d > 1e-3f) continue;
					bool bTrigger = all[i].isTrigger || all[j].isTrigger;
					// Only a body overlapping a static collider is separated. Two overlapping
					// bodies are left where they are, whereas Unity's solver pushes them apart.
					if (!bTrigger && (bodies[i] == null) != (bodies[j] == null))
					{
						// A small, fast body whose core has passed into a box leaves through the nearest face.
						int b = bodies[i] != null ? i : j, w = i + j - b;
						Vector3 dir = b == i ? p - q : q - p;
						if (dir.sqrMagnitude < 1e-10f && shapes[w].box) dir = shapes[w].Out(b == i ? p : q, shapes[b].r, ref d);
						PushOut(bodies[b], dir, d);
					}
					now.Add((all[i], all[j]));
					// Contacts are kept only so each Enter message fires once per new overlap.
					// This step sends no OnCollisionStay, OnCollisionExit, OnTriggerStay or
					// OnTriggerExit, unlike Unity.
					if (s_Contacts.Contains((all[i], all[j]))) continue;
					if (bTrigger) { Tell(all[i], "OnTriggerEnter", all[j]); Tell(all[j], "OnTriggerEnter", all[i]); }
					else { Tell(all[i], "OnCollisionEnter", new Collision { m_Other = all[j] }); Tell(all[j], "OnCollisionEnter", new Collision { m_Other = all[i] }); }
				}
			s_Contacts.Clear();
			s_Contacts.UnionWith(now);
		}

		// A body resting on or walking into a static collider is moved back out and loses the speed into it.
		static void PushOut(Rigidbody rb, Vector3 dir, float d)
		{
			if (rb.isKinematic || d >= 0 || dir.sqrMagnitude < 1e-10f) return;
			Vector3 n = dir.normalized;
			rb.transform.position += n * -d;
			float into = Vector3.Dot(rb.velocity, n);
			if (into < 0)
			{
				rb.velocity -= n * into;
				// Friction (the default material's 0.6) takes 0.6 of the speed lost into the surface off the sliding speed.
				float fSlide = rb.velocity.magnitude;
				if (fSlide > 0) rb.velocity *= Math.Max(0f, fSlide + 0.6f * into) / fSlide;
			}
		}

		static void Tell(Collider c, string name, object arg)
		{
			if (!c.m_bDead && c.m_Go.activeInHierarchy) Host.Send(c.m_Go, name, arg, false);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance);
		}

		// Sphere tracing against each collider; colliders that hold the origin are not hit, as in Unity.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			bool bHit = false;
			foreach (Collider c in Colliders())
			{
				Shape s = c.Shape();
				float t = 0, d = Distance(ray.origin, s);
				if (d < 1e-3f) continue;
				for (int i = 0; i < 128 && t <= maxDistance && (!bHit || t < hitInfo.distance); i++)
				{
					d = Distance(ray.GetPoint(t), s);
					if (d < 1e-3f)
					{
						Vector3 pt = ray.GetPoint(t);
						hitInfo = new RaycastHit { point = pt, distance = t, collider = c, normal = (pt - s.Closest(pt)).normalized };
						bHit = true;
						break;
					}
					t += d;
				}
			}
			return bHit;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			Shape ball = new Shape { a = position, b = position, r = radius };
			return Colliders().Where(c => Distance(ball, c.Shape(), out Vector3 p, out Vector3 q) <= 0).ToArray();
		}
	}
}
