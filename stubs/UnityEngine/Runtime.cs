// Stand-in for the Unity engine's services: Time, Debug, PlayerPrefs, Resources, Application, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed step that every frame advances the clock by.</summary>
        public const float Step = 0.05f;
        public static float time { get; private set; }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        /// <summary>
        /// realtimeSinceStartup advances by the fixed step each frame, not by wall-clock time as in
        /// Unity.
        /// </summary>
        internal static void Advance() { frameCount++; time += deltaTime; realtimeSinceStartup += Step; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    /// <summary>Kept in a JSON file: UNITY_PLAYERPREFS names it, else playerprefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _values;
        static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.json"; } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return _values;
            }
        }

        /// <summary>Forgets what was read, so that the file is read again (a new process).</summary>
        public static void Reload() { _values = null; }

        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } public Texture2D() { } }
    public class RenderTexture : Texture { public RenderTexture(int w, int h, int depth) { width = w; height = h; } public bool Create() { return true; } public void Release() { } }
    /// <summary>
    /// Unlike Unity, the copy constructor takes nothing from the material passed in, and SetTexture
    /// stores a texture only for "_MainTex".
    /// </summary>
    public class Material : Object { public Color color = Color.white; public Texture mainTexture; public Shader shader; public int renderQueue; public Material(Material m) { } public Material(Shader s) { shader = s; } public Material() { } public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; } }
    /// <summary>
    /// Unity gives null for a shader name it does not know, but this stub returns a new shader for
    /// any name.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    /// <summary>Reads what Unity's Resources folders would hold from the Resources folder beside the game (src/Resources copied to the output).</summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            // The asset is the first file in the folder whose name matches with any extension, so
            // "Sounds/Hit" can match Hit.wav or Hit.txt.
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null) return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab": return Engine.Asset(Prefab(name, File.ReadAllText(file)));
                case ".wav": case ".ogg": case ".mp3": return new AudioClip { name = name };
                case ".png": case ".jpg": return new Texture2D { name = name };
                case ".mat": return new Material { name = name };
                default: return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
            }
        }

        /// <summary>A prefab file "components: A B …" is one object holding those components (not awake: only its copies wake);
        /// any other prefab file is a placeholder.</summary>
        static GameObject Prefab(string name, string text)
        {
            if (!text.StartsWith("components:")) return new GameObject(name) { isPlaceholder = true };
            var g = new GameObject(name);
            g.activeSelfField = false;
            foreach (string type in text.Substring(11).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) g.AddComponent(type);
            // The prefab and its children are dropped from Engine.Objects, so the scene searches
            // that read that list skip them, while Instantiate copies still join the scene.
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) Engine.Objects.Remove(t.gameObject);
            g.activeSelfField = true;
            return g;
        }

        public static Object Load(string path, Type type) { return Load(path); }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static void UnloadAsset(Object o) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// The platform is always LinuxPlayer and isEditor is always false, whatever machine runs
        /// the process.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName { get; private set; } = "";
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        /// <summary>Destroys the objects of the scene (but those kept by DontDestroyOnLoad) and builds the named one from the player's scene builders.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject g in Engine.RootObjects) if (!g.keptOnLoad) Object.Destroy(g);
            LoadLevelAdditive(name);
            loadedLevelName = name;
        }

        /// <summary>A scene that is not written is a root placeholder object of its name (the one already there, if any).</summary>
        public static void LoadLevelAdditive(string name)
        {
            Debug.Log("Load scene " + name);
            if (Engine.Scenes.TryGetValue(name, out Action build)) build();
            else if (!Engine.RootObjects.Any(g => g.name == name && !Engine.Doomed(g))) new GameObject(name) { isPlaceholder = true };
        }

        /// <summary>
        /// The scene is built before this returns and the operation is already done, unlike Unity,
        /// which loads over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { LoadLevelAdditive(name); return new AsyncOperation { isDone = true }; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1136, height = 640;
        public static int sleepTimeout;
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
        public static ScreenOrientation orientation;
    }

    public static class Handheld { public static void Vibrate() { Debug.Log("Handheld.Vibrate"); } }

    public static class SystemInfo
    {
        /// <summary>
        /// The device identifier and model are fixed strings here, not values read from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "console-device"; } }
        public static string deviceModel { get { return "console"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }
}

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Fastest", "Good", "Beautiful" };
        static int _level = 1;
        public static int GetQualityLevel() { return _level; }
        public static void SetQualityLevel(int index) { _level = index; }
    }
}

namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Role" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(Names, layerName); }
    }
}
