/*
 * Holds a notification reply with the same eventtype, title, text, sparam and nparam fields as
 * NotifyEventReq but no userid. It is pooled and published through the EventManager.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class NotifyEventRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public long eventtype;
    public string title;
    public string text;
    public string sparam;
    public long nparam;

    public NotifyEventRes() {}

    /// <summary>
    /// Always writes 402 into type and resets strings to empty and numbers to 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<NotifyEventRes>>.Inst.limit = 0;
      type = 402L;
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

    /// <summary>
    /// Handlers see the filled fields only during Notify. Dispose then wipes them, and Release
    /// hands the object to the pool for reuse.
    /// </summary>
    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<NotifyEventRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      NotifyEventRes rp = Instance();
      rp.Execute();
    }

    public static NotifyEventRes Instance() {
      NotifyEventRes rp = Singleton<SimplePool<NotifyEventRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(NotifyEventRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(NotifyEventRes), handler);
    }
  }
}
