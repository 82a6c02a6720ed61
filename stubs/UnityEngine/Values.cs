// Stand-in for Unity's engine (UnityEngine): the value types and math helpers the game calls
// (Vector2, Vector3, Color, Mathf, Random).
using System;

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

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 one { get { return new Vector2(1, 1); } }

        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }

        public static Vector2 operator *(float d, Vector2 v) { return v * d; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }

        public static Vector3 operator *(float d, Vector3 v) { return v * d; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color red { get { return new Color(1, 0, 0); } }

        public static Color green { get { return new Color(0, 1, 0); } }

        public static Color white { get { return new Color(1, 1, 1); } }

        public static Color black { get { return new Color(0, 0, 0); } }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Max(float a, float b) { return a > b ? a : b; }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        // A critically damped spring over Time.deltaTime; it never passes the target, and once
        // the remaining gap is below float resolution it lands on the target exactly.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * dt;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float gap = current - target;
            float temp = (currentVelocity + omega * gap) * dt;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float result = target + (gap + temp) * decay;
            if (gap > 0 == result < target || Math.Abs(result - target) < 1e-6f * Math.Max(1f, Math.Abs(target)))
            {
                result = target;
                currentVelocity = 0;
            }
            return result;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>max is included.</summary>
        public static float Range(float min, float max) { return min + (float)(random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
    }
}
