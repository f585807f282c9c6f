/*
 * Holds userid, sessionid, context and a checkpoint value as a pooled event published through the
 * EventManager. The caller fills a reset Instance before calling Execute.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class PvpEndReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long checkpoint;

    public PvpEndReq() {}

    /// <summary>
    /// Always writes 317 into type and zeroes checkpoint.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<PvpEndReq>>.Inst.limit = 0;
      type = 317L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      checkpoint = 0L;
    }

    public override void Dispose() {
      Init();
    }

    /// <summary>
    /// After Execute the object belongs to the pool again with its fields reset, so it must not be
    /// filled or executed a second time.
    /// </summary>
    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpEndReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpEndReq rp = Instance();
      rp.Execute();
    }

    public static PvpEndReq Instance() {
      PvpEndReq rp = Singleton<SimplePool<PvpEndReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpEndReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpEndReq), handler);
    }
  }
}
