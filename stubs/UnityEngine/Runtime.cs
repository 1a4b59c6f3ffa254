// Stand-in for the Unity engine (not Unity itself): time, input, logs, saved prefs, scenes and files,
// audio, rendering, colliders and curves, only as the game's scripts and the example use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// These are plain fields that the host must set and advance each frame, unlike Unity,
        /// where deltaTime and time are read-only and the engine moves them on its own.
        /// </summary>
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame { }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }
    public class Gyroscope { public bool enabled; }

    /// <summary>The device's input as the host sets it: tilt, touches and key releases.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly Gyroscope gyro = new Gyroscope();
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        /// <summary>Host: the key is released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { released.Add(key); }
        internal static void EndFrame() { released.Clear(); }
        internal static void Reset() { released.Clear(); acceleration = Vector3.zero; touches = new Touch[0]; gyro.enabled = false; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        values[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                            : p.Value.TryGetInt32(out int i) && !p.Value.GetRawText().Contains('.') ? i : (object)p.Value.GetSingle();
                return values;
            }
        }

        static T Get<T>(string key, T def) { return Values.TryGetValue(key, out object v) && v is T t ? t : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        // Floats are stored with a decimal point so that they read back as floats.
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var json = Values.ToDictionary(p => p.Key, p => p.Value is float f ? (object)new FloatText(f) : p.Value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(json, new JsonSerializerOptions { Converters = { new FloatTextConverter() } }));
        }
        /// <summary>Host: forget what is in memory, so the next read comes from the saved file.</summary>
        public static void Reload() { values = null; }

        struct FloatText { public float value; public FloatText(float v) { value = v; } }
        class FloatTextConverter : System.Text.Json.Serialization.JsonConverter<FloatText>
        {
            public override FloatText Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) { return new FloatText(r.GetSingle()); }
            public override void Write(Utf8JsonWriter w, FloatText v, JsonSerializerOptions o)
            {
                w.WriteRawValue(v.value.ToString("0.0###########", System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }

    public static class Application
    {
        /// <summary>The saved data's folder: $GAME_DATA_PATH, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return !string.IsNullOrEmpty(env) ? env
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "traffic-racing");
            }
        }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        /// <summary>
        /// This only logs the address, unlike Unity, which opens it in the device's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            string path = Path.Combine(persistentDataPath, filename);
            // This saves a black image of Screen.width by Screen.height, unlike Unity, which saves
            // the rendered frame.
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
            Debug.Log("Screenshot: " + path);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder; the host or a test may point it elsewhere.</summary>
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>
        /// Any file found, whatever its extension, comes back as a TextAsset holding its text,
        /// unlike Unity, which returns the asset as the type it was imported as.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(folder, path);
            if (!File.Exists(file))
                file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults the host may overwrite, unlike Unity, where width and height
        /// are read-only and come from the device's display.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
    public enum TextureFormat { RGB24 }

    /// <summary>A blank texture: ReadPixels has no frame to read, so the image stays black.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            BigEndian(b, 0, data.Length); s.Write(b);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 0, (int)~crc); s.Write(b);
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between keys, clamped at both ends.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        /// <summary>
        /// Unity blends between keys using each key's tangents, so its curves are smooth where this
        /// one runs in straight lines.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    // ---- audio
    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>A blank placeholder clip: a name and a length, no samples.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioListener { public static float volume = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time, dopplerLevel = 1, minDistance = 1, maxDistance = 500, spatialBlend;
        public bool mute, loop, playOnAwake = true, bypassEffects, bypassReverbZones, bypassListenerEffects;
        public int priority = 128;
        public AudioRolloffMode rolloffMode;
        float playedAt = float.NaN;
        /// <summary>
        /// This only records the start time and makes no sound. isPlaying ignores pitch, while in
        /// Unity a higher pitch ends the clip sooner.
        /// </summary>
        public void Play() { playedAt = Time.time; }
        /// <summary>True from Play until the clip's length has passed, or for good while it loops.</summary>
        public bool isPlaying
        {
            get { return !float.IsNaN(playedAt) && clip != null && (loop || Time.time - playedAt < clip.length); }
        }
    }

    // ---- rendering
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { foreach (var p in source.colors) colors[p.Key] = p.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.SceneObjects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    // ---- physics
    public class Collider : Behaviour
    {
        static int next;
        internal int id = ++next;
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds() { Vector3 p = transform.position; return (p, p); }
    }

    /// <summary>A box around the object's position; rotation only moves its centre.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }
}
