// Stand-in for the Unity engine (UnityEngine.Object): what the game calls of it, run in a console process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
        public override int GetHashCode() { return GetInstanceID(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            Engine.DestroyLater(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        /// <summary>The object's root outlives Application.LoadLevel.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Engine.Clone(go, null);
            if (original is Component c) return Engine.Clone(c.gameObject, null).GetComponent(c.GetType());
            // Unity copies any object passed in, but this stub hands back the same instance for
            // anything that is neither a GameObject nor a Component.
            return original;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for the GameObject type gives an empty
            // array, where Unity would return the active GameObjects.
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
}
