// Stand-in of the Unity 4 engine, not the engine: plain physics. Each collider is a sphere of radius
// round its transform's position; rigidbodies move by their velocity, with no gravity and no collision
// response; a new overlap with a trigger sends OnTriggerEnter to both sides, once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.GetComponent<Rigidbody>())
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;

		/// <summary>
		/// An impulse, the only mode that src/ uses.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force / mass; }

		/// <summary>
		/// Pushes away from the centre, lowered by upwardsModifier, falling to 0 at the radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			float distance = (transform.position - explosionPosition).magnitude;
			if (distance <= explosionRadius)
				AddForce((transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized * explosionForce * (1f - distance / explosionRadius), mode);
		}
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	public static class Physics
	{
		internal static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> All() { return Player.Scene<Collider>().Where(c => c.enabled).ToList(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return All().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
		}

		/// <summary>
		/// A ray that starts inside a collider does not hit it.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in All())
			{
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float inside = c.radius * c.radius - (Vector3.Dot(to, to) - along * along);
				float t = along - (float)Math.Sqrt(Math.Max(0f, inside));
				if (to.magnitude > c.radius && inside >= 0f && t >= 0f && t <= distance)
					hits.Add(new RaycastHit { collider = c, distance = t });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = RaycastAll(ray, distance).OrderBy(h => h.distance).FirstOrDefault();
			return hitInfo.collider;
		}

		internal static void Triggers()
		{
			List<Collider> all = All();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
						&& (all[i].transform.position - all[j].transform.position).magnitude <= all[i].radius + all[j].radius)
						now.Add(Tuple.Create(all[i], all[j]));
			foreach (var pair in now.Where(p => !overlaps.Contains(p)).ToList())
			{
				if (!Live(pair.Item1) || !Live(pair.Item2))
					continue;
				Player.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
				Player.Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
			}
			overlaps = now;
		}

		static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }
	}
}
