/*
 * Holds an event notification as a pooled event for the EventManager: userid, errorcode,
 * eventtype, title, text, a string parameter and a numeric parameter. Instance gives a reset
 * object, the caller fills it, and Execute publishes, resets and releases it.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class NotifyEventReq : IEvent {
    public long type;
    public string userid;
    public long errorcode;
    public long context;
    public long eventtype;
    public string title;
    public string text;
    public string sparam;
    public long nparam;

    public NotifyEventReq() {}

    /// <summary>
    /// Always writes 401 into type. Unlike the other request classes in this set, it also carries
    /// an errorcode, which is reset to 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<NotifyEventReq>>.Inst.limit = 0;
      type = 401L;
      userid = string.Empty;
      errorcode = 0L;
      context = 0L;
      eventtype = 0L;
      title = string.Empty;
      text = string.Empty;
      sparam = string.Empty;
      nparam = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<NotifyEventReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      NotifyEventReq rp = Instance();
      rp.Execute();
    }

    public static NotifyEventReq Instance() {
      NotifyEventReq rp = Singleton<SimplePool<NotifyEventReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(NotifyEventReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(NotifyEventReq), handler);
    }
  }
}
