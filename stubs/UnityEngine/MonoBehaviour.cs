// Part of the stand-in for the Unity engine: MonoBehaviour (messages found by reflection, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the named method if this behaviour has one; an IEnumerator result runs as a coroutine.</summary>
        internal bool Message(string name, object arg, bool withArg)
        {
            MethodInfo m = Method(GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { withArg && arg != null ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object r;
            try { r = m.Invoke(this, args); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); return true; }
            if (r is IEnumerator e2) StartCoroutine(e2);
            return true;
        }
        internal void Call(string name) { Message(name, null, false); }

        internal override void Sync()
        {
            if (destroyed || go == null) return;
            if (go.live && !awoken) { awoken = true; Call("Awake"); if (destroyed) return; }
            bool want = enabled && go.live && awoken;
            if (want == on) return;
            on = want;
            Call(want ? "OnEnable" : "OnDisable");
        }
        internal override void OnRemove()
        {
            if (on) { on = false; Call("OnDisable"); }
            if (awoken) Call("OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine(this, routine, null);
            if (go == null || !go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
            EngineLoop.coroutines.Add(c);
            c.Resume();
            return c;
        }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Method(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(e);
            c.methodName = methodName;
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(c => c.owner == this && c.Has(routine)); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(c => c.owner == this && c.methodName == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(c => c.owner == this); }

        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public partial class YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits for.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal bool done;
        object wait;
        int frame;
        float until;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name) { this.owner = owner; stack.Push(routine); methodName = name; }
        internal bool Has(IEnumerator e) { return stack.Contains(e); }

        /// <summary>True when what it waits for is over; endOfFrame tells which pass asks.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.frameCount > frame && Time.time >= until;
            if (wait is Coroutine c) return c.done;
            if (wait is WWW www) return www.isDone;
            if (wait is AsyncOperation op) return op.isDone;
            return Time.frameCount > frame;
        }

        internal void Resume()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; break; }
                if (done) break;
                if (!more) { stack.Pop(); if (stack.Count == 0) done = true; continue; }
                wait = e.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                if (wait is IEnumerator nested) { stack.Push(nested); continue; }
                if (wait is Coroutine c && c.done) continue;
                break;
            }
            if (!done) return;
            EngineLoop.coroutines.Remove(this);
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (c.wait == this && !c.done) c.Resume();
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public partial class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every operation reports done at once, so a coroutine that yields one goes on as soon as
        /// the frame loop next checks it. In Unity, isDone stays false until the load or other work
        /// has finished.
        /// </summary>
        public virtual bool isDone { get { return true; } }
    }
}
