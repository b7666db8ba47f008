// Stand-in for the game engine's value types, attributes and small services (time, prefs, resources,
// sound, log). The engine itself is not available here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
                Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
                Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Round(float f) { return (float)Math.Round(f); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        /// <summary>
        /// A critically damped spring toward target over about smoothTime seconds of Time.deltaTime.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float x = omega * dt;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float output = target + (change + temp) * decay;
            if (target - current > 0f == output > target)
            {
                output = target;
                currentVelocity = 0f;
            }
            return output;
        }
    }

    public static class Time
    {
        /// <summary>
        /// These are plain writable fields that Engine.Frame advances and Engine.Clear resets,
        /// whereas Unity's are read-only properties kept by the engine.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// Drawn by the host; `bounds` is set by the host.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds;
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }

    /// <summary>
    /// The device's stored preferences, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return s_Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        /// <summary>
        /// This does nothing, so values last only as long as this process, unlike Unity, which
        /// writes them to the device's persistent storage.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }
    }

    /// <summary>
    /// The downloaded-content cache; this stand-in downloads nothing, so cleaning always succeeds.
    /// </summary>
    public static class Caching
    {
        public static bool CleanCache()
        {
            return true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// An asset the host registered, or a text file from the Resources folder beside the program.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.s_Resources.TryGetValue(path, out Object asset))
            {
                return asset as T;
            }
            // Only .txt files are looked up, and only for TextAsset, while Unity also loads text
            // assets from other extensions such as .json, .bytes or .xml.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) == typeof(TextAsset) && File.Exists(file))
            {
                return new TextAsset(File.ReadAllText(file)) { name = path } as T;
            }
            return null;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// The sound device: prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }
}
