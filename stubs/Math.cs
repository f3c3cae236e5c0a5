// Stands in for the Unity engine: its value types, with real arithmetic.
using System;

namespace UnityEngine {
	public record struct Vector2(float x, float y) {
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	/// <summary>
	/// == compares components exactly, as the record does, unlike Unity's Vector3 ==, which also
	/// treats nearly equal vectors as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector becomes NaN here; Unity's Normalize sets a near-zero vector to zero
		/// instead.
		/// </summary>
		public void Normalize() { this = this / magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => a * (1 / f);
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float half = angle * MathF.PI / 360;
			Vector3 v = axis / axis.magnitude * MathF.Sin(half);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color gray => new Color(.5f, .5f, .5f, 1);
		public static Color cyan => new Color(0, 1, 1, 1);
		public static Color yellow => new Color(1, .92f, .016f, 1);
		public static Color Lerp(Color p, Color q, float t) {
			t = Mathf.Clamp01(t);
			return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
		}
	}

	public record struct Bounds(Vector3 center, Vector3 size) {
		public Vector3 extents => size / 2;
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf {
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Abs(float f) => MathF.Abs(f);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// The max is never returned here, while Unity's float Range can return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
