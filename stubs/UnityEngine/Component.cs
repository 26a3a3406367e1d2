// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject _gameObject;

        internal void attach(GameObject go) { _gameObject = go; go.components.Add(this); }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool active { get { return _gameObject.active; } set { _gameObject.active = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { _gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }

    }

    public class Coroutine : YieldInstruction
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal object waitingOn;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }


    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.PendingInvoke> invokes = new List<Engine.PendingInvoke>();

        public bool useGUILayout = true;


        public void Invoke(string methodName, float time) { invokes.Add(new Engine.PendingInvoke { method = methodName, at = Time.time + time, repeat = -1 }); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.PendingInvoke { method = methodName, at = Time.time + time, repeat = repeatRate }); }

        public void CancelInvoke() { invokes.Clear(); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }



        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value);
            // as in Unity, a method that is not a coroutine just runs
            IEnumerator routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }

        /// <summary>
        /// A coroutine stops when any routine on its stack has a type name containing
        /// "&lt;methodName&gt;". So this also stops routines started from an IEnumerator, which
        /// Unity's string overload leaves running.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in coroutines.ToArray())
                foreach (IEnumerator e in co.stack)
                    if (e.GetType().Name.Contains("<" + methodName + ">")) { co.done = true; coroutines.Remove(co); break; }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray())
                if (co.stack.Contains(routine)) { co.done = true; coroutines.Remove(co); }
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }

    }
}
