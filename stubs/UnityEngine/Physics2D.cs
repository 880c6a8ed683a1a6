// Stand-in for the Unity engine's 2D physics: bodies, axis-aligned box colliders, the queries
// (Raycast, RaycastAll, OverlapCircle, OverlapCircleAll) and a plain step with contact messages.
// Only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float angularVelocity;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class Collider2D : Behaviour
	{
		internal bool isTriggerCollider;
		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r;
				return null;
			}
		}
		internal virtual Rect Bounds { get { return new Rect(transform.position, Vector2.zero); } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger { get { return isTriggerCollider; } set { isTriggerCollider = value; } }
		internal override Rect Bounds { get { return new Rect((Vector2)transform.position + offset, size / 2); } }
	}

	public class BoxCollider : Behaviour { }

	internal struct Rect
	{
		public Vector2 c, h;
		public Rect(Vector2 centre, Vector2 half) { c = centre; h = half; }
		public float OverlapX(Rect o) { return h.x + o.h.x - Math.Abs(c.x - o.c.x); }
		public float OverlapY(Rect o) { return h.y + o.h.y - Math.Abs(c.y - o.c.y); }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray2D
	{
		public Vector2 origin, direction;
		public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Colliders(int mask)
		{
			return Engine.objects.ToArray().Where(o => (mask & (1 << o.layer)) != 0)
				.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live).ToList();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}

		// Hits along the ray by distance; a collider that holds the origin is hit at 0.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders(layerMask))
			{
				Rect r = c.Bounds;
				float near = 0, far = distance;
				if (Slab(origin.x, d.x, r.c.x, r.h.x, ref near, ref far) && Slab(origin.y, d.y, r.c.y, r.h.y, ref near, ref far))
					hits.Add(new RaycastHit2D { collider = c, distance = near });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float o, float d, float c, float h, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return Math.Abs(o - c) <= h;
			float a = (c - h - o) / d, b = (c + h - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c =>
			{
				Rect r = c.Bounds;
				float dx = Math.Max(Math.Abs(point.x - r.c.x) - r.h.x, 0), dy = Math.Max(Math.Abs(point.y - r.c.y) - r.h.y, 0);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}

		// Moves the bodies that are not kinematic, pushes solid bodies out of solid colliders that have no
		// body (friction slowing what rests on them), then sends the contact messages that start, stay and end;
		// a kinematic body has none but triggers with a collider that has no body.
		internal static void Step(float dt)
		{
			List<Collider2D> all = Colliders(-1).ToList();
			Dictionary<Collider2D, Rigidbody2D> body = all.ToDictionary(c => c, c => c.body);
			foreach (Rigidbody2D b in Engine.objects.ToArray().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
			{
				if (b.isKinematic) continue;
				// Gravity here is always (0, -9.81) times gravityScale. Unity reads it from the
				// Physics2D.gravity setting, whose default is the same.
				b.velocity += new Vector2(0, -9.81f) * b.gravityScale * dt;
				b.position += b.velocity * dt;
				if (b.angularVelocity != 0) b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity * dt, Vector3.forward) * b.transform.rotation;
				// Only colliders without a body push a body out, so in this stub two bodies pass
				// through each other and only get contact messages. Unity's solver separates them.
				foreach (Collider2D c in all.Where(c => body[c] == b && !c.isTriggerCollider)) PushOut(b, c, all, body, dt);
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], c = all[j];
					Rigidbody2D ba = body[a], bc = body[c];
					if ((ba == null && bc == null) || ba == bc || !LayerMask.Touch(a.gameObject.layer, c.gameObject.layer)) continue;
					if (!a.isTriggerCollider && !c.isTriggerCollider && (ba == null || bc == null) && (ba ?? bc).isKinematic) continue;
					Rect ra = a.Bounds, rc = c.Bounds;
					if (ra.OverlapX(rc) >= -1e-4f && ra.OverlapY(rc) >= -1e-4f) now.Add((a, c));
				}
			foreach (var p in now) Send(p, contacts.Contains(p) ? "Stay2D" : "Enter2D");
			foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Send(p, "Exit2D");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void PushOut(Rigidbody2D b, Collider2D c, List<Collider2D> all, Dictionary<Collider2D, Rigidbody2D> body, float dt)
		{
			foreach (Collider2D g in all.Where(g => body[g] == null && !g.isTriggerCollider && LayerMask.Touch(c.gameObject.layer, g.gameObject.layer)))
			{
				Rect rc = c.Bounds, rg = g.Bounds;
				float ox = rc.OverlapX(rg), oy = rc.OverlapY(rg);
				if (ox <= 0 || oy <= 0) continue;
				if (oy <= ox)
				{
					b.position += new Vector2(0, rc.c.y >= rg.c.y ? oy : -oy);
					float slow = rc.c.y >= rg.c.y ? 0.4f * 9.81f * b.gravityScale * dt : 0;
					b.velocity = new Vector2(Math.Sign(b.velocity.x) * Math.Max(Math.Abs(b.velocity.x) - slow, 0), 0);
				}
				else
				{
					b.position += new Vector2(rc.c.x >= rg.c.x ? ox : -ox, 0);
					b.velocity = new Vector2(0, b.velocity.y);
				}
			}
		}

		static void Send((Collider2D a, Collider2D b) p, string phase)
		{
			bool trigger = p.a.isTriggerCollider || p.b.isTriggerCollider;
			// Unity sends OnTriggerStay2D every step while a trigger overlaps. This stub never
			// sends it, only OnTriggerEnter2D and OnTriggerExit2D.
			if (trigger && phase == "Stay2D") return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Deliver(p.a, p.b, message, trigger);
			Deliver(p.b, p.a, message, trigger);
		}

		static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (self.gameObject.activeInHierarchy && !self.destroyed)
				self.gameObject.SendMessage(message, trigger ? (object)other : new Collision2D { collider = other });
		}
	}
}
