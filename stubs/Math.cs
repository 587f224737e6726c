// Stand-in for the Unity engine's math types and random numbers.
namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) => (this.x, this.y) = (x, y);

	public static Vector2 right => new(1, 0);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 zero => new(0, 0);
	public static Vector3 up => new(0, 1);
	public static Vector3 right => new(1, 0);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);

	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public static Vector3 Min(Vector3 a, Vector3 b) => new(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
	public static Vector3 Max(Vector3 a, Vector3 b) => new(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
	internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

	public override string ToString() => FormattableString.Invariant($"({x + 0f:F2}, {y + 0f:F2}, {z + 0f:F2})");
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

	public static Quaternion identity => new(0, 0, 0, 1);

	// Degrees, about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

	static Quaternion Axis(float degrees, float ax, float ay, float az)
	{
		double h = degrees * Math.PI / 360;
		float s = (float)Math.Round(Math.Sin(h), 7);
		return new(ax * s, ay * s, az * s, (float)Math.Round(Math.Cos(h), 7));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		var u = new Vector3(q.x, q.y, q.z);
		var t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

	public static Color black => new(0, 0, 0);
	public static Color white => new(1, 1, 1);
	/// <summary>
	/// Exact comparison here; Unity's Color equality tolerates tiny differences.
	/// </summary>
	public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
	public static bool operator !=(Color x, Color y) => !(x == y);
	public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public struct Bounds
{
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size) => (this.center, this.size) = (center, size);

	public Vector3 min => center - size / 2;
	public Vector3 max => center + size / 2;
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
}

public static class Random
{
	static readonly System.Random r = new();

	public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
	public static float Range(float min, float max) => min + (max - min) * (r.Next(16777217) / 16777216f);
}
