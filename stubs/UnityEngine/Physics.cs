// Stand-in for the Unity engine: plain physics. Colliders are spheres, bodies move by their velocity
// with no gravity and no turning, rays hit the nearest sphere, and triggers report new overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
		internal Vector3 center { get { return transform.position; } }
		internal float size { get { return radius * transform.localScale.x; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		[NonSerialized] Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
		public void AddRelativeForce(Vector3 f) { force += transform.TransformDirection(f); }
		/// <summary>Taken and dropped: bodies here don't turn.</summary>
		public void AddRelativeTorque(Vector3 torque) { }
		public void AddRelativeTorque(float x, float y, float z) { }
		internal void Step(float dt) {
			velocity += force * (dt / mass);
			force = Vector3.zero;
			if (velocity.sqrMagnitude > 0) transform.position += velocity * dt;
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Active() {
			var found = new List<Collider>();
			foreach (GameObject g in Host.scene)
				if (g.activeInHierarchy && g.collider != null) found.Add(g.collider);
			return found;
		}

		/// <summary>The nearest active collider on the ray within maxDistance, skipping those that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			hit.distance = float.MaxValue;
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0) return false;
			foreach (Collider c in Active()) {
				Vector3 off = origin - c.center;
				float r = c.size, b = Vector3.Dot(off, d), gap = off.sqrMagnitude - r * r;
				if (gap <= 0 || b * b - gap < 0) continue;
				float t = -b - (float)Math.Sqrt(b * b - gap);
				if (t < 0 || t > maxDistance || t >= hit.distance) continue;
				hit.distance = t;
				hit.point = origin + d * t;
				hit.normal = (hit.point - c.center).normalized;
			}
			return hit.distance <= maxDistance;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter to both sides of each new overlap that holds a trigger.</summary>
		internal static void Step(float dt) {
			foreach (GameObject g in Host.scene.ToArray())
				if (g.activeInHierarchy && g.rigidbody != null) g.rigidbody.Step(dt);
			List<Collider> all = Active();
			var now = new HashSet<(Collider, Collider)>();
			var begun = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					var pair = (all[i], all[j]);
					if (Vector3.Distance(all[i].center, all[j].center) >= all[i].size + all[j].size) continue;
					now.Add(pair);
					if (!touching.Contains(pair) && (all[i].isTrigger || all[j].isTrigger)) begun.Add(pair);
				}
			touching = now;
			foreach ((Collider, Collider) pair in begun) {
				Host.Broadcast(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
				Host.Broadcast(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
			}
		}
	}
}
