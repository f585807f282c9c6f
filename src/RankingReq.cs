/*
 * Holds a ranking request as a pooled event for the EventManager: total, season and ranktype
 * alongside the session fields. Execute publishes it, then resets it and releases it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class RankingReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long total;
    public long season;
    public long ranktype;

    public RankingReq() {}

    /// <summary>
    /// Always writes 241 into type. total, season and ranktype reset to 0, so an unfilled request
    /// carries all three as 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<RankingReq>>.Inst.limit = 0;
      type = 241L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      total = 0L;
      season = 0L;
      ranktype = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<RankingReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      RankingReq rp = Instance();
      rp.Execute();
    }

    /// <summary>
    /// Create may return a recycled object, so Init is needed before use.
    /// </summary>
    public static RankingReq Instance() {
      RankingReq rp = Singleton<SimplePool<RankingReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(RankingReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(RankingReq), handler);
    }
  }
}
