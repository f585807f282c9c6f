/*
 * Holds a pooled event that carries, besides type, just userid, sessionid and context. Instance
 * resets one, the caller fills it, and Execute publishes it to the EventManager, then resets and
 * releases it.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class PvpStartReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;

    public PvpStartReq() {}

    /// <summary>
    /// Always writes 313 into type and sets the shared pool's limit to 0 on every call.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<PvpStartReq>>.Inst.limit = 0;
      type = 313L;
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
      Singleton<SimplePool<PvpStartReq>>.Inst.Release(this);
    }

    /// <summary>
    /// Fires with every field at its default.
    /// </summary>
    public static void EXECUTE() {
      PvpStartReq rp = Instance();
      rp.Execute();
    }

    public static PvpStartReq Instance() {
      PvpStartReq rp = Singleton<SimplePool<PvpStartReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpStartReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpStartReq), handler);
    }
  }
}
