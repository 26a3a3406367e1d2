// Stand-in for the Unity engine's player loop: Awake/OnEnable/Start/Update/LateUpdate/OnGUI/OnDestroy,
// Invoke, coroutines, delayed destruction, Instantiate and the placeholders of unwritten scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke { public string method; public float at; public float repeat; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static int _deferAwake;
        public const int MaxPlaceholderDepth = 3;

        /// <summary>Scene builders by name, for Application.LoadLevel: the player registers its start scenes here.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> RootObjects { get { return Objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray(); } }

        static Engine()
        {
            System.Net.WebRequest.RegisterPrefix("http://", new PhoneNetwork());
        }

        /// <summary>Forgets every object and restarts the clock, as a new process would.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Objects.Clear();
            _destroyQueue.Clear();
            QuitRequested = false;
            Time.Reset();
        }

        internal static bool Call(Object target, string method, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), method, arg);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                        return m;
                }
            }
            return null;
        }

        internal static void Added(Component c)
        {
            if (_deferAwake > 0) return;
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                if (nowActive) Awaken(mb);
                else if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, nowActive);
        }

        /// <summary>Takes a loaded prefab out of the scene: it is only copied from.</summary>
        internal static GameObject Asset(GameObject g)
        {
            Objects.Remove(g);
            return g;
        }

        internal static GameObject Placeholder(string name, Transform parent, int depth)
        {
            var g = new GameObject(name) { isPlaceholder = true, placeholderDepth = depth };
            g.transform.SetParent(parent);
            return g;
        }

        internal static void FillPlaceholders(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            int depth = c.gameObject.placeholderDepth + 1;
            if (depth > MaxPlaceholderDepth) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.IsInitOnly || f.GetValue(c) is Object o && o) continue;
                if (t == typeof(AnimationCurve))
                    f.SetValue(c, f.GetValue(c) ?? new AnimationCurve());
                else if (t == typeof(GameObject))
                    f.SetValue(c, Placeholder(f.Name, c.transform, depth));
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Behaviour))
                {
                    GameObject g = Placeholder(f.Name, c.transform, depth);
                    f.SetValue(c, t == typeof(Transform) ? g.transform : g.GetComponent(t));
                }
            }
        }

        internal static GameObject Clone(GameObject src, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            _deferAwake++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, parent, map);
                copy.name = src.name + "(Clone)";
                foreach (Object o in map.Values)
                    if (o is Component c)
                        foreach (FieldInfo f in Fields(c.GetType()))
                            if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(c, mapped);
            }
            finally { _deferAwake--; }
            foreach (Object o in map.Values.ToArray())
                if (o is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Awaken(mb);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { isPlaceholder = src.isPlaceholder, placeholderDepth = src.placeholderDepth, layer = src.layer, tag = src.tag };
            g.activeSelfField = src.activeSelfField;
            map[src] = g;
            foreach (Component c in src.components.Where(x => !x.destroyed).ToArray())
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                n.attach(g);
                map[c] = n;
            }
            if (parent != null) g.transform.SetParent(parent);
            foreach (Transform t in src.transform.children.ToArray()) CloneTree(t.gameObject, g.transform, map);
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!(t == typeof(Transform) && (f.Name == "children" || f.Name == "_parent"))) yield return f;
            }
        }

        internal static void DestroyLater(Object obj, float at) { _destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        /// <summary>Whether the object is to be destroyed at the end of a frame (Object.Destroy).</summary>
        public static bool Doomed(Object obj) { return _destroyQueue.Any(d => d.Key == obj); }

        /// <summary>
        /// Passing a Transform lands in the last branch, which only marks that Transform destroyed
        /// and leaves its object and callbacks untouched; Unity refuses to destroy a Transform
        /// component and logs an error instead.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        if (active && mb.enabled) Call(mb, "OnDisable", null);
                        Call(mb, "OnDestroy", null);
                    }
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null);
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (c.gameObject.activeInHierarchy && mb.enabled) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static MonoBehaviour[] Live()
        {
            return Objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray())
                .OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken && b.enabled).ToArray();
        }

        static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Live())
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate is sent exactly once per Frame, just before Update, whatever
            // Time.deltaTime is; Unity instead runs it on its fixed timestep, which can mean zero
            // or several calls in one frame.
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b)) Call(b, "FixedUpdate", null);
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b)) Call(b, "Update", null);
            foreach (MonoBehaviour b in Objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToArray())
            {
                foreach (PendingInvoke i in b.invokes.ToArray())
                {
                    if (b.destroyed || i.at > Time.time || !b.gameObject.activeInHierarchy) continue;
                    if (i.repeat >= 0) i.at += Math.Max(i.repeat, Time.deltaTime); else b.invokes.Remove(i);
                    Call(b, i.method, null);
                }
                if (b.gameObject.activeInHierarchy)
                    foreach (Coroutine co in b.coroutines.ToArray()) Step(co);
            }
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b)) Call(b, "LateUpdate", null);
            GUI.BeginFrame();
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b)) Call(b, "OnGUI", null);
            GUI.EndFrame();
            foreach (var d in _destroyQueue.ToArray())
                if (d.Value <= Time.time) { _destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0 && !co.owner.destroyed)
            {
                object w = co.waitingOn;
                if (w is float at) { if (Time.time < at) return; }
                else if (w is int frame) { if (Time.frameCount < frame) return; }
                else if (w is Coroutine other) { if (!other.done) return; }
                else if (w is WWW www) www.Wait();
                co.waitingOn = null;
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) co.stack.Push(nested);
                else if (cur is WaitForSeconds ws) co.waitingOn = Time.time + ws.seconds;
                else if (cur is Coroutine || cur is WWW) co.waitingOn = cur;
                else { co.waitingOn = Time.frameCount + 1; return; }
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, then destroys every object.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken).ToArray())
                Call(b, "OnApplicationQuit", null);
            foreach (GameObject g in RootObjects) DestroyNow(g);
        }
    }
}
