// A stand-in for the Unity engine, not the engine itself: vectors, rotations, colours, random
// numbers and frame time, with Unity's conventions (left-handed axes, Euler angles applied Z, X,
// then Y, in degrees from 0 to 360).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 value) => new Vector3(value.x, value.y, 0f);

		public static implicit operator Vector2(Vector3 value) => new Vector2(value.x, value.y);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>Rotation by z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(Vector3 angles)
		{
			return Axis(Vector3.up, angles.y) * Axis(Vector3.right, angles.x) * Axis(Vector3.forward, angles.z);
		}

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// <summary>Angles in degrees, each from 0 to 360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x);
				double ax, ay, az;
				if (Math.Abs(m12) < 0.99999f)
				{
					ax = Math.Asin(-m12);
					ay = Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					az = Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				else
				{
					// Looking straight up or down: the turn about z is folded into y.
					ax = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ay = Math.Atan2((m12 < 0 ? 1f : -1f) * 2f * (x * y - w * z), 1f - 2f * (y * y + z * z));
					az = 0;
				}
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
			set => this = Euler(value);
		}

		static float Degrees(double radians)
		{
			double degrees = radians * 180.0 / Math.PI % 360.0;
			if (degrees < 0)
			{
				degrees += 360.0;
			}
			if (degrees >= 359.9995)
			{
				degrees = 0;
			}
			return (float)degrees;
		}

		/// <summary>The rotation whose forward axis points along forward, with up kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 front = forward.normalized;
			// A zero direction gives identity here without any message. Unity also returns
			// identity but logs that the viewing vector is zero.
			if (front == Vector3.zero)
			{
				return identity;
			}
			Vector3 side = Vector3.Cross(Vector3.up, front).normalized;
			if (side == Vector3.zero)
			{
				side = Vector3.right;
			}
			Vector3 top = Vector3.Cross(front, side);
			return FromAxes(side, top, front);
		}

		static Quaternion FromAxes(Vector3 a, Vector3 b, Vector3 c)
		{
			float trace = a.x + b.y + c.z;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((b.z - c.y) / s, (c.x - a.z) / s, (a.y - b.x) / s, 0.25f * s);
			}
			else if (a.x > b.y && a.x > c.z)
			{
				float s = (float)Math.Sqrt(1f + a.x - b.y - c.z) * 2f;
				q = new Quaternion(0.25f * s, (b.x + a.y) / s, (c.x + a.z) / s, (b.z - c.y) / s);
			}
			else if (b.y > c.z)
			{
				float s = (float)Math.Sqrt(1f + b.y - a.x - c.z) * 2f;
				q = new Quaternion((b.x + a.y) / s, 0.25f * s, (c.y + b.z) / s, (c.x - a.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + c.z - a.x - b.y) * 2f;
				q = new Quaternion((c.x + a.z) / s, (c.y + b.z) / s, 0.25f * s, (a.y - b.x) / s);
			}
			return q.Normalized();
		}

		/// <summary>t is clamped to 0..1; the shorter way round is taken.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			return new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t).Normalized();
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		Quaternion Normalized()
		{
			float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / length, y / length, z / length, w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public override string ToString() => eulerAngles.ToString();
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static int CeilToInt(float f) => (int)Math.Ceiling(f);

		public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);

		/// <summary>t is clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from a fixed seed, so every run gives the same numbers until
		/// InitState is called. Unity's generator starts from a seed that differs between runs.
		/// </summary>
		static System.Random generator = new System.Random(12345);

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>A number from 0 to 1, both included.</summary>
		public static float value => (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24));

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }
	}
}
