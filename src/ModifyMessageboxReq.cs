/*
 * Holds a messagebox change request (userid, sessionid, a gid and msgstate) as a pooled event.
 * Instance gives a reset object to fill, and Execute publishes it to the EventManager, then resets
 * and releases it.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class ModifyMessageboxReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long gid;
    public long msgstate;

    public ModifyMessageboxReq() {}

    /// <summary>
    /// Always writes 235 into type and zeroes gid and msgstate, so an unfilled request carries gid
    /// 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<ModifyMessageboxReq>>.Inst.limit = 0;
      type = 235L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      gid = 0L;
      msgstate = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<ModifyMessageboxReq>>.Inst.Release(this);
    }

    /// <summary>
    /// Publishes a request with every field at its default, since it fills nothing.
    /// </summary>
    public static void EXECUTE() {
      ModifyMessageboxReq rp = Instance();
      rp.Execute();
    }

    public static ModifyMessageboxReq Instance() {
      ModifyMessageboxReq rp = Singleton<SimplePool<ModifyMessageboxReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(ModifyMessageboxReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(ModifyMessageboxReq), handler);
    }
  }
}
