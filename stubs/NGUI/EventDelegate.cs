// Part of the NGUI stand-in (the user-interface kit): a call kept in a list, either a C# callback
// or a (target, method name) pair that is invoked by reflection, as the inspector wires them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public partial class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCallback = null; }
	}

	public bool isValid
	{
		get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	public bool isEnabled
	{
		get { return mCallback != null || (mTarget != null && mTarget.enabled); }
	}

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Calls the delegate; false when there was nothing to call.</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo m = null;
		// Only a method with no parameters is found here, searched from the target's own class up
		// through its base classes; NGUI's EventDelegate can also bind methods that take
		// parameters.
		for (System.Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
			m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
		if (m == null)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
			return false;
		}
		m.Invoke(mTarget, null);
		return true;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mCallback = null;
	}

	bool Matches(Callback call)
	{
		if (call == null) return false;
		if (mCallback != null) return mCallback.Equals(call);
		return ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback) return Matches((Callback)obj);
		EventDelegate d = obj as EventDelegate;
		if (d == null) return false;
		if (d.mCallback != null) return Matches(d.mCallback);
		return ReferenceEquals(mTarget, d.mTarget) && mMethodName == d.mMethodName;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	public override string ToString()
	{
		return mTarget != null ? mTarget.GetType() + "." + mMethodName : (mMethodName ?? "[delegate]");
	}

	/// <summary>Runs every valid delegate of the list; one-shot ones are dropped after their call.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			// An exception thrown by the call ends this loop in the stub; NGUI's version catches
			// it, logs it and goes on with the next delegate.
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Matches(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		EventDelegate copy = ev.mCallback != null ? new EventDelegate(ev.mCallback) : new EventDelegate(ev.mTarget, ev.mMethodName);
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Matches(callback)) { list.RemoveAt(i); return true; }
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
		return false;
	}
}
