// Part of the stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform par;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform() { }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (t == p) return true; return false; }

        internal void Attach(Transform p)
        {
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) ? par == null : p == par) return;
            if (p != null && p.IsChildOf(this)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p == null ? null : p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = par != null ? par.lossyScale : Vector3.one;
                localScale = new Vector3(D(scale.x, ps.x), D(scale.y, ps.y), D(scale.z, ps.z));
            }
            go.Refresh();
        }
        static float D(float a, float b) { return b == 0 ? a : a / b; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 position
        {
            get { return par != null ? par.TransformPoint(localPosition) : localPosition; }
            set { localPosition = par != null ? par.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return par != null ? par.rotation * localRotation : localRotation; }
            set { localRotation = par != null ? Quaternion.Inverse(par.rotation) * value : value; }
        }
        /// <summary>
        /// This is the per-axis product of local scales and ignores rotations, so it differs from
        /// Unity's lossyScale for a rotated child under a non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale { get { return par != null ? Vector3.Scale(par.lossyScale, localScale) : localScale; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return par != null ? par.TransformPoint(v) : v;
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(D(v.x, localScale.x), D(v.y, localScale.y), D(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t, Space relativeTo) { if (relativeTo == Space.World) position += t; else position += TransformDirection(t); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 target, Vector3 worldUp) { Vector3 d = target - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }
        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
    }
}
