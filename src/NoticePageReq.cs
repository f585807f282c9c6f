/*
 * Holds a notice page request as a pooled event; besides type it carries only userid, sessionid
 * and context. Callers fill a reset Instance, and Execute publishes it to the EventManager and
 * returns it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class NoticePageReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;

    public NoticePageReq() {}

    /// <summary>
    /// Always writes 281 into type. It also sets the pool's limit to 0 on every call, which affects
    /// the shared pool and not just this object.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<NoticePageReq>>.Inst.limit = 0;
      type = 281L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<NoticePageReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      NoticePageReq rp = Instance();
      rp.Execute();
    }

    public static NoticePageReq Instance() {
      NoticePageReq rp = Singleton<SimplePool<NoticePageReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(NoticePageReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(NoticePageReq), handler);
    }
  }
}
