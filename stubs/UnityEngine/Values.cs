// Stand-in for Unity 4's values and static services (the engine can't be had here): vectors, rotations, colours, the clock,
// the player's settings, level loading, input and the log.
using System.Collections;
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

        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public static Vector2 up { get { return new Vector2(0f, 1f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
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

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0f, 1f); }
    }

    /// Held as its Euler angles in degrees, each in [0, 360).
    public struct Quaternion
    {
        Vector3 angles;

        public Vector3 eulerAngles { get { return angles; } }

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion q = new Quaternion();
            q.angles = new Vector3(Wrap(x), Wrap(y), Wrap(z));
            return q;
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion EulerAngles(float x, float y, float z) { return Euler(x * Mathf.Rad2Deg, y * Mathf.Rad2Deg, z * Mathf.Rad2Deg); }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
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
    }

    public static class Mathf
    {
        public const float Deg2Rad = 0.017453292f, Rad2Deg = 57.29578f;

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step here, unlike Unity, where it is the measured duration of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Unknown,
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        /// <summary>The language of the machine's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return System.Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>The level is loaded at the end of the frame: the scene is cleared but what DontDestroyOnLoad keeps.</summary>
        public static void LoadLevelAsync(string levelName)
        {
            Engine.pendingLevel = levelName;
        }
    }

    public static class Input
    {
        /// <summary>
        /// A plain field that the caller sets here, unlike Unity's read-only property, which the
        /// engine updates each frame.
        /// </summary>
        public static bool anyKeyDown;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, where the tests read their log, rather than to Unity's
        /// console.
        /// </summary>
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        /// <summary>A blank placeholder asset, named as asked.</summary>
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            Object asset = (Object)System.Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }
}
