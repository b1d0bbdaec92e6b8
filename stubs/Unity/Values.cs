// Stand-in for Unity's value types and logging (Vector2, Vector3, Quaternion, Color, Color32,
// Rect, Mathf, Debug): only what the game's scripts and the player call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// There is no == or != here, while Unity's Vector3 == treats vectors within a tiny distance as
    /// equal. Only Equals, which compares the fields exactly, is available.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        /// <summary>
        /// Prints up to two decimals without trailing zeros, as in (1, 2.5, 0), whereas Unity
        /// prints a fixed number of decimals.
        /// </summary>
        public override string ToString() => "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Vector3 euler;

        public static Quaternion identity => Euler(Vector3.zero);

        public static Quaternion Euler(Vector3 angles)
        {
            double rx = angles.x * Math.PI / 360, ry = angles.y * Math.PI / 360, rz = angles.z * Math.PI / 360;
            double cx = Math.Cos(rx), sx = Math.Sin(rx), cy = Math.Cos(ry), sy = Math.Sin(ry), cz = Math.Cos(rz), sz = Math.Sin(rz);
            return new Quaternion
            {
                x = (float)(sx * cy * cz + cx * sy * sz),
                y = (float)(cx * sy * cz - sx * cy * sz),
                z = (float)(cx * cy * sz - sx * sy * cz),
                w = (float)(cx * cy * cz + sx * sy * sz),
                euler = angles,
            };
        }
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

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color white => new Color(1, 1, 1);

        public static Color blue => new Color(0, 0, 1);

        public static Color red => new Color(1, 0, 0);

        public static Color gray => new Color(0.5f, 0.5f, 0.5f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    /// <summary>Debug.Log and print write to standard output, errors to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Empty, unlike Unity's RaycastHit, which carries the hit point, normal, distance and
    /// collider.
    /// </summary>
    public struct RaycastHit
    {
    }
}
