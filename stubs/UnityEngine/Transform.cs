// Stand-in for Unity's Transform: local position/scale/euler angles in a parent-child hierarchy; world position and scale follow the parents (rotation is not applied to positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;
        Vector3 _localPosition;
        Vector3 _localScale = new Vector3(1f, 1f, 1f);
        Vector3 _localEuler;

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localEuler; } set { _localEuler = Normalize(value); } }
        public Vector3 eulerAngles
        {
            // Adds the parent's angles axis by axis. This agrees with Unity only for rotations
            // about one shared axis, since Unity composes them as rotations.
            get { return _parent == null ? _localEuler : Normalize(_parent.eulerAngles + _localEuler); }
            set { _localEuler = Normalize(_parent == null ? value : value - _parent.eulerAngles); }
        }
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        /// <summary>
        /// Uses only the z angle, so it matches Unity's right and up only for rotations about z.
        /// </summary>
        public Vector3 right { get { float a = eulerAngles.z * Mathf.Deg2Rad; return new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f); } }
        public Vector3 up { get { float a = eulerAngles.z * Mathf.Deg2Rad; return new Vector3(-Mathf.Sin(a), Mathf.Cos(a), 0f); } }

        static Vector3 Normalize(Vector3 e) { return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
        static float Wrap(float a) { a %= 360f; return a < 0f ? a + 360f : a; }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        /// <summary>
        /// Scales and offsets the point but does not rotate it, unlike Unity's TransformPoint.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = p - position, s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value || value == this) return;
                Vector3 world = position, scale = lossyScale, euler = eulerAngles;
                bool was = gameObject.activeInHierarchy;
                if (_parent != null) _parent._children.Remove(this);
                _parent = value;
                if (value != null) value._children.Add(this);
                Vector3 ps = value == null ? new Vector3(1f, 1f, 1f) : value.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                position = world;
                eulerAngles = euler;
                Engine.ActiveChanged(gameObject, was);
            }
        }
        internal void Attach(Transform p) { _parent = p; p._children.Add(this); }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return _children.Count; } }
        public int GetChildCount() { return _children.Count; }
        public Transform GetChild(int index) { return _children[index]; }
        public void DetachChildren() { foreach (Transform c in _children.ToArray()) c.parent = null; }
        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

        // A child by name, or a path of names separated by '/'.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t._children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public void Translate(Vector3 translation) { position = position + translation; }
        public void Rotate(float x, float y, float z) { localEulerAngles = _localEuler + new Vector3(x, y, z); }
        /// <summary>
        /// Empty here, whereas Unity turns the transform so its forward axis points at the
        /// position.
        /// </summary>
        public void LookAt(Vector3 worldPosition) { }
    }
}
