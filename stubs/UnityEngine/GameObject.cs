// Part of the stand-in for the Unity engine: GameObject (components, activity, find, tags, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;
        bool self = true;
        internal bool limbo, keep, live, dying;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, where setting a tag that is not
        /// defined in the tag manager throws a UnityException.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool inLimbo)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            limbo = inLimbo;
            if (!inLimbo) { EngineLoop.objects.Add(this); live = true; }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return !destroyed && !limbo && self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        internal bool activeChain { get { return self && (tr.parent == null || tr.parent.gameObject.activeChain); } }
        internal void SetActiveRaw(bool value) { self = value; }
        public void SetActive(bool value) { if (self == value) return; self = value; Refresh(); }

        /// <summary>Brings the subtree's OnEnable/OnDisable/Awake state in line with activeInHierarchy.</summary>
        internal void Refresh()
        {
            if (destroyed) return;
            bool now = activeInHierarchy;
            if (now != live)
            {
                live = now;
                foreach (Component c in components.ToArray())
                    if (c is Behaviour b && !b.destroyed) { if (!now) (b as MonoBehaviour)?.StopAllCoroutines(); b.Sync(); }
            }
            foreach (Transform c in tr.children.ToArray()) c.gameObject.Refresh();
        }

        /// <summary>Makes a tree built in limbo live: registers it and runs Awake/OnEnable for its active objects.</summary>
        internal void Go()
        {
            foreach (Transform t in tr.GetComponentsInChildren<Transform>(true)) { t.gameObject.limbo = false; EngineLoop.objects.Add(t.gameObject); }
            Refresh();
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            (c as Behaviour)?.Sync();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal IEnumerable<Component> Live(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(Type type) { return Live(type).FirstOrDefault(); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return Live(typeof(T)).Cast<T>().ToArray(); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Walk(this, includeInactive, type, list);
            return list.ToArray();
        }
        static void Walk(GameObject g, bool inactive, Type type, List<Component> list)
        {
            if (!inactive && !g.activeChain) return;
            list.AddRange(g.Live(type));
            foreach (Transform c in g.tr.children) Walk(c.gameObject, inactive, type, list);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            for (Transform t = tr; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeChain) list.AddRange(t.gameObject.Live(type));
            return list.ToArray();
        }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component GetComponentInParent(Type type) { return GetComponentsInParent(type, false).FirstOrDefault(); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) got |= mb.Message(methodName, value, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        static IEnumerable<GameObject> Active() { return EngineLoop.objects.ToArray().Where(g => g.activeInHierarchy); }
        public static GameObject Find(string name)
        {
            if (!name.Contains('/')) return Active().FirstOrDefault(g => g.name == name);
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Active())
            {
                if (g.name != parts[0] || (rooted && g.tr.parent != null)) continue;
                Transform t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException. FindGameObjectsWithTag likewise gives an empty array where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }

        /// <summary>
        /// Only Sphere and Cube get a collider here, and the mesh is empty apart from the type's
        /// name. Unity also gives Capsule and Cylinder a CapsuleCollider and Plane and Quad a
        /// MeshCollider, and fills the mesh with the built-in primitive geometry.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            g.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Cube) g.AddComponent<BoxCollider>();
            return g;
        }

        internal override void DestroyNow()
        {
            if (destroyed || dying) return;
            dying = true;
            foreach (Component c in components.ToArray().Reverse()) if (c != tr) c.DestroyNow();
            foreach (Transform c in tr.children.ToArray()) c.gameObject.DestroyNow();
            tr.Attach(null);
            EngineLoop.objects.Remove(this);
            live = false;
            destroyed = tr.destroyed = true;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
    }

    public partial class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { go.DestroyNow(); return; }
            OnRemove();
            go.components.Remove(this);
            destroyed = true;
        }
        internal virtual void OnRemove() { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public AudioSource audio { get { return go.audio; } }
        public Camera camera { get { return go.camera; } }
        public Light light { get { return go.light; } }
    }

    public partial class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { if (on == value) return; on = value; Sync(); } }
        internal bool enabledRaw { set { on = value; } }
        internal virtual void Sync() { }
    }
}
