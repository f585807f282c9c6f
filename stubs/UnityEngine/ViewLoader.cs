// Part of the stand-in for the Unity engine: views (the prefabs the code loads) read from JSON, and the copying that Instantiate does.
//
// A view is src/Resources/<path>.json holding one GameObject tree:
//   { "name": "Root", "active": true, "tag": "Untagged", "layer": 0,
//     "components": [ { "type": "Full.Type.Name", "fields": { "field": value, ... } } ],
//     "children": [ { ...the same... } ] }
// Only "components" is required at the root (it marks the file as a view). Types are found by full name in
// any loaded assembly; "UnityEngine.Transform" sets the object's own transform (localPosition, localScale ...).
// A field (public or [SerializeField], else a property with a setter) takes: a number, string, bool, an enum
// by name, an array for a Vector2/3/4, Color, Rect or Quaternion ([x,y,z] for Quaternion means Euler angles)
// or an object with their fields, a list or array of values, a plain [Serializable] class as an object,
// {"ref": "Child/Grandchild"} for a GameObject or component of the view ("" is the root; the component is
// the field's type, or "component": "Full.Type.Name"), or for an asset field a string: the Resources path
// (a Shader: its name, as Shader.Find) or an object of its fields: a blank asset of its own (a material that
// names its shader, a placeholder mesh with its bounds).
// Loading gives a template whose scripts have not run; Object.Instantiate builds the live copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            for (int pass = 0; pass < 2 && t == null; pass++)
            {
                if (pass == 1) LoadReferenced();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((t = a.GetType(name)) != null) break;
            }
            if (t == null) throw new TypeLoadException("View names a type that is not loaded: " + name);
            return types[name] = t;
        }

        /// <summary>Loads the assemblies beside the program that are not loaded yet (NGUI, say, before any of its types ran).</summary>
        static void LoadReferenced()
        {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                if (!seen.Contains(Path.GetFileNameWithoutExtension(dll)))
                    try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception e) when (e is IOException || e is BadImageFormatException) { }
        }

        internal static bool IsView(string file)
        {
            try { return JToken.Parse(File.ReadAllText(file)) is JObject o && o["components"] != null; }
            catch (Newtonsoft.Json.JsonException) { return false; }
        }

        internal static GameObject Load(string file)
        {
            var json = JObject.Parse(File.ReadAllText(file));
            var fields = new List<(Component, JObject)>();
            GameObject root = Build(json, null, fields);
            foreach (var (c, f) in fields)
                foreach (var p in f.Properties()) Set(c, p.Name, p.Value, root);
            return root;
        }

        static GameObject Build(JObject j, Transform parent, List<(Component, JObject)> fields)
        {
            var go = new GameObject((string)j["name"] ?? "GameObject", true);
            go.transform.Attach(parent);
            go.SetActiveRaw((bool?)j["active"] ?? true);
            go.tag = (string)j["tag"] ?? "Untagged";
            go.layer = (int?)j["layer"] ?? 0;
            foreach (JObject c in (j["components"] as JArray ?? new JArray()).Cast<JObject>())
            {
                Type t = FindType((string)c["type"]);
                Component comp = t == typeof(Transform) ? go.transform : Raw(go, t);
                if (c["fields"] is JObject f) fields.Add((comp, f));
            }
            foreach (JObject c in (j["children"] as JArray ?? new JArray()).Cast<JObject>()) Build(c, go.transform, fields);
            return go;
        }

        static Component Raw(GameObject go, Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = go;
            go.components.Add(c);
            return c;
        }

        // Unity serializes public fields and [SerializeField] private ones of these kinds only.
        static IEnumerable<FieldInfo> Serialized(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        yield return f;
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly && t.IsValueType
                || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !Sys(t);
        }
        static bool Sys(Type t) { return t.Namespace != null && t.Namespace.StartsWith("System"); }

        static void Set(object target, string name, JToken v, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) { f.SetValue(target, Convert(v, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, root)); return; }
            }
            throw new MissingFieldException(target.GetType().FullName, name);
        }

        static readonly Dictionary<Type, string[]> structFields = new Dictionary<Type, string[]>
        {
            { typeof(Vector2), new[] { "x", "y" } }, { typeof(Vector3), new[] { "x", "y", "z" } }, { typeof(Vector4), new[] { "x", "y", "z", "w" } },
            { typeof(Quaternion), new[] { "x", "y", "z", "w" } }, { typeof(Color), new[] { "r", "g", "b", "a" } }, { typeof(Color32), new[] { "r", "g", "b", "a" } },
            { typeof(Rect), new[] { "x", "y", "width", "height" } },
        };

        static object Convert(JToken v, Type type, GameObject root)
        {
            if (v.Type == JTokenType.Null) return null;
            if (v is JObject ro && ro["ref"] != null)
            {
                Transform t = ((string)ro["ref"]).Length == 0 ? root.transform : root.transform.Find((string)ro["ref"]);
                if (t == null) throw new ArgumentException("View ref not found: " + ro["ref"]);
                if (type == typeof(GameObject)) return t.gameObject;
                Component c = t.gameObject.GetComponent(ro["component"] != null ? FindType((string)ro["component"]) : type == typeof(Object) ? typeof(Transform) : type);
                if (c == null) throw new ArgumentException("View ref " + ro["ref"] + " has no " + (ro["component"] ?? type.FullName));
                return c;
            }
            if (type.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(type, (string)v) : Enum.ToObject(type, (long)v);
            if (type == typeof(Shader) && v.Type == JTokenType.String) return Shader.Find((string)v);
            if (Resources.IsArt(type) && v is JObject art)
            {
                Object blank = Resources.Placeholder(type, "");
                foreach (var p in art.Properties()) Set(blank, p.Name, p.Value, root);
                return blank;
            }
            if (typeof(Object).IsAssignableFrom(type) && v.Type == JTokenType.String) return Resources.Load((string)v, type);
            if (type == typeof(Quaternion) && v is JArray e && e.Count == 3) return Quaternion.Euler((float)e[0], (float)e[1], (float)e[2]);
            string[] names;
            if (structFields.TryGetValue(type, out names))
            {
                object s = Activator.CreateInstance(type);
                if (type == typeof(Color) || type == typeof(Quaternion)) s = type == typeof(Color) ? (object)Color.white : Quaternion.identity;
                for (int i = 0; i < names.Length; i++)
                {
                    JToken x = v is JArray a ? (i < a.Count ? a[i] : null) : v[names[i]];
                    if (x != null) type.GetField(names[i]).SetValue(s, x.ToObject(type.GetField(names[i]).FieldType));
                }
                return s;
            }
            if (v is JArray arr && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JToken x in arr) list.Add(Convert(x, et, root));
                if (!type.IsArray) return list;
                Array result = Array.CreateInstance(et, list.Count);
                list.CopyTo(result, 0);
                return result;
            }
            if (v is JObject obj && !type.IsPrimitive && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && !Sys(type))
            {
                object o = New(type);
                foreach (var p in obj.Properties()) Set(o, p.Name, p.Value, root);
                return o;
            }
            return v.ToObject(type);
        }

        static object New(Type t) { return t.GetConstructor(All, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t); }

        /// <summary>Copies a tree in limbo: names, flags, transforms, components with their serialized fields; references inside the tree go to the copies.</summary>
        internal static GameObject CloneTree(GameObject src, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                bool engine = from.GetType().Assembly == typeof(Object).Assembly;
                if (from is Transform ft) { var tt = (Transform)to; tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale; continue; }
                if (from is Behaviour fb) ((Behaviour)to).enabledRaw = fb.enabled;
                IEnumerable<FieldInfo> fields = engine ? Fields(from.GetType(), typeof(Component)) : Serialized(from.GetType(), typeof(MonoBehaviour));
                foreach (FieldInfo f in fields) f.SetValue(to, CopyValue(f.GetValue(from), map, 0, engine));
            }
            return root;
        }
        static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All)) if (!f.IsInitOnly && !f.IsLiteral) yield return f;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            go.transform.Attach(parent);
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component n = c is Transform ? go.transform : Raw(go, c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform t in src.transform.children) Copy(t.gameObject, go.transform, map, pairs);
            return go;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool shallow)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1, shallow), i);
                return r;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object x in l) r.Add(CopyValue(x, map, depth + 1, shallow));
                return r;
            }
            if (shallow || depth > 7 || !Serializable(t)) return v;
            object n = New(t);
            foreach (FieldInfo f in Serialized(t, null)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, false));
            return n;
        }
    }
}
