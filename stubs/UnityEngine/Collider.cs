// Stand-in for the Unity engine's Collider, SphereCollider, CapsuleCollider and BoxCollider: plain
// shapes in world space (a capsule is a segment with a radius, a sphere one of no length; a box has its
// transform's rotation) for raycasts and trigger overlaps.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// The Rigidbody on this object or the nearest parent, or null.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.rigidbody;
					if (rb != null)
					{
						return rb;
					}
				}
				return null;
			}
		}

		public abstract Bounds bounds { get; }

		/// The first point where the ray enters the shape (none when it starts inside, as in the engine).
		internal abstract bool Hit(Ray ray, out float distance);

		internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }
	}

	/// A sphere or capsule: every point within radius of the segment a..b.
	public abstract class RoundCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal abstract void Segment(out Vector3 a, out Vector3 b, out float r);

		public override Bounds bounds
		{
			get
			{
				Vector3 a, b;
				float r;
				Segment(out a, out b, out r);
				Vector3 ext = new Vector3(r, r, r);
				Vector3 min = Vector3.Min(a, b) - ext, max = Vector3.Max(a, b) + ext;
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 a, b;
			float r;
			Segment(out a, out b, out r);
			distance = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction;
			if (Shapes.SegmentDistance(o, o, a, b) < r)
			{
				return false;
			}
			Shapes.RaySphere(o, d, a, r, ref distance);
			Shapes.RaySphere(o, d, b, r, ref distance);
			Vector3 axis = b - a;
			float len = axis.magnitude;
			if (len > 1e-6f)
			{
				Vector3 u = axis / len;
				Vector3 dp = d - u * Vector3.Dot(d, u);
				Vector3 op = (o - a) - u * Vector3.Dot(o - a, u);
				float qa = Vector3.Dot(dp, dp), qb = 2f * Vector3.Dot(op, dp), qc = Vector3.Dot(op, op) - r * r;
				float disc = qb * qb - 4f * qa * qc;
				if (qa > 1e-12f && disc >= 0f)
				{
					float t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
					float along = Vector3.Dot(o + d * t - a, u);
					if (t >= 0f && t < distance && along >= 0f && along <= len)
					{
						distance = t;
					}
				}
			}
			return !float.IsPositiveInfinity(distance);
		}
	}

	public class SphereCollider : RoundCollider
	{
		internal override void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			a = b = transform.TransformPoint(center);
			r = radius * MaxAbs(MaxAbs(s.x, s.y), s.z);
		}
	}

	/// Upright: along its transform's y axis.
	public class CapsuleCollider : RoundCollider
	{
		public float height = 2f;

		internal override void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			// The capsule always lies along the transform's y axis here, while Unity's
			// CapsuleCollider can also point along x or z through its direction setting.
			Vector3 s = transform.lossyScale;
			float along = Math.Abs(s.y);
			r = radius * MaxAbs(s.z, s.x);
			float half = Math.Max(0f, height * along * 0.5f - r);
			Vector3 c = transform.TransformPoint(center);
			Vector3 w = transform.rotation * Vector3.up;
			a = c - w * half;
			b = c + w * half;
		}
	}

	/// Centred on its transform.
	public class BoxCollider : Collider
	{
		/// <summary>
		/// Unity's BoxCollider also has a center offset from its transform, but this stub has none,
		/// so the box always sits at the transform's position.
		/// </summary>
		public Vector3 size = Vector3.one;

		internal void Box(out Vector3 c, out Quaternion rot, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			c = transform.position;
			rot = transform.rotation;
			half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 c, half;
				Quaternion rot;
				Box(out c, out rot, out half);
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = rot * new Vector3(i == 0 ? half.x : 0f, i == 1 ? half.y : 0f, i == 2 ? half.z : 0f);
					ext += new Vector3(Math.Abs(axis.x), Math.Abs(axis.y), Math.Abs(axis.z));
				}
				return new Bounds(c, ext * 2f);
			}
		}

		/// Distance from a world point to the box (0 inside).
		internal float Distance(Vector3 p)
		{
			Vector3 c, half;
			Quaternion rot;
			Box(out c, out rot, out half);
			Vector3 local = Quaternion.Inverse(rot) * (p - c);
			Vector3 clamped = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
			return (local - clamped).magnitude;
		}

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 c, half;
			Quaternion rot;
			Box(out c, out rot, out half);
			Quaternion inv = Quaternion.Inverse(rot);
			Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > half[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > tmin)
				{
					tmin = t1;
				}
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0f)
			{
				return false;
			}
			distance = tmin;
			return true;
		}
	}

	/// Geometry shared by the colliders.
	static class Shapes
	{
		internal static void RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, ref float best)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), disc = b * b - (Vector3.Dot(m, m) - r * r);
			if (disc < 0f)
			{
				return;
			}
			float t = -b - (float)Math.Sqrt(disc);
			if (t >= 0f && t < best)
			{
				best = t;
			}
		}

		/// The shortest distance between segments p1..q1 and p2..q2.
		internal static float SegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s = 0f, t = 0f;
			if (a <= 1e-9f && e > 1e-9f)
			{
				t = Mathf.Clamp01(f / e);
			}
			else if (a > 1e-9f)
			{
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-9f)
				{
					s = Mathf.Clamp01(-c / a);
				}
				else
				{
					float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
					s = denom != 0f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f)
					{
						t = 0f;
						s = Mathf.Clamp01(-c / a);
					}
					else if (t > 1f)
					{
						t = 1f;
						s = Mathf.Clamp01((b - c) / a);
					}
				}
			}
			return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
		}

		/// Whether two colliders touch: round shapes exactly, a round one and a box by points along the
		/// segment, two boxes by their bounds.
		internal static bool Overlap(Collider x, Collider y)
		{
			RoundCollider rx = x as RoundCollider, ry = y as RoundCollider;
			Vector3 a, b, c, d;
			float r1, r2;
			if (rx != null && ry != null)
			{
				rx.Segment(out a, out b, out r1);
				ry.Segment(out c, out d, out r2);
				return SegmentDistance(a, b, c, d) <= r1 + r2;
			}
			if (rx == null && ry == null)
			{
				// Two boxes are compared by their axis-aligned world bounds, so rotated boxes can
				// count as touching where Unity's exact test finds a gap.
				return x.bounds.Intersects(y.bounds);
			}
			RoundCollider round = rx ?? ry;
			BoxCollider box = (BoxCollider)(rx == null ? x : y);
			round.Segment(out a, out b, out r1);
			// A sphere or capsule is checked against a box only at sample points: one for a sphere
			// and nine along a capsule's segment. A capsule can therefore pass a box corner
			// between samples where Unity reports contact.
			int steps = (a - b).sqrMagnitude < 1e-10f ? 0 : 8;
			for (int i = 0; i <= steps; i++)
			{
				if (box.Distance(steps == 0 ? a : Vector3.Lerp(a, b, (float)i / steps)) <= r1)
				{
					return true;
				}
			}
			return false;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}
	}
}
