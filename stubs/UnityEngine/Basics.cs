// Stand-in for the Unity engine: value types, Debug, Time, Input, Screen, Application,
// SystemInfo and the other static services the scripts call. The host program sets the
// values a device would (keys, pointer, persistent data folder).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Unscale(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion Euler(float x, float y, float z)
        {
            double d = Math.PI / 360.0;
            double cx = Math.Cos(x * d), sx = Math.Sin(x * d), cy = Math.Cos(y * d), sy = Math.Sin(y * d), cz = Math.Cos(z * d), sz = Math.Sin(z * d);
            // Unity's order: Z, then X, then Y.
            return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
                (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public Vector3 eulerAngles
        {
            get
            {
                double sinx = 2 * (w * x - y * z);
                double ex = Math.Abs(sinx) >= 1 ? Math.PI / 2 * Math.Sign(sinx) : Math.Asin(sinx);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                Func<double, float> deg = r => (float)((r * 180 / Math.PI + 360) % 360);
                return new Vector3(deg(ex), deg(ey), deg(ez));
            }
        }
    }

    /// <summary>
    /// Keeps only translation, rotation and scale, not Unity's sixteen matrix values, and has none
    /// of its products or point transforms.
    /// </summary>
    public struct Matrix4x4
    {
        public Vector3 translation, scale;
        public Quaternion rotation;
        public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) { return new Matrix4x4 { translation = t, rotation = r, scale = s }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Lerp(float a, float b, float t) { t = Math.Max(0, Math.Min(1, t)); return a + (b - a) * t; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so each run gives the same sequence, unlike Unity, which seeds
        /// differently at each start.
        /// </summary>
        static readonly System.Random rnd = new System.Random(1);
        public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
        /// <summary>
        /// Never returns max itself, unlike Unity's float Range, which can.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Print(string prefix, object message)
        {
            lock (gate) Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Print("", message); }
        public static void LogWarning(object message) { Print("WARNING: ", message); }
        public static void LogError(object message) { Print("ERROR: ", message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// The same as time here, unlike Unity, where it counts real seconds and ignores the time
        /// scale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get { return Engine.FrameCount; } }
    }

    public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32 }

    /// <summary>Keys and pointer as the host sets them for one frame.</summary>
    public static class Input
    {
        static KeyCode keyDown;
        static bool mouseHeld;
        public static Vector3 mousePosition;
        public static int touchCount;
        public static void PressKey(KeyCode key) { keyDown = key; }
        public static void SetMouseButton(bool held) { mouseHeld = held; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }
        /// <summary>
        /// Only the left button (0) is ever held; any other button gives false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        internal static void EndFrame() { keyDown = KeyCode.None; }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string persistent;
        /// <summary>The project folder that holds Alnotro (found from the working directory up).</summary>
        public static string ProjectRoot = FindRoot();
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
        public static bool isEditor { get { return true; } }
        public static int targetFrameRate;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string streamingAssetsPath { get { return Path.Combine(ProjectRoot, "Alnotro", "StreamingAssets"); } }
        public static string dataPath { get { return Path.Combine(ProjectRoot, "Alnotro"); } }
        public static string persistentDataPath
        {
            get { return persistent ?? Path.Combine(Path.GetTempPath(), "horsegame-data"); }
            // Settable here by the host, and creates the folder; in Unity this path is read-only.
            set { persistent = value; Directory.CreateDirectory(value); }
        }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        static string FindRoot()
        {
            for (string d = Directory.GetCurrentDirectory(); d != null; d = Path.GetDirectoryName(d))
                if (Directory.Exists(Path.Combine(d, "Alnotro"))) return d;
            for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (Directory.Exists(Path.Combine(d, "Alnotro"))) return d;
            return Directory.GetCurrentDirectory();
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed identifier, the same on every run and machine.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "0000-desktop-player"; } }
    }
}
