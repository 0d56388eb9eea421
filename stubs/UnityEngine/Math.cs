// A stand-in for the Unity engine, not the engine: the value types and maths the scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		/// <summary>
		/// A zero vector normalizes to NaN components in this stub, whereas Unity returns the zero
		/// vector for a vector too short to normalize.
		/// </summary>
		public Vector3 normalized { get { return V(N.Vector3.Normalize(V(this))); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(V(a), V(b)); }

		internal static N.Vector3 V(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		internal static Vector3 V(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// Rotations as in Unity: a * b applies b first, q * v rotates v.
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return Q(Q(a) * Q(b)); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.V(N.Vector3.Transform(Vector3.V(v), Q(q))); }

		public static Quaternion Inverse(Quaternion q) { return Q(N.Quaternion.Inverse(Q(q))); }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return Q(N.Quaternion.Slerp(Q(a), Q(b), Math.Clamp(t, 0, 1))); }

		public static Quaternion AngleAxis(float degrees, Vector3 axis) {
			return Q(N.Quaternion.CreateFromAxisAngle(Vector3.V(axis.normalized), degrees * MathF.PI / 180));
		}

		/// <summary>
		/// A zero forward, or one parallel to up, gives NaN components here, while Unity still
		/// returns a rotation, the identity for a zero forward.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			N.Vector3 f = N.Vector3.Normalize(Vector3.V(forward));
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(Vector3.V(up), f));
			N.Vector3 u = N.Vector3.Cross(f, r);
			return Q(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		static N.Quaternion Q(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		static Quaternion Q(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Log(float f, float p) { return MathF.Log(f, p); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }

		public static Vector2 insideUnitCircle {
			get {
				double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
