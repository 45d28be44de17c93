// Stand-in for the Unity engine's maths and clocks: Vector2, Vector3, Quaternion (Euler angles in Unity's
// Z, X, Y order), Mathf, Color, Random (the int Range excludes max; the seed is fixed so runs repeat),
// Time (game time, which is also the real time here) and Debug (prints to standard output).
using static System.MathF;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float magnitude => Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => System.FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            float half = angle * Mathf.Deg2Rad / 2, sin = Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>Turns forward (z) toward the direction, keeping up as near world up as it can.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            forward = forward.normalized;
            if (forward == Vector3.zero) return identity;
            return Euler(-Asin(forward.y) * Mathf.Rad2Deg, Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float length = Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public Vector3 eulerAngles => new Vector3(
            Degrees(Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
    }

    public static class Mathf
    {
        public const float Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
        public static float Round(float f) => System.MathF.Round(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);

        /// <summary>
        /// Named colours print as white, red or blue and others as RGBA with plain numbers, unlike
        /// Unity, which always prints RGBA with three decimals.
        /// </summary>
        public override string ToString() =>
            Equals(white) ? "white" : Equals(red) ? "red" : Equals(blue) ? "blue" : System.FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random(1);
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        /// <summary>
        /// max itself is never returned here, since NextDouble stays below 1, unlike Unity, whose
        /// float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        /// <summary>
        /// Warnings and errors go to standard output with a text prefix, unlike Unity, which logs
        /// them with their own severity and adds no prefix.
        /// </summary>
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        /// <summary>Nothing is drawn: no renderer runs here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
