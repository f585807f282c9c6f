// Part of the stand-in for the Unity engine: Resources, which reads src/Resources (folder from env UNITY_RESOURCES).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Text files (.txt .json .csv .bytes .xml) give TextAssets; a view (a .json whose root has "components",
    /// see ViewLoader) gives a GameObject template; a .png gives a blank texture. Art that is not there comes back as a blank object of the
    /// asked type with the path's last name; anything else that is not there is null.
    /// </summary>
    public static partial class Resources
    {
        static readonly string[] textExts = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string root;

        public static string Folder
        {
            get
            {
                if (root != null) return root;
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return root = env;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return root = Path.Combine(d.FullName, "src", "Resources");
                return root = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }
        internal static void Clear() { cache.Clear(); root = null; }

        static string FileFor(string path)
        {
            string baseName = Path.Combine(Folder, path.Replace('\\', '/'));
            return textExts.Select(e => baseName + e).FirstOrDefault(File.Exists);
        }

        /// <summary>Loads the asset at path (no extension) as the given type; type Object means whatever is there.</summary>
        public static Object Load(string path, Type type)
        {
            return Load(path, type, true);
        }
        static Object Load(string path, Type type, bool blank)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = LoadFile(FileFor(path), type);
            // An image file there is blank art that is found (untyped loads too): a placeholder texture.
            if (o == null && type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(Path.Combine(Folder, path) + ".png")) o = Placeholder(typeof(Texture2D), path);
            if (o == null && blank && IsArt(type)) o = Placeholder(type, path);
            if (o != null) cache[key] = o;
            return o;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object LoadFile(string file, Type type)
        {
            if (file == null) return null;
            bool view = type != typeof(TextAsset) && file.EndsWith(".json") && ViewLoader.IsView(file);
            if (view && (type == typeof(Object) || type == typeof(GameObject))) return ViewLoader.Load(file);
            if (view && typeof(Component).IsAssignableFrom(type)) return ViewLoader.Load(file).GetComponent(type);
            if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { name = Path.GetFileNameWithoutExtension(file), data = File.ReadAllBytes(file) };
            return null;
        }

        internal static bool IsArt(Type type) { return typeof(Object).IsAssignableFrom(type) && type != typeof(Object) && type != typeof(TextAsset) && type.Assembly == typeof(Object).Assembly && !type.IsAbstract; }
        internal static Object Placeholder(Type type, string path)
        {
            string name = path.Split('/').Last();
            if (type == typeof(GameObject)) return new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true).AddComponent(type);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) { Object one = Load(path, type); return one != null && FileFor(path) != null ? new[] { one } : new Object[0]; }
            var list = new List<Object>();
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!textExts.Contains(Path.GetExtension(f))) continue;
                string rel = Path.GetRelativePath(Folder, f).Replace('\\', '/');
                Object o = Load(rel.Substring(0, rel.Length - Path.GetExtension(f).Length), type, false);
                if (o != null && type.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

}
