// Stand-in of the engine's physics, boxes only: a BoxCollider is an axis-aligned box at its
// object's position sized by its scale, a CharacterController a box of its height and radius.
// Move lands on solid boxes below, triggers report enter and exit, and Raycast finds box faces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		CollidedBelow = 4,
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 HalfSize
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, a = HalfSize, b = other.HalfSize;
			return Math.Abs(d.x) < a.x + b.x && Math.Abs(d.y) < a.y + b.y && Math.Abs(d.z) < a.z + b.z;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;

		internal override Vector3 HalfSize
		{
			get { return new Vector3(radius, height / 2, radius); }
		}

		/// <summary>
		/// Moves by motion, stopping on the top of a solid box that it comes down onto, or whose top
		/// it stands less than half a unit into.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (motion.y <= 0)
			{
				float bottom = from.y - height / 2, landing = float.NegativeInfinity;
				foreach (Collider box in Physics.Colliders())
				{
					if (box.isTrigger || box is CharacterController || box.gameObject == gameObject)
						continue;
					Vector3 c = box.transform.position, h = box.HalfSize;
					float top = c.y + h.y;
					if (Math.Abs(to.x - c.x) < h.x + radius && Math.Abs(to.z - c.z) < h.z + radius && bottom >= top - 0.5f && to.y - height / 2 <= top)
						landing = Math.Max(landing, top);
				}
				if (landing > float.NegativeInfinity)
				{
					to.y = landing + height / 2;
					flags = CollisionFlags.CollidedBelow;
				}
			}
			transform.position = to;
			return flags;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in World.objects)
				if (go.active)
					foreach (Component c in go.components)
						if (c is Collider collider)
							found.Add(collider);
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest box face that the ray enters; a box it starts inside is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction / direction.magnitude;
			float nearest = distance;
			bool found = false;
			foreach (Collider box in Colliders())
			{
				if (!(box is BoxCollider))
					continue;
				Vector3 c = box.transform.position, h = box.HalfSize;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = Get(origin, axis), d = Get(dir, axis), min = Get(c, axis) - Get(h, axis), max = Get(c, axis) + Get(h, axis);
					if (d == 0)
					{
						missed = o <= min || o >= max;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > enter)
					{
						enter = t1;
						normal = Vector3.zero;
						Set(ref normal, axis, d > 0 ? -1 : 1);
					}
					exit = Math.Min(exit, t2);
				}
				if (missed || enter > exit || enter <= 0 || enter >= nearest)
					continue;
				nearest = enter;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = box };
			}
			return found;
		}

		static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static void Set(ref Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
		}

		/// <summary>
		/// Runs after each FixedUpdate: every trigger that begins or ends overlapping another
		/// collider sends OnTriggerEnter or OnTriggerExit to the scripts of both objects.
		/// </summary>
		internal static void Simulate()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all)
				if (trigger.isTrigger)
					foreach (Collider other in all)
						if (other.gameObject != trigger.gameObject && (Moves(trigger) || Moves(other)) && !now.Contains((other, trigger)) && trigger.Overlaps(other))
							now.Add((trigger, other));
			foreach ((Collider, Collider) pair in now)
				if (!touching.Contains(pair) && !touching.Contains((pair.Item2, pair.Item1)))
					Send("OnTriggerEnter", pair);
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.active && pair.Item2.gameObject.active)
					Send("OnTriggerExit", pair);
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>As in the engine, a pair reports only when one side is a character or has a Rigidbody.</summary>
		static bool Moves(Collider c)
		{
			return c is CharacterController || c.GetComponent<Rigidbody>();
		}

		static void Send(string message, (Collider, Collider) pair)
		{
			World.SendTrigger(pair.Item1.gameObject, message, pair.Item2);
			World.SendTrigger(pair.Item2.gameObject, message, pair.Item1);
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
