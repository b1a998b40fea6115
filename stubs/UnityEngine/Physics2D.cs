// Stand-in for the Unity engine: 2D physics (circle/box triggers, Rigidbody2D velocity, Physics2D.Raycast, joints as holders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		// The shape in world space (x, y; z is ignored).
		internal virtual Shape2D GetShape()
		{
			// Unity's Collider2D also has an offset from the transform; every shape here is
			// centred on the transform position.
			Shape2D s = new Shape2D();
			s.center = transform.position;
			return s;
		}

		internal bool Live
		{
			get { return !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy; }
		}

		// The nearest Rigidbody2D on this object or above it.
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t is not null; t = t.m_Parent)
				{
					Rigidbody2D rb = t.m_GameObject.GetComponent<Rigidbody2D>();
					if (rb is not null) return rb;
				}
				return null;
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Shape2D GetShape()
		{
			Shape2D s = base.GetShape();
			Vector3 ls = transform.lossyScale;
			s.radius = radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y));
			return s;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override Shape2D GetShape()
		{
			Shape2D s = base.GetShape();
			Vector3 ls = transform.lossyScale;
			Quaternion r = transform.rotation;
			s.box = true;
			s.axisX = Axis(r * Vector3.right, new Vector2(1f, 0f));
			s.axisY = Axis(r * Vector3.up, new Vector2(0f, 1f));
			s.halfX = size.x * Math.Abs(ls.x) * 0.5f;
			s.halfY = size.y * Math.Abs(ls.y) * 0.5f;
			return s;
		}

		static Vector2 Axis(Vector3 v, Vector2 fallback)
		{
			Vector2 a = new Vector2(v.x, v.y);
			return a.sqrMagnitude < 1e-8f ? fallback : a.normalized;
		}
	}

	internal struct Shape2D
	{
		internal Vector2 center;
		internal bool box;
		internal float radius;
		internal Vector2 axisX, axisY;
		internal float halfX, halfY;

		internal Vector2 Extent
		{
			get
			{
				if (!box) return new Vector2(radius, radius);
				return new Vector2(Math.Abs(axisX.x) * halfX + Math.Abs(axisY.x) * halfY, Math.Abs(axisX.y) * halfX + Math.Abs(axisY.y) * halfY);
			}
		}

		internal Vector2 Local(Vector2 p)
		{
			Vector2 d = p - center;
			return new Vector2(Vector2.Dot(d, axisX), Vector2.Dot(d, axisY));
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Degrees about z.
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set
			{
				Vector3 e = transform.eulerAngles;
				transform.rotation = Quaternion.Euler(e.x, e.y, value);
			}
		}

		/// <summary>
		/// Sets the rotation at once, where Unity applies MoveRotation during the next physics
		/// step.
		/// </summary>
		public void MoveRotation(float angle) { rotation = angle; }
	}

	/// <summary>
	/// Joints here only hold their values and constrain no bodies, unlike Unity's.
	/// </summary>
	public class Joint2D : Behaviour
	{
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;

		public Collider2D collider { get { return m_Collider; } }
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly int[] s_Ignored = new int[32];

		// The layer collision matrix: pairs of layers whose colliders never meet.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				s_Ignored[layer1] |= 1 << layer2;
				s_Ignored[layer2] |= 1 << layer1;
			}
			else
			{
				s_Ignored[layer1] &= ~(1 << layer2);
				s_Ignored[layer2] &= ~(1 << layer1);
			}
		}

		// The nearest collider on the layer mask that the ray meets within distance (a zero direction tests the origin point).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			Vector2 d = direction.normalized;
			bool pointOnly = d.sqrMagnitude < 1e-12f;
			foreach (Collider2D c in Loop.colliders)
			{
				if (!c.Live || ((1 << c.m_GameObject.layer) & layerMask) == 0) continue;
				if (Hit(c.GetShape(), origin, d, pointOnly, distance, out float t) && t < bestT)
				{
					bestT = t;
					best.m_Collider = c;
				}
			}
			return best;
		}

		static bool Hit(Shape2D s, Vector2 o, Vector2 d, bool pointOnly, float maxT, out float t)
		{
			t = 0f;
			if (!s.box)
			{
				Vector2 m = o - s.center;
				float c = m.sqrMagnitude - s.radius * s.radius;
				if (c <= 0f) return true;
				if (pointOnly) return false;
				float b = Vector2.Dot(m, d);
				if (b > 0f) return false;
				float disc = b * b - c;
				if (disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t < 0f) t = 0f;
				return t <= maxT;
			}
			Vector2 lo = s.Local(o);
			if (Math.Abs(lo.x) <= s.halfX && Math.Abs(lo.y) <= s.halfY) return true;
			if (pointOnly) return false;
			Vector2 ld = new Vector2(Vector2.Dot(d, s.axisX), Vector2.Dot(d, s.axisY));
			float tMin = 0f, tMax = maxT;
			if (!Slab(lo.x, ld.x, s.halfX, ref tMin, ref tMax) || !Slab(lo.y, ld.y, s.halfY, ref tMin, ref tMax)) return false;
			t = tMin;
			return true;
		}

		static bool Slab(float o, float d, float h, ref float tMin, ref float tMax)
		{
			if (Math.Abs(d) < 1e-9f) return Math.Abs(o) <= h;
			float t1 = (-h - o) / d, t2 = (h - o) / d;
			if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
			tMin = Math.Max(tMin, t1);
			tMax = Math.Min(tMax, t2);
			return tMin <= tMax;
		}

		static bool Overlap(Shape2D a, Shape2D b)
		{
			if (!a.box && !b.box)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude < r * r;
			}
			if (a.box && b.box) return !(Separated(a, b, a.axisX) || Separated(a, b, a.axisY) || Separated(a, b, b.axisX) || Separated(a, b, b.axisY));
			Shape2D box = a.box ? a : b, circle = a.box ? b : a;
			Vector2 l = box.Local(circle.center);
			if (Math.Abs(l.x) <= box.halfX && Math.Abs(l.y) <= box.halfY) return true;
			float dx = l.x - Math.Clamp(l.x, -box.halfX, box.halfX);
			float dy = l.y - Math.Clamp(l.y, -box.halfY, box.halfY);
			return dx * dx + dy * dy < circle.radius * circle.radius;
		}

		static bool Separated(Shape2D a, Shape2D b, Vector2 n)
		{
			float ra = a.halfX * Math.Abs(Vector2.Dot(a.axisX, n)) + a.halfY * Math.Abs(Vector2.Dot(a.axisY, n));
			float rb = b.halfX * Math.Abs(Vector2.Dot(b.axisX, n)) + b.halfY * Math.Abs(Vector2.Dot(b.axisY, n));
			return Math.Abs(Vector2.Dot(b.center - a.center, n)) > ra + rb;
		}

		// One fixed step: velocities move bodies, then trigger enter/exit between overlapping colliders.
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody2D rb in Loop.bodies.ToArray())
			{
				if (rb.m_Destroyed || !rb.m_GameObject.activeInHierarchy) continue;
				Vector2 v = rb.velocity;
				// Velocity moves bodies just as set; this stub applies no gravity or drag, which
				// Unity's dynamic bodies have.
				if (v.x != 0f || v.y != 0f) rb.position = rb.position + v * dt;
			}

			var live = new List<Collider2D>();
			var shapes = new List<Shape2D>();
			var bodies = new List<Rigidbody2D>();
			foreach (Collider2D c in Loop.colliders)
			{
				if (!c.Live) continue;
				live.Add(c);
				shapes.Add(c.GetShape());
				bodies.Add(c.Body);
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
			{
				Shape2D a = shapes[i];
				Vector2 ea = a.Extent;
				for (int j = i + 1; j < live.Count; j++)
				{
					// Only pairs with a trigger are tested: this stub pushes no solid colliders
					// apart and sends no OnCollision messages, as Unity would.
					if (!live[i].isTrigger && !live[j].isTrigger) continue;
					// Pairs in which neither collider has a Rigidbody2D still count here; Unity
					// sends trigger messages only when at least one side has one.
					if (bodies[i] is not null && ReferenceEquals(bodies[i], bodies[j])) continue;
					if ((s_Ignored[live[i].m_GameObject.layer & 31] & (1 << live[j].m_GameObject.layer)) != 0) continue;
					Shape2D b = shapes[j];
					Vector2 eb = b.Extent;
					if (Math.Abs(a.center.x - b.center.x) > ea.x + eb.x || Math.Abs(a.center.y - b.center.y) > ea.y + eb.y) continue;
					if (Overlap(a, b)) now.Add(Key(live[i], live[j]));
				}
			}

			// Only enter and exit are sent; Unity also sends OnTriggerStay2D for pairs still
			// touching.
			HashSet<(Collider2D, Collider2D)> before = s_Contacts;
			s_Contacts = now;
			foreach ((Collider2D, Collider2D) p in before)
			{
				if (now.Contains(p)) continue;
				Send(p.Item1, p.Item2, false);
				Send(p.Item2, p.Item1, false);
			}
			foreach ((Collider2D, Collider2D) p in now)
			{
				if (before.Contains(p)) continue;
				Send(p.Item1, p.Item2, true);
				Send(p.Item2, p.Item1, true);
			}
		}

		static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b)
		{
			return a.m_InstanceID < b.m_InstanceID ? (a, b) : (b, a);
		}

		// To every behaviour on the collider's own object (disabled ones too, as Unity).
		static void Send(Collider2D self, Collider2D other, bool enter)
		{
			GameObject go = self.m_GameObject;
			if (go is null || go.m_Destroyed || !go.activeInHierarchy) return;
			// an enter whose either side was switched off by an earlier message of this step is dropped
			if (enter && (!self.enabled || !other.enabled || other.m_GameObject is null || !other.m_GameObject.activeInHierarchy)) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				Loop.Messages m = Loop.Of(mb);
				if (enter) Loop.SendTrigger(mb, m.OnTriggerEnter2D, other, "OnTriggerEnter2D");
				else Loop.SendTrigger(mb, m.OnTriggerExit2D, other, "OnTriggerExit2D");
			}
		}

		internal static void ResetContacts()
		{
			s_Contacts = new HashSet<(Collider2D, Collider2D)>();
			Array.Clear(s_Ignored);
		}
	}
}
