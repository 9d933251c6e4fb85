// Stand-in for UnityEngine's physics, plainly: each fixed step a Rigidbody moves by its velocity with
// gravity, comes to rest on the top of a solid collider below it, and a sideways move into a solid
// collider is undone. Colliders are boxes in world axes. Raycast and trigger enter messages. No rotation
// physics, no friction, no rigidbody pushing another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
	}

	/// <summary>A box (centre offset from the object, and size) in world axes.</summary>
	public class Collider : Component
	{
		public Vector3 center, size = Vector3.one;
		public bool isTrigger;
		public Bounds bounds => new Bounds(transform.position + center, size);
	}

	public static class Physics
	{
		const float Margin = 0.001f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Whether the ray hits the box of a solid collider within distance; a box that holds the ray's start is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			Vector3 d = direction / direction.magnitude;
			foreach (Collider c in Host.All<Collider>().Where(c => !c.isTrigger))
			{
				Bounds b = c.bounds;
				float near = 0, far = distance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] > b.min[i] && origin[i] < b.max[i];
					if (d[i] == 0)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far) return true;
			}
			return false;
		}

		static bool Apart(Bounds a, Bounds b, int axis) => !(a.min[axis] < b.max[axis] - Margin && a.max[axis] > b.min[axis] + Margin);
		static bool Flat(Bounds a, Bounds b) => !Apart(a, b, 0) && !Apart(a, b, 2);
		static bool Overlap(Bounds a, Bounds b) => Flat(a, b) && !Apart(a, b, 1);

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider> colliders = Host.All<Collider>();
			foreach (Rigidbody body in Host.All<Rigidbody>())
			{
				Collider own = body.collider;
				body.velocity += gravity * dt;
				Vector3 from = body.transform.position, to = from + body.velocity * dt;
				if (own != null && !own.isTrigger)
				{
					Bounds box = own.bounds;
					List<Collider> solids = colliders.Where(c => !c.isTrigger && c.gameObject != own.gameObject).ToList();
					// Landing: the highest top that the box comes down onto.
					float floor = solids.Select(c => c.bounds)
						.Where(o => body.velocity.y <= 0 && box.min.y >= o.max.y - Margin && box.min.y + to.y - from.y < o.max.y && Flat(box, o))
						.Select(o => o.max.y).DefaultIfEmpty(float.NegativeInfinity).Max();
					if (floor > float.NegativeInfinity)
					{
						to.y = floor + from.y - box.min.y;
						body.velocity.y = 0;
					}
					Bounds moved = new Bounds(box.center + to - from, box.size);
					if (solids.Any(c => Overlap(moved, c.bounds)))
					{
						to.x = from.x;
						to.z = from.z;
					}
				}
				body.transform.position = to;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders)
					if (other.gameObject != trigger.gameObject && Overlap(trigger.bounds, other.bounds) && now.Add((trigger, other)) && !touching.Contains((trigger, other)))
						Host.Send(trigger.gameObject, "OnTriggerEnter", other);
			touching = now;
		}
	}
}
