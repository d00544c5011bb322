// Stand-in for Unity's engine services (Time, Input, Screen, Camera, Application, PlayerPrefs,
// Resources, Debug, scene loading) and the plain components and assets the game's scripts set
// (AudioSource, Animator, renderers, 2D colliders, Sprite, Font, Material, Texture2D).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only None and Escape exist here; Unity's KeyCode has a member for every key and button.
    /// </summary>
    public enum KeyCode { None, Escape }
    public enum FontStyle { Normal }
    public enum TextureFormat { RGB24 = 3 }
    /// <summary>
    /// Only Error (0) and Log (3) exist; Unity's LogType also has Assert, Warning and Exception.
    /// </summary>
    public enum LogType { Error, Log = 3 }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static float realtime;
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever report down here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 whatever the host; Unity reports the real display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>An orthographic camera: world units map linearly to screen pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Player.Scene())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        float PixelsPerUnit => Screen.height / 2f / orthographicSize;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, p.z + c.z);
        }
        internal Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-player");

        public static event Action<string, string, LogType> logMessageReceived;
        internal static void Log(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        /// <summary>Where PlayerPrefs and saved files go; the host sets it.</summary>
        public static string persistentDataPath { get => dataPath; set { dataPath = value; PlayerPrefs.Reload(); } }
        public static bool isEditor => false;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Player.quit = true;
        }
        /// <summary>
        /// OpenURL only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void LoadLevel(int index) => Player.loadNext = Player.SceneName(index);
        public static void LoadLevel(string name) => Player.loadNext = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Error);
    }

    /// <summary>Kept as JSON in persistentDataPath, so a second start finds the progress.</summary>
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reload() => store = null;
        static Store Data => store ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
        /// <summary>
        /// Each SetInt, SetString and DeleteAll writes the file at once, unlike Unity, which writes
        /// on quit or on PlayerPrefs.Save.
        /// </summary>
        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key) => Data.ints.TryGetValue(key, out int v) ? v : 0;
        public static string GetString(string key) => Data.strings.TryGetValue(key, out string v) ? v : "";
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
    }

    public static class Resources
    {
        /// <summary>An asset named name when Resources/name.* lies beside the program, else null.</summary>
        public static T Load<T>(string name) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, name + ".*").Length == 0) return null;
            // Each call makes a new, empty asset with only its name, found by a file in a
            // Resources folder beside the program; Unity loads the asset's contents from the
            // build.
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        bool playing;
        float startedAt;
        public bool loop;
        /// <summary>Seconds a non-looping clip plays.</summary>
        public float length = 1;

        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }
        /// <summary>
        /// With no clip, a non-looping source counts as playing for length seconds after Play, 1 by
        /// default; Unity uses the clip's length.
        /// </summary>
        public bool isPlaying => playing && (loop || Time.realtime - startedAt < length);
        public void Play() { playing = true; startedAt = Time.realtime; }
        public void Pause() => playing = false;
        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state = "";
        /// <summary>
        /// Play only records the state name and nothing animates, unlike Unity.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Material material;
        public bool useWorldSpace = true;
        public float startWidth, endWidth;
        public Color startColor = Color.white, endColor = Color.white;
        public List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector3[] Corners()
        {
            var corners = new Vector3[4];
            for (int i = 0; i < 4; i++)
                corners[i] = transform.TransformPoint(new Vector3(offset.x + size.x / 2 * (i < 2 ? -1 : 1), offset.y + size.y / 2 * (i % 3 == 0 ? -1 : 1)));
            return corners;
        }
    }

    /// <summary>Nothing is drawn here, so the screen it reads is blank; EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>
        /// ReadPixels and Apply do nothing, so EncodeToPNG always gives an all-black image of the
        /// constructor's size; Unity copies the screen into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            Big(header, 0, width); Big(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            Big(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            Big(b, 8 + data.Length, (int)~crc);
            s.Write(b);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Player.activeScene };

        /// <summary>The returned operation's progress rises over a few frames; then the scene loads.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (Player.SceneIndex(sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { scene = sceneName };
            Player.loading.Add(op);
            return op;
        }
    }
}
