// Stand-in for the Unity engine's audio, animation curves, immediate-mode GUI, renderers, cameras and WWW.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A blank clip: art and audio are not shipped.</summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public int priority = 128;
        public bool mute, loop, playOnAwake;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unlike Unity, no sound plays here and isPlaying stays true until Stop or Pause, even
        /// after a clip that does not loop would have ended.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("AudioSource play " + (clip != null ? clip.name : "") + (loop ? " loop" : "") + (mute ? " muted" : "")); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }

        /// <summary>
        /// Unity evaluates the curve as a Hermite spline through the keys' tangents, but this stub
        /// joins neighbouring keys with straight lines; for keys (0,0) and (2,10), t = 1 gives 5.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle { public TextAnchor alignment; public int fontSize; }

    public class GUISkin
    {
        readonly Dictionary<string, GUIStyle> _styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string name) { if (!_styles.TryGetValue(name, out var s)) _styles[name] = s = new GUIStyle(); return s; }
    }

    /// <summary>Immediate-mode GUI: what OnGUI draws in a frame is kept in Drawn; a button named in Click answers true once.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static readonly List<string> Drawn = new List<string>();
        public static string Click;
        static List<string> _drawing = new List<string>();

        internal static void BeginFrame() { _drawing = new List<string>(); }

        internal static void EndFrame() { Drawn.Clear(); Drawn.AddRange(_drawing); }

        public static void Label(Rect r, string text) { _drawing.Add("label \"" + text + "\""); }
        public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }

        public static bool Button(Rect r, string text)
        {
            _drawing.Add("button \"" + text + "\"");
            if (Click != text) return false;
            Click = null;
            return true;
        }

        public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials = new Material[0];
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public bool castShadows, receiveShadows;
    }

    public class MeshRenderer : Renderer { }
    /// <summary>
    /// Play does nothing here, and isPlaying is always false, unlike Unity, where it is true while
    /// the system emits.
    /// </summary>
    public class ParticleSystem : Component { public void Play() { } public void Stop() { } public void Clear() { } public bool isPlaying { get { return false; } } }

    public class Collider : Component { public bool enabled = true; }
    public class CharacterController : Collider { }
    public class BoxCollider : Collider { public Vector3 center, size; }
    public class MeshCollider : Collider { }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer, StopAll }
    public enum QueueMode { CompleteOthers, PlayNow }

    public class AnimationState { public float speed = 1f, time, length, normalizedTime; public WrapMode wrapMode; public string name; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { isPlaying = true; Debug.Log("Animation play " + name); return true; }
        public AnimationState PlayQueued(string name, QueueMode mode) { Debug.Log("Animation queue " + name); return this[name]; }
        /// <summary>Clips are not shipped: a named clip is over as soon as it has started.</summary>
        public bool IsPlaying(string name) { return false; }
        public void CrossFade(string name) { Play(name); }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Unlike Unity, which gives null for a name with no clip, each call here builds a new
        /// state for any name; its speed and wrapMode are kept nowhere.
        /// </summary>
        public AnimationState this[string name] { get { return new AnimationState { name = name }; } }
    }

    public class AnimationClip : Object { public float length; }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera; when the scene that holds it is not written, a placeholder standing for it.</summary>
        public static Camera main
        {
            get
            {
                // Unlike Unity, which gives null when no camera is tagged MainCamera, this stub
                // makes a placeholder camera.
                Camera cam = FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
                if (cam == null)
                {
                    GameObject g = Engine.Placeholder("Main Camera", null, 0);
                    g.tag = "MainCamera";
                    cam = g.AddComponent<Camera>();
                }
                return cam;
            }
        }
        public float fieldOfView = 60f, orthographicSize = 1f;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public float aspect = 1f;
        /// <summary>
        /// Unity projects the point through the camera, but this stub starts the ray at the screen
        /// point itself and points it along world forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
    }

    public struct Ray { public Vector3 origin, direction; public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; } }

    public struct RaycastHit { public Collider collider; public Vector3 point; public Transform transform { get { return collider?.transform; } } }

    public static class Physics
    {
        /// <summary>
        /// Both overloads always miss, unlike Unity, which tests the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
    }

    public enum KeyCode { None, Return = 13, Escape = 27, Home = 278, Menu = 319 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Input
    {
        /// <summary>
        /// No key, mouse button or mouse movement is ever reported here; Unity reads the real
        /// devices.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetMouseButton(int b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    /// <summary>WWW over HttpClient: a coroutine that yields it waits until the answer is in.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task _task;
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return _task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }

        public WWW(string url) : this(url, (byte[])null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            _task = Fetch(PhoneNetwork.Local(new Uri(url)).ToString(), postData);
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? await Http.GetAsync(url) : await Http.PostAsync(url, new ByteArrayContent(postData));
                bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        /// <summary>A frame here takes no real time: a coroutine waiting on the download waits for it within the frame.</summary>
        internal void Wait() { _task.Wait(); }

        public void Dispose() { }
    }


    /// <summary>The phone's network here is this machine: every request (WWW, WebRequest) goes to WWW_HOST ("host[:port]", 127.0.0.1 unless set), its path kept, and its port unless WWW_HOST gives one.</summary>
    internal class PhoneNetwork : System.Net.IWebRequestCreate
    {
        internal static Uri Local(Uri uri)
        {
            string[] host = (Environment.GetEnvironmentVariable("WWW_HOST") ?? "127.0.0.1").Split(':');
            var local = new UriBuilder(uri) { Host = host[0] };
            if (host.Length > 1) local.Port = int.Parse(host[1]);
            return local.Uri;
        }

        public System.Net.WebRequest Create(Uri uri)
        {
            return System.Net.WebRequest.CreateHttp(Local(uri));
        }
    }
}
