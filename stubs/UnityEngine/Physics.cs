// Stand-in for Unity's physics (Unity engine), plain: colliders are axis-aligned boxes (a sphere or a
// character controller uses the box around it); triggers fire OnTriggerEnter/Stay/Exit on both objects
// when a trigger overlaps another collider; rays are tested against those boxes (not against a box
// that the ray starts in).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		protected virtual Vector3 Size { get { return Vector3.one; } }
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 size = Size;
				return new Bounds(transform.position + center, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
			}
		}
		internal bool Live { get { return enabled && gameObject != null && !destroyed && gameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float d;
			if (!Live || !Physics.Intersect(bounds, ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		protected override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		protected override Vector3 Size { get { return Vector3.one * radius * 2; } }
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2f;
		protected override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }
	}

	public class CharacterController : CapsuleCollider {
		/// <summary>The speed of the last move, per second.</summary>
		public Vector3 velocity { get; private set; }
		/// <summary>Moves by speed per second along the ground (gravity is not simulated).</summary>
		public bool SimpleMove(Vector3 speed) { speed.y = 0; Move(speed * Time.deltaTime); return true; }
		/// <summary>
		/// Unity's Move stops at colliders and returns CollisionFlags; here the position shifts by
		/// the whole motion, through any collider, and nothing is returned.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero; }
	}

	/// <summary>
	/// Nothing is simulated: unlike Unity, there is no gravity or velocity, so objects with this
	/// component never move on their own.
	/// </summary>
	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane {
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -(normal.x * inPoint.x + normal.y * inPoint.y + normal.z * inPoint.z); }
		public bool Raycast(Ray ray, out float enter) {
			float along = normal.x * ray.direction.x + normal.y * ray.direction.y + normal.z * ray.direction.z;
			float height = normal.x * ray.origin.x + normal.y * ray.origin.y + normal.z * ray.origin.z + distance;
			enter = System.Math.Abs(along) < 1e-6f ? 0 : -height / along;
			return System.Math.Abs(along) >= 1e-6f && enter > 0;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics {
		private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		private static List<Collider> Colliders() {
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, maxDistance);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			Ray ray = new Ray(origin, direction);
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders()) {
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
			}
			return hits.ToArray();
		}

		internal static bool Intersect(Bounds b, Ray ray, out float distance) {
			float tMin = 0, tMax = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			distance = 0;
			// As in the engine, a ray does not hit a collider that its origin lies inside.
			if (o[0] > lo[0] && o[0] < hi[0] && o[1] > lo[1] && o[1] < hi[1] && o[2] > lo[2] && o[2] < hi[2]) return false;
			for (int i = 0; i < 3; i++) {
				if (System.Math.Abs(d[i]) < 1e-6f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
				tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
				if (tMin > tMax) return false;
			}
			distance = tMin;
			return true;
		}

		/// <summary>Sends the trigger messages of this frame (called by the engine before Update).</summary>
		internal static void Simulate() {
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Unity sends trigger messages only when at least one of the pair has a
					// Rigidbody; this test makes no such check. Pairs with no trigger are skipped,
					// so OnCollisionEnter is never sent.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
					now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			foreach (KeyValuePair<Collider, Collider> p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in touching.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		private static void Send(KeyValuePair<Collider, Collider> pair, string message) {
			if (pair.Key.gameObject != null) pair.Key.gameObject.SendMessage(message, pair.Value);
			if (pair.Value.gameObject != null) pair.Value.gameObject.SendMessage(message, pair.Key);
		}

		internal static void Reset() { touching.Clear(); }
	}
}
