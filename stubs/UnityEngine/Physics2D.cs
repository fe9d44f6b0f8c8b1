// Stand-in for Unity's 2D physics, axis-aligned boxes only: gravity and impulses move bodies; colliders
// meet when their boxes start to overlap (a trigger sends OnTriggerEnter2D, two solids OnCollisionEnter2D
// and the upper body comes to rest on the lower one); Raycast finds the box that holds a point.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public float mass = 1f;
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// The nearest Rigidbody2D on this object or above it.
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null)
						return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal Rect box
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.position + Vector3.Scale(offset, s);
				float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
				return new Rect(c.x - w / 2, c.y - h / 2, w, h);
			}
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		const float Eps = 1e-4f;
		static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> contacts = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

		// Only a zero direction is cast: the hit is a collider whose box holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (BoxCollider2D c in Engine.Find<BoxCollider2D>())
				if (c.enabled && c.box.Contains(origin))
					return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}

		// How far two boxes overlap: above zero they overlap, at zero they touch.
		static float Overlap(Rect a, Rect b)
		{
			return Math.Min(Math.Min(a.xMax, b.xMax) - Math.Max(a.xMin, b.xMin), Math.Min(a.yMax, b.yMax) - Math.Max(a.yMin, b.yMin));
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>())
			{
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			BoxCollider2D[] colliders = Array.FindAll(Engine.Find<BoxCollider2D>(), c => c.enabled);
			Rigidbody2D[] bodies = Array.ConvertAll(colliders, c => c.attachedRigidbody);
			List<Tuple<BoxCollider2D, BoxCollider2D>> pairs = new List<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
					if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j])
						pairs.Add(Tuple.Create(colliders[i], colliders[j]));
			// Solid pairs first, lowest first, so that a stack settles from the bottom up.
			pairs.Sort((p, q) => Bottom(p).CompareTo(Bottom(q)));
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			List<Tuple<BoxCollider2D, BoxCollider2D>> met = new List<Tuple<BoxCollider2D, BoxCollider2D>>();
			foreach (Tuple<BoxCollider2D, BoxCollider2D> p in pairs)
				if (!p.Item1.isTrigger && !p.Item2.isTrigger)
				{
					float overlap = Overlap(p.Item1.box, p.Item2.box);
					if (overlap > 0)
						Rest(p.Item1, p.Item2);
					Touch(p, overlap, touching, met);
				}
			foreach (Tuple<BoxCollider2D, BoxCollider2D> p in pairs)
				if (p.Item1.isTrigger || p.Item2.isTrigger)
					Touch(p, Overlap(p.Item1.box, p.Item2.box), touching, met);
			contacts = touching;
			foreach (Tuple<BoxCollider2D, BoxCollider2D> p in met)
			{
				if (p.Item1.isTrigger || p.Item2.isTrigger)
				{
					Engine.SendToObject(p.Item1.gameObject, "OnTriggerEnter2D", p.Item2);
					Engine.SendToObject(p.Item2.gameObject, "OnTriggerEnter2D", p.Item1);
				}
				else
				{
					Engine.SendToObject(p.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { collider = p.Item2 });
					Engine.SendToObject(p.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { collider = p.Item1 });
				}
			}
		}

		static float Bottom(Tuple<BoxCollider2D, BoxCollider2D> p)
		{
			return Math.Min(p.Item1.box.yMin, p.Item2.box.yMin);
		}

		// A pair meets when it starts to overlap; it stays in contact while it touches.
		static void Touch(Tuple<BoxCollider2D, BoxCollider2D> p, float overlap, HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching, List<Tuple<BoxCollider2D, BoxCollider2D>> met)
		{
			bool before = contacts.Contains(p);
			if (overlap > 0 || (before && overlap > -Eps))
			{
				touching.Add(p);
				if (!before)
					met.Add(p);
			}
		}

		static void Rest(BoxCollider2D a, BoxCollider2D b)
		{
			Rect ra = a.box, rb = b.box;
			BoxCollider2D upper = ra.yMin + ra.yMax >= rb.yMin + rb.yMax ? a : b;
			BoxCollider2D lower = upper == a ? b : a;
			Rigidbody2D body = upper.attachedRigidbody;
			if (body == null)
				return;
			body.transform.position += new Vector3(0, lower.box.yMax - upper.box.yMin, 0);
			if (body.velocity.y < 0)
				body.velocity = Vector2.zero;
		}
	}
}
