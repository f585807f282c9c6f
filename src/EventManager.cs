using System;
using System.Collections.Generic;

namespace RALNEZO
{
    /// <summary>
    /// Routes each event to the handlers registered for the event's type, in the order they
    /// registered. A handler may register or unregister while an event is being notified.
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        public interface IHandler
        {
            void OnEvent(IEvent iEvent);
        }

        private readonly Dictionary<Type, List<IHandler>> handlers = new Dictionary<Type, List<IHandler>>();

        public void Register(Type type, IHandler handler)
        {
            List<IHandler> list;
            if (!handlers.TryGetValue(type, out list))
            {
                list = new List<IHandler>();
                handlers.Add(type, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void Unregister(Type type, IHandler handler)
        {
            List<IHandler> list;
            if (handlers.TryGetValue(type, out list))
            {
                list.Remove(handler);
            }
        }

        public void Notify(IEvent iEvent)
        {
            List<IHandler> list;
            if (null == iEvent || !handlers.TryGetValue(iEvent.GetType(), out list))
            {
                return;
            }
            foreach (IHandler handler in list.ToArray())
            {
                if (list.Contains(handler))
                {
                    handler.OnEvent(iEvent);
                }
            }
        }
    }
}

// Files that write `using EventManager;` reach the handler interface by its short name.
namespace EventManager
{
    public interface IHandler : RALNEZO.EventManager.IHandler
    {
    }
}
