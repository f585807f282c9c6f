// Part of the stand-in for the Unity engine: rendering, camera, light, audio, particle and animation components; plain objects that keep what is set.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled = true, castShadows, receiveShadows, isVisible = true;
        public int sortingOrder;
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        /// <summary>Gives this renderer its own copy of its first material, as Unity does.</summary>
        public Material material
        {
            get { Material m = sharedMaterial; if (m != null && !m.instanced) { m = new Material(m) { instanced = true }; sharedMaterial = m; } return m; }
            set { sharedMaterial = value; }
        }
        public Material[] materials { get { for (int i = 0; i < mats.Length; i++) if (mats[i] != null && !mats[i].instanced) mats[i] = new Material(mats[i]) { instanced = true }; return (Material[])mats.Clone(); } set { sharedMaterials = value; } }
        /// <summary>The world bounds of the mesh of this object's MeshFilter (a point at the position without one).</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                Mesh m = mf != null ? mf.sharedMesh : null;
                if (m == null) return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(transform.TransformPoint(m.bounds.min), Vector3.zero);
                for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? m.bounds.min.x : m.bounds.max.x, (i & 2) == 0 ? m.bounds.min.y : m.bounds.max.y, (i & 4) == 0 ? m.bounds.min.z : m.bounds.max.z)));
                return b;
            }
        }
    }
    public partial class Material { internal bool instanced; }
    public partial class MeshRenderer : Renderer { }
    public partial class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }
    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
    }

    public partial class Camera : Behaviour
    {
        public static Camera main { get { foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; } return null; } }
        public static Camera current { get { return main; } }
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth, aspect = 16f / 9f;
        public bool orthographic, layerCullSpherical;
        public float[] layerCullDistances = new float[32];
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public void Render() { }
        /// <summary>A pinhole projection of the camera's transform (orthographic when set).</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float hh = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float a = (float)pixelWidth / pixelHeight;
            if (hh == 0) return new Vector3(0, 0, v.z);
            return new Vector3((v.x / (hh * a) + 1) * 0.5f * pixelWidth, (v.y / hh + 1) * 0.5f * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float hh = orthographic ? orthographicSize : s.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float a = (float)pixelWidth / pixelHeight;
            return transform.TransformPoint(new Vector3((s.x / pixelWidth * 2 - 1) * hh * a, (s.y / pixelHeight * 2 - 1) * hh, s.z));
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
    }

    public partial class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1, range = 10, spotAngle = 30;
        public int cullingMask = -1;
    }
    public partial class LensFlare : Behaviour { public float brightness = 1, fadeSpeed = 3; public Color color = Color.white; }
    public partial class Projector : Behaviour
    {
        public Material material;
        public float nearClipPlane = 0.1f, farClipPlane = 100, fieldOfView = 60, aspectRatio = 1, orthographicSize = 10;
        public bool orthographic;
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool loop;
        public int priority = 128;
        bool playing;
        public bool isPlaying { get { return playing && clip != null; } }
        public void Play() { playing = true; time = 0; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public partial class ParticleSystem : Component
    {
        bool playing, paused;
        public bool loop = true;
        public float duration = 5, startDelay, playbackSpeed = 1, time;
        public int particleCount;
        public bool isPlaying { get { return playing; } }
        public bool IsAlive() { return playing; }
        public bool IsAlive(bool withChildren) { return playing; }
        IEnumerable<ParticleSystem> All(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = true; p.paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = false; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = true; } }
        public void Clear() { particleCount = 0; }
        public void Clear(bool withChildren) { particleCount = 0; }
    }


    public partial class GUIText : Behaviour
    {
        public string text = "";
        public Font font;
        public Material material;
        public int fontSize;
        public FontStyle fontStyle;
        public Color color = Color.white;
    }
}
