// Stand-in for the Unity engine's math types (Vector3, Quaternion, Color, Mathf, Random): only the
// members that the game's scripts and the host loop use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		/// <summary>Turns a toward b through the angle between them while the length goes linearly from a's to b's.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float lengthA = a.magnitude, lengthB = b.magnitude;
			if (lengthA == 0 || lengthB == 0)
				return a * (1 - t) + b * t;
			Vector3 from = a * (1 / lengthA), to = b * (1 / lengthB);
			float angle = MathF.Acos(Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f));
			Vector3 direction = angle < 1e-5f ? from : (from * MathF.Sin((1 - t) * angle) + to * MathF.Sin(t * angle)) * (1 / MathF.Sin(angle));
			return direction * (lengthA + (lengthB - lengthA) * t);
		}

		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		/// <summary>Rotates about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(Vector3 euler) => Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
			return new Quaternion { x = ax * sin, y = ay * sin, z = az * sin, w = MathF.Cos(half) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion
		{
			x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
		};
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(from.r * (1 - t) + to.r * t, from.g * (1 - t) + to.g * t, from.b * (1 - t) + to.b * t, from.a * (1 - t) + to.a * t);
		}
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// Each seed gives System.Random's sequence in this stub, not the numbers Unity draws for
		/// the same seed.
		/// </summary>
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
		/// <summary>
		/// The result here always stays below maxInclusive, because NextDouble is under 1, while
		/// Unity's float Range can return the maximum itself.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
	}
}
