// Part of the stand-in for the Unity engine: renderer, camera, light, projector, audio, particle and GUIText components; plain objects that keep what is set.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled = true, castShadows, receiveShadows;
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
        /// <summary>
        /// These four ignore their arguments and draw nothing; in Unity they set the line's points,
        /// widths and colors.
        /// </summary>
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
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, aspect = 16f / 9f;
        public bool layerCullSpherical;
        public float[] layerCullDistances = new float[32];
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        /// <summary>
        /// Draws nothing, so targetTexture keeps its contents; Unity renders the camera's view into
        /// it.
        /// </summary>
        public void Render() { }
        /// <summary>A pinhole projection through the camera's transform, at the screen's aspect.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            // The camera's aspect field is not used here; Unity projects with the camera's own
            // aspect.
            float hh = v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), a = (float)Screen.width / Screen.height;
            return hh == 0 ? new Vector3(0.5f, 0.5f, v.z) : new Vector3((v.x / (hh * a) + 1) * 0.5f, (v.y / hh + 1) * 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), a = (float)Screen.width / Screen.height;
            return transform.TransformPoint(new Vector3((v.x * 2 - 1) * hh * a, (v.y * 2 - 1) * hh, v.z));
        }
    }

    public partial class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }
    public partial class LensFlare : Behaviour { }
    public partial class Projector : Behaviour
    {
        public float aspectRatio = 1, orthographicSize = 10;
    }

    public partial class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public partial class ParticleSystem : Component
    {
        bool playing;
        public float playbackSpeed = 1;
        public bool isPlaying { get { return playing; } }
        void Set(bool play) { foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.playing = play; }
        public void Play() { Set(true); }
        public void Stop() { Set(false); }
        public void Pause() { Set(false); }
        public void Clear() { }
    }

    public partial class GUIText : Behaviour
    {
        public string text = "";
    }
}
