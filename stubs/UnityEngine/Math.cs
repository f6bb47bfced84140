// Stand-in for the Unity engine, which is not rebuilt here: vectors, rotations, colours and the
// maths helpers that the game's scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// The zero vector gives NaN components here, unlike Unity, which returns the zero vector.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    /// <summary>A rotation kept as Unity's Euler angles: z first, then x, then y.</summary>
    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// Returns the angles as set, wrapped to 0..360, whereas Unity recomputes them from the
        /// rotation and may return another equal triple.
        /// </summary>
        public Vector3 eulerAngles => euler;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(wrap(x), wrap(y), wrap(z)) };
        static float wrap(float a) => (a % 360 + 360) % 360;

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double a = q.euler.x * Math.PI / 180, b = q.euler.y * Math.PI / 180, c = q.euler.z * Math.PI / 180;
            double x = v.x * Math.Cos(c) - v.y * Math.Sin(c), y = v.x * Math.Sin(c) + v.y * Math.Cos(c), z = v.z;
            double y2 = y * Math.Cos(a) - z * Math.Sin(a), z2 = y * Math.Sin(a) + z * Math.Cos(a);
            return new Vector3((float)(x * Math.Cos(b) + z2 * Math.Sin(b)), (float)y2, (float)(-x * Math.Sin(b) + z2 * Math.Cos(b)));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        /// <summary>
        /// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which returns a
        /// bound.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
