// Stand-in for the Unity engine's Transform: the object tree with local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            bool was = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
        }

        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }

        public Vector3 position
        {
            // Positions add up along the parents, ignoring their rotation and scale, unlike Unity.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        /// <summary>
        /// Reading forward always gives world forward whatever the rotation, and LookAt below does
        /// nothing.
        /// </summary>
        public Vector3 forward { get { return Vector3.forward; } set { localRotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 up { get { return Vector3.up; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.name == part);
                if (next == null && t.gameObject.isPlaceholder && t.gameObject.placeholderDepth < Engine.MaxPlaceholderDepth)
                    next = Engine.Placeholder(part, t, t.gameObject.placeholderDepth + 1).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }



        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }


        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
