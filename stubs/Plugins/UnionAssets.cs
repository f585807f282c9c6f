// Stand-in for the event classes (UnionAssets.FLE) of the Android/iOS native plugins: a named event carrying
// data, and the dispatcher that the notification services derive from. Listeners are kept by event name and
// called when the event is dispatched.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public string name { get; private set; }
		public object data { get; private set; }

		public CEvent(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}

	public class EventDispatcher
	{
		readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string eventName, Action handler) { Add(eventName, handler); }
		public void addEventListener(string eventName, Action<CEvent> handler) { Add(eventName, handler); }
		public void removeEventListener(string eventName, Action handler) { Remove(eventName, handler); }
		public void removeEventListener(string eventName, Action<CEvent> handler) { Remove(eventName, handler); }

		public void dispatch(string eventName, object data = null)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(eventName, out list))
				return;
			var e = new CEvent(eventName, data);
			foreach (var d in list.ToArray())
			{
				if (d is Action<CEvent>)
					((Action<CEvent>)d)(e);
				else
					((Action)d)();
			}
		}

		void Add(string eventName, Delegate handler)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(eventName, out list))
				listeners[eventName] = list = new List<Delegate>();
			list.Add(handler);
		}

		void Remove(string eventName, Delegate handler)
		{
			List<Delegate> list;
			if (listeners.TryGetValue(eventName, out list))
				list.Remove(handler);
		}
	}
}
