// Stand-in for the Unity engine's value types: only the members the game calls.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        /// <summary>
        /// Compares the three floats exactly, unlike Unity, whose == also treats vectors a tiny
        /// distance apart as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object _other) { return _other is Vector3 && this == (Vector3)_other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        /// <summary>
        /// Prints the floats unrounded, unlike Unity, which formats each to a fixed number of
        /// decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
    }

    public class Camera : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Behaviour
    {
        public Material material = new Material();
    }

    public class BoxCollider : Behaviour
    {
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large = 0,
    }

    /// <summary>The device's loading indicator; the host has none to show.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle _style) { }
        public static void StartActivityIndicator() { }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int _min, int _max) { return random.Next(_min, _max); }
    }

    public static class Debug
    {
        public static void Log(object _message) { System.Console.WriteLine(_message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float _seconds) { seconds = _seconds; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;
        internal string scene;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed, writable value here; in Unity this is a read-only property that comes from the
        /// project's player settings.
        /// </summary>
        public static string version = "1.0";

        public static AsyncOperation LoadLevelAsync(string _scene)
        {
            AsyncOperation t_operation = new AsyncOperation { scene = _scene };
            EngineLoop.loads.Add(t_operation);
            return t_operation;
        }

        public static void Quit()
        {
            EngineLoop.Broadcast("OnApplicationQuit", null);
            EngineLoop.quit = true;
        }
    }
}
