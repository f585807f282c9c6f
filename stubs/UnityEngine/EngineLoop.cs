// Part of the stand-in for the Unity engine: the frame loop that the Unity player runs (the Player and tests call it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Steps frames as the Unity player does: Start for new behaviours, FixedUpdate and the trigger and
    /// collision messages, Update, Invokes and coroutines, LateUpdate, OnGUI (a Layout and a Repaint pass, as Unity runs at least), end-of-frame coroutines, the destroys
    /// that came due, the WWW requests made in the frame, then a scene load that the code asked for.
    /// Each frame is Time.step (1/30 s) of game time. Folders come from the environment: UNITY_DATA_PATH
    /// (PlayerPrefs, persistentDataPath), UNITY_RESOURCES (default: src/Resources above the program);
    /// UNITY_WWW_HOSTMAP maps hosts for WWW (see WWW.cs).
    /// </summary>
    public static partial class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>The URLs that Application.OpenURL was asked to open, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>Exceptions that messages and coroutines threw (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Raised with the scene's name when the code loads a scene, after the old scene's objects are gone.</summary>
        public static event Action<string> SceneLoading;

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.live)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour m && m.on && !m.destroyed) yield return m;
        }

        static void Starts()
        {
            foreach (MonoBehaviour m in Behaviours().ToArray())
                if (!m.started && m.on && !m.destroyed) { m.started = true; m.Call("Start"); }
        }
        static void Pass(string message)
        {
            foreach (MonoBehaviour m in Behaviours().ToArray())
                if (m.started && m.on && !m.destroyed) m.Call(message);
        }
        static void Coroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.owner.go.live && c.Ready(endOfFrame)) c.Resume();
        }

        /// <summary>Steps one frame.</summary>
        public static void Step()
        {
            Time.Advance();
            Starts();
            if (Time.timeScale > 0) { Pass("FixedUpdate"); Physics.Step(); }
            Starts();
            Pass("Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) i.owner.Call(i.method);
            }
            Coroutines(false);
            Pass("LateUpdate");
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                Pass("OnGUI");
            }
            Event.current = null;
            Coroutines(true);
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); Object.DestroyImmediate(d.Key); }
            Input.EndFrame();
            WWW.WaitPending();
            foreach (var l in loads.ToArray()) { loads.Remove(l); LoadScene(l.Key, l.Value); }
            if (QuitRequested && !quitSent) Quit();
        }
        static bool quitSent;
        public static void Step(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }
        /// <summary>Steps frames until done() is true (checked before each frame) or maxFrames have run; returns done().</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Step();
            return done();
        }

        internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (which(c)) { c.done = true; coroutines.Remove(c); }
        }

        /// <summary>Sends OnApplicationPause(paused) to every live behaviour.</summary>
        public static void Pause(bool paused) { foreach (MonoBehaviour m in Behaviours().ToArray()) m.Message("OnApplicationPause", paused, true); }

        /// <summary>Sends OnApplicationQuit to every live behaviour, then saves PlayerPrefs, as Unity does on quitting (once; the frame after Application.Quit does it too).</summary>
        public static void Quit() { if (quitSent) return; quitSent = true; foreach (MonoBehaviour m in Behaviours().ToArray()) m.Call("OnApplicationQuit"); PlayerPrefs.Save(); }

        static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
        /// <summary>Loads a scene at the end of the frame, as Unity does.</summary>
        internal static AsyncOperation QueueScene(string scene, bool additive)
        {
            loads.Add(new KeyValuePair<string, bool>(scene, additive));
            return new SceneOperation { scene = scene };
        }
        sealed class SceneOperation : AsyncOperation { public string scene; public override bool isDone { get { return !loads.Exists(l => l.Key == scene); } } }

        static void LoadScene(string scene, bool additive)
        {
            if (!additive)
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.keep) Object.DestroyImmediate(g);
            Application.loadedLevelName = scene;
            SceneLoading?.Invoke(scene);
        }

        /// <summary>For tests: destroys every object, clears scenes and timers, puts time back to 0 and reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            for (int round = 0; round < 3 && objects.Count > 0; round++)
                foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Object.DestroyImmediate(g);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            loads.Clear();
            OpenedUrls.Clear();
            Exceptions.Clear();
            QuitRequested = quitSent = false;
            Application.loadedLevelName = "";
            Time.Reset();
            Random.InitState(0);     // as the sequence starts at the program's start, so a run repeats whatever ran before
            Input.touches = new Touch[0];
            Input.held.Clear();
            Input.EndFrame();
            Physics.touching.Clear();
            Resources.Clear();
            PlayerPrefs.Load();
        }
    }
}
