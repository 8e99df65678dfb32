// Stand-in for the game engine (not the engine itself): 2D vectors, angles and random numbers.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float)System.Math.Sqrt (x * x + y * y); }
		}

		public Vector2 normalized {
			get {
				float length = magnitude;
				return length > 0 ? new Vector2 (x / length, y / length) : new Vector2 (0, 0);
			}
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		// t is clamped to 0..1.
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return a + (b - a) * t;
		}
	}

	// In 2D a rotation is only an angle about z, in degrees.
	public struct Quaternion
	{
		internal float angle;

		public static Quaternion identity => new Quaternion ();
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / System.Math.PI);

		// Halves round to the even number.
		public static int RoundToInt (float f) => (int)System.Math.Round (f);
		public static float Pow (float f, float p) => (float)System.Math.Pow (f, p);
		public static float Atan2 (float y, float x) => (float)System.Math.Atan2 (y, x);
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		// max is excluded; min == max gives min; min > max gives a value in (max, min].
		public static int Range (int min, int max)
		{
			if (min == max) {
				return min;
			}
			if (min < max) {
				return generator.Next (min, max);
			}
			return max + 1 + generator.Next (min - max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}
}
