// Stand-in for the Unity engine: vectors, colours, random numbers and an orthographic raycast.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		// Turns the direction from a's to b's and moves the length linearly.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float la = a.magnitude, lb = b.magnitude;
			if (la == 0 || lb == 0) {
				return Lerp(a, b, t);
			}
			Vector3 na = a / la, nb = b / lb;
			double angle = Math.Acos(Math.Max(-1, Math.Min(1, na.x * nb.x + na.y * nb.y + na.z * nb.z)));
			Vector3 dir = na + (nb - na) * t;
			if (angle > 1e-6) {
				double s = Math.Sin(angle);
				dir = na * (float)(Math.Sin((1 - t) * angle) / s) + nb * (float)(Math.Sin(t * angle) / s);
			}
			return dir / dir.magnitude * (la + (lb - la) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Only the three Euler angles are stored and given back as passed in; Unity's Quaternion
		/// holds x, y, z and w and derives eulerAngles from them.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		internal static float Clamp01(float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public static class Random
	{
		private static System.Random s_Random = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}

		// Both ends are included.
		public static float Range(float min, float max)
		{
			return min + (float)(s_Random.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.magnitude > 1);
				return v;
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Orthographic: the ray runs along z and hits the nearest enabled BoxCollider whose box holds its x,y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (BoxCollider box in go.GetComponents<BoxCollider>()) {
					Vector3 c = go.transform.position + box.center;
					// Unity casts along ray.direction, tests the whole collider scaled and rotated
					// with its transform, and measures the distance to the hit surface; this stub
					// ignores the direction, the box's z size, scale and rotation, and measures d
					// along z to the box centre.
					float d = c.z - ray.origin.z;
					if (box.enabled && Math.Abs(ray.origin.x - c.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2
						&& d >= 0 && d <= distance && d < nearest) {
						nearest = d;
						hitInfo.collider = box;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}
}
