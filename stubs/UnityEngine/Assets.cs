// Part of the stand-in for the Unity engine: assets and components with no rendering, physics or audio; they keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
    }

    public partial class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        /// <summary>The file's text, read as UTF-8 unless a byte-order mark says otherwise (the mark itself is dropped).</summary>
        public string text { get { using (var r = new System.IO.StreamReader(new System.IO.MemoryStream(data), System.Text.Encoding.UTF8, true)) return r.ReadToEnd(); } }
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Never null here: any name gives a new shader with that name, where Unity's Shader.Find
        /// gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
        public Material(string contents) { name = contents; }
        internal Material() { }
        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) ? (T)v : d; }
        public Color color { get { return Get("_Color", Color.white); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        /// <summary>
        /// True only once the property was set on this material or copied from a source material;
        /// Unity answers from the shader's properties.
        /// </summary>
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public void SetColor(string n, Color c) { props[n] = c; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
    }

    public enum TextureFormat { Alpha8 = 1, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Bilinear }

    public partial class Texture : Object
    {
        internal int w = 2, h = 2;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
    }

    public partial class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        internal Texture2D() : this(2, 2) { }
        static Color[] Fill(int n, Color c) { var a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }
        /// <summary>
        /// Coordinates outside the texture are always clamped, whatever wrapMode says; Unity clamps
        /// or repeats them by the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, w - 1); y = Mathf.Clamp(y, 0, h - 1); return pixels[y * w + x]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public void Apply() { }
        public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[w * h]; return true; }
        /// <summary>Takes a PNG (its size from the header) or a JPEG; the pixels stay blank (no image decoding here).</summary>
        public bool LoadImage(byte[] data)
        {
            // A JPEG keeps the old size, and a PNG takes its width and height from the big-endian
            // IHDR fields at bytes 16 to 23; Unity resizes the texture to the decoded image either
            // way.
            if (data != null && data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8) return true;
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
            return true;
        }
        public byte[] EncodeToPNG() { return Png(); }
        /// <summary>
        /// Copies nothing; Unity reads the pixels from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public partial class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;
        public bool useMipMap, generateMips = true;
        bool created;
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { w = width; h = height; this.depth = depth; this.format = format; }
        internal RenderTexture() : this(2, 2, 0, RenderTextureFormat.Default) { }
        public bool Create() { return created = true; }
        public void Release() { created = false; }
        public void DiscardContents() { }
    }

    public partial class Font : Object
    {
        public Material material;
    }
    public enum FontStyle { Bold }

    public partial class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
        public Vector4[] tangents = new Vector4[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; uv = uv2 = new Vector2[0]; triangles = new int[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { }
        public void Optimize() { }
    }

    public partial class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length { get { return keys.Length; } }
        /// <summary>Hermite interpolation between keys with their tangents; clamped outside.</summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (t > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0) return b.value;
                float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public int tangentMode;
    }

    public partial class AudioClip : Object
    {
    }
}
