// Stand-in for the Unity engine's GameObject: components, the active state and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in a list whose first entry is its Transform and works out
    /// activity from the object and its parents. Activation changes, component adds and messages
    /// are handed to Engine, which sends the lifecycle calls and finds message methods by name.
    /// Placeholder objects build a missing concrete component when one is asked for.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        /// <summary>Stands for an object of a scene or prefab that is not written: answers GetComponent and Find.</summary>
        public bool isPlaceholder;
        /// <summary>How far below the screen (the object holding a written component) a placeholder is; fields are filled down to Engine.MaxPlaceholderDepth.</summary>
        public int placeholderDepth;
        internal bool keptOnLoad;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform c in transform.children.ToArray()) c.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the component whose class is named className (null when no such class, as Unity logs it).</summary>
        public Component AddComponent(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
            }
            Debug.LogWarning("AddComponent: no class named " + className);
            return null;
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.attach(this);
            Engine.FillPlaceholders(c);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            Component c = components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
            // On a placeholder, asking for a concrete component it lacks adds one (placeholder
            // fields filled, Awake sent if active) and returns it, so the lookup gives non-null
            // where Unity would return null; GetComponentInChildren<T> falls back to this too.
            if (c == null && isPlaceholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && type != typeof(Component) && type != typeof(MonoBehaviour) && type != typeof(Behaviour))
                c = AddComponent(type);
            return c;
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(x => !x.destroyed && x.GetType().Name == type);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.Where(x => !x.destroyed).OfType<T>().ToArray(); }

        public Component[] GetComponents(Type type) { return components.Where(x => !x.destroyed && type.IsInstanceOfType(x)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault() ?? (isPlaceholder ? GetComponent<T>() : default(T)); }

        public Component GetComponentInChildren(Type type) { return (Component)GetComponentsInChildren(type, false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }

        static void Collect(GameObject g, Type type, bool inactive, List<Component> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            list.AddRange(g.components.Where(x => !x.destroyed && type.IsInstanceOfType(x)));
            foreach (Transform t in g.transform.children.ToArray()) Collect(t.gameObject, type, inactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject g in Engine.Objects.ToArray())
            {
                if (g.transform.parent != null || !g.activeInHierarchy || g.name != parts[0]) continue;
                if (parts.Length == 1) return g;
                Transform t = g.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (!name.Contains("/"))
                return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
            return null;
        }


        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                found |= Engine.Call(c, methodName, value);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        /// <summary>
        /// The options argument is ignored and every object in the tree is messaged with
        /// DontRequireReceiver, so nothing is logged when no receiver exists; Unity logs an error
        /// in that case when RequireReceiver is given.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

    }
}
