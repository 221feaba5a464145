// Stand-in for the Unity engine's Physics, Ray, RaycastHit, Rigidbody and Collision: raycasts
// against the enabled colliders of active objects, and in each fixed step rigidbody gravity and velocity and the
// trigger messages (OnTriggerEnter/Stay/Exit) of colliders touching a trigger. No solid collision response.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static long Key(Collider a, Collider b)
		{
			int x = a.id < b.id ? a.id : b.id, y = a.id < b.id ? b.id : a.id;
			return ((long)x << 32) | (uint)y;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			if (collider1 != null && collider2 != null)
			{
				ignored.Add(Key(collider1, collider2));
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(ray, distance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(new Ray(origin, direction), distance, layerMask);
		}

		/// Every collider the ray enters within the distance, in scene order (not sorted).
		static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude < 1e-12f)
			{
				return hits.ToArray();
			}
			foreach (Collider c in Colliders())
			{
				float t;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, out t) && t <= distance)
				{
					hits.Add(new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c });
				}
			}
			return hits.ToArray();
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.active && !go.destroyed)
				{
					foreach (Component c in go.components)
					{
						Collider col = c as Collider;
						if (col != null && col.enabled && !col.destroyed)
						{
							list.Add(col);
						}
					}
				}
			}
			return list;
		}

		/// One fixed step: awake rigidbodies fall and move by their velocity, then trigger contacts begin, stay or end.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody rb = go.active && !go.destroyed ? go.rigidbody : null;
				if (rb != null && !rb.IsSleeping())
				{
					if (rb.useGravity)
					{
						rb.velocity += gravity * dt;
					}
					// Bodies pass through every collider here, unlike Unity, which stops a
					// rigidbody at solid colliders.
					go.transform.position += rb.velocity * dt;
				}
			}
			List<Collider> cols = Colliders();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !ignored.Contains(Key(a, b)))
					{
						Rigidbody ra = a.attachedRigidbody;
						// A pair where neither collider has a rigidbody still gets trigger
						// messages here, while Unity sends trigger events only when at least one
						// of the two has one.
						if ((ra == null || ra != b.attachedRigidbody) && Shapes.Overlap(a, b))
						{
							now[Key(a, b)] = new Collider[] { a, b };
						}
					}
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in now)
			{
				Tell(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (KeyValuePair<long, Collider[]> pair in before)
			{
				if (!now.ContainsKey(pair.Key) && Object.Alive(pair.Value[0]) && Object.Alive(pair.Value[1]))
				{
					Tell(pair.Value, "OnTriggerExit");
				}
			}
		}

		static void Tell(Collider[] pair, string message)
		{
			for (int i = 0; i < 2; i++)
			{
				Collider self = pair[i], other = pair[1 - i];
				if (!Object.Alive(self) || !Object.Alive(other))
				{
					return;
				}
				self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				Rigidbody rb = self.attachedRigidbody;
				if (rb != null && rb.gameObject != self.gameObject)
				{
					rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			dir = direction.normalized;
		}

		public Vector3 direction
		{
			get { return dir; }
			set { dir = value.normalized; }
		}

		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		Vector3 currentVelocity;
		/// <summary>
		/// A body sleeps here only after Sleep() and wakes only when its velocity is set. Unity
		/// also puts resting bodies to sleep by itself and wakes them on contact or force.
		/// </summary>
		[System.NonSerialized] bool sleeping;

		public Vector3 velocity
		{
			get { return currentVelocity; }
			set
			{
				currentVelocity = value;
				sleeping = false;
			}
		}

		public void Sleep()
		{
			sleeping = true;
			currentVelocity = Vector3.zero;
		}

		public bool IsSleeping() { return sleeping; }
	}

	/// Handed to OnCollisionEnter handlers; the stand-in simulates no solid contacts, so none are sent.
	public class Collision
	{
	}
}
