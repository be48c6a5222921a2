// Stand-in for Unity's built-in components and services that the game calls: audio, sprites,
// animator, line renderer, 2D box colliders, canvas group, Debug, Application, JsonUtility, the
// editor attributes and AndroidJavaClass (the device's Java side). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class Sprite : Object { }

    /// <summary>Plays from Play until Stop or, unless looping, until clip.length seconds of game time have passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float level = 1;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public bool isPlaying => clip != null && playing && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        [NonSerialized] internal Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] internal Dictionary<string, int> integers = new Dictionary<string, int>();
        [NonSerialized] internal List<string> triggers = new List<string>();
        public void SetInteger(string name, int value) => integers[name] = value;
        /// <summary>
        /// Each call adds an entry, so a trigger set twice before it is read is kept twice, whereas
        /// in Unity a trigger is one flag that setting again leaves set.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Collider2D : Behaviour { }

    /// <summary>The world box is centred on position + offset and sized size * |lossy scale|.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// This is an axis-aligned test that ignores rotation, unlike Unity's BoxCollider2D, which
        /// turns with its Transform.
        /// </summary>
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + (Vector3)offset, b = other.transform.position + (Vector3)other.offset;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) * 2 < size.x * Math.Abs(sa.x) + other.size.x * Math.Abs(sb.x)
                && Math.Abs(a.y - b.y) * 2 < size.y * Math.Abs(sa.y) + other.size.y * Math.Abs(sb.y);
        }
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Mathf.Clamp01(value); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The folder in UNITY_PERSISTENT_DATA_PATH, else one in the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                // Unity picks a fixed per-platform folder and reads no environment variable,
                // whereas this one honours UNITY_PERSISTENT_DATA_PATH, falls back to a lanbevo
                // folder under local application data and creates the folder on each read.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lanbevo");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int targetFrameRate { get; set; }
    }

    /// <summary>Public fields only, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>Made once each: System.Text.Json caches a type's metadata on its options.</summary>
        static readonly JsonSerializerOptions compact = Options(false), indented = Options(true);

        /// <summary>
        /// Only public fields are written, unlike Unity's JsonUtility, which also writes private
        /// fields marked [SerializeField].
        /// </summary>
        static JsonSerializerOptions Options(bool pretty) => new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = pretty,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { info => { for (int i = info.Properties.Count - 1; i >= 0; i--) if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i); } }
            }
        };

        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? indented : compact);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, compact);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    /// <summary>The device's Java side: android.util.Log.d and the Fabric initializer, whose kits come from FABRIC_KITS.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void Dispose() { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.util.Log.d":
                    Console.WriteLine("D/" + args[0] + ": " + args[1]);
                    // This returns 0, not the byte count that Android's Log.d returns.
                    return (T)(object)0;
                case "io.fabric.unity.android.FabricInitializer.JNI_InitializeFabric":
                    return (T)(object)(Environment.GetEnvironmentVariable("FABRIC_KITS") ?? "");
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }
    }
}
