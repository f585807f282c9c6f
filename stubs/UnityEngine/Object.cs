// Part of the stand-in for the Unity engine: Object, the base of every engine object (names, destroy, instantiate, find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Destroys at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.DestroyNow(); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unlike Unity, where DontDestroyOnLoad only works on root GameObjects, this stub
            // accepts any object in a hierarchy and keeps that hierarchy's root.
            if (!Dead(go)) go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, t => { t.position = position; t.rotation = rotation; }); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, t => t.SetParent(parent, false)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        static Object Clone(Object original, Action<Transform> place)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(go, null))
            {
                Object copy = original is Material m ? new Material(m) : (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.objName = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map;
            GameObject root = ViewLoader.CloneTree(go, out map);
            place?.Invoke(root.transform);
            root.Go();
            return original is Component ? map[original] : root;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public enum HideFlags { DontUnloadUnusedAsset = 32 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    /// <summary>
    /// This stub has only two members, and Cube is 1 here, while Unity's PrimitiveType has Cube as
    /// 3.
    /// </summary>
    public enum PrimitiveType { Sphere, Cube }
    public enum Space { World, Self }
}
