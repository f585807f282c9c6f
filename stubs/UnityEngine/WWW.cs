// Part of the stand-in for the Unity engine: WWW (real HTTP on loopback), WWWForm and AssetBundle.
// Env UNITY_WWW_HOSTMAP = "host1=127.0.0.1:8000,host2=127.0.0.1:8001" sends a named host's requests to a
// server on this machine; the URL stays as the code wrote it. Other hosts that are not loopback fail at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<Task> pending = new List<Task>();
        /// <summary>The loop waits at each frame's end for the requests made so far, so a request is done by the next frame and runs repeat.</summary>
        internal static void WaitPending()
        {
            Task[] all;
            lock (pending) { all = pending.ToArray(); pending.Clear(); }
            Task.WaitAll(all);
        }
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Texture2D tex;
        AssetBundle bundle;
        readonly bool wantBundle;
        public readonly string url;

        public WWW(string url) : this(url, null, null, false) { }
        WWW(string url, byte[] post, Dictionary<string, string> headers, bool bundle)
        {
            this.url = url;
            wantBundle = bundle;
            Task t = Task.Run(() => Fetch(post, headers));
            lock (pending) pending.Add(t);
        }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, true); }

        static Dictionary<string, string> HostMap()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTMAP") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=');
                if (kv.Length == 2) map[kv[0].Trim()] = kv[1].Trim();
            }
            return map;
        }

        async Task Fetch(byte[] post, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    string target;
                    var b = new UriBuilder(uri);
                    if (HostMap().TryGetValue(uri.Host, out target))
                    {
                        string[] hp = target.Split(':');
                        b.Host = hp[0];
                        if (hp.Length > 1) b.Port = int.Parse(hp[1]);
                    }
                    else if (!uri.IsLoopback) throw new HttpRequestException("Could not resolve host: " + uri.Host);
                    var req = new HttpRequestMessage(post != null ? HttpMethod.Post : HttpMethod.Get, b.Uri);
                    req.Headers.Host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
                    if (post != null) req.Content = new ByteArrayContent(post);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                    using (HttpResponseMessage res = await http.SendAsync(req))
                    {
                        data = await res.Content.ReadAsByteArrayAsync();
                        if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                }
                if (wantBundle && err == null) bundle = new AssetBundle { name = url, folders = Encoding.UTF8.GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries) };
            }
            catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : e.Message; }
            done = true;
        }

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1 : 0; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { string s = Encoding.UTF8.GetString(bytes); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        /// <summary>A blank texture, sized from the PNG header when there is one.</summary>
        public Texture2D texture { get { if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); } return tex; } }
        public AssetBundle assetBundle { get { return done ? bundle : null; } }
        public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
        public void Dispose() { }
    }

    public partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddBinaryData(string name, byte[] contents, string fileName) { AddField(name, Convert.ToBase64String(contents)); }
    }

    /// <summary>
    /// A bundle's file names the folders of src/Resources that it packs, one a line, and it holds the
    /// assets under them (by file name); other art asked of it by type comes back blank, as from Resources.
    /// </summary>
    public partial class AssetBundle : Object
    {
        internal string[] folders = new string[0];
        public Object Load(string name) { return null; }
        public Object Load(string name, Type type)
        {
            return LoadAll(type).FirstOrDefault(o => o.name == name) ?? (Resources.IsArt(type) ? Resources.Placeholder(type, name) : null);
        }
        public Object[] LoadAll() { return LoadAll(typeof(Object)); }
        public Object[] LoadAll(Type type) { return folders.SelectMany(f => Resources.LoadAll(f, type)).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
