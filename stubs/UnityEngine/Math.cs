// Stand-in for the Unity engine: vectors, rotations, colours and the Mathf calls the scripts make.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {

			this.x = x;
			this.y = y;
		}

		public static float Distance (Vector2 a, Vector2 b) {

			return (float) Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {

			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {

			get { return (float) Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {

			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {

			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {

			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Degrees between two directions.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to) {

			// A zero vector divides by zero here and gives NaN, where Unity returns a number; a
			// car at rest therefore never counts as sliding.
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);

			return (float) (Math.Acos(Mathf.Clamp(cos, -1f, 1f)) * 180.0 / Math.PI);
		}

		public override string ToString () {

			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	/// <summary>
	/// Keeps its Euler angles in degrees; nothing multiplies two rotations.
	/// </summary>
	public struct Quaternion {

		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {

			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}

		/// <summary>
		/// Turns v about z, then x, then y, as Unity applies Euler angles.
		/// </summary>
		public static Vector3 operator * (Quaternion rotation, Vector3 v) {

			double x = rotation.eulerAngles.x * Math.PI / 180.0;
			double y = rotation.eulerAngles.y * Math.PI / 180.0;
			double z = rotation.eulerAngles.z * Math.PI / 180.0;

			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z);
			double y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);

			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x);
			double z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);

			return new Vector3((float) (x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float) y2, (float) (z2 * Math.Cos(y) - x1 * Math.Sin(y)));
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public static Color yellow {

			get { return new Color { r = 1f, g = 0.92f, b = 0.016f, a = 1f }; }
		}
	}

	public static class Mathf {

		public static int FloorToInt (float f) {

			return (int) Math.Floor(f);
		}

		public static int RoundToInt (float f) {

			return (int) Math.Round(f);
		}

		public static float Clamp (float value, float min, float max) {

			return Math.Max(min, Math.Min(max, value));
		}
	}
}
