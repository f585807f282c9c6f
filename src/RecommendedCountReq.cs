/*
 * Holds a pooled event that carries userid, sessionid and context besides type. A reset object
 * comes from Instance, the caller fills it, and Execute publishes it to the EventManager, resets
 * it and releases it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class RecommendedCountReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;

    public RecommendedCountReq() {}

    /// <summary>
    /// Always writes 291 into type, resets strings to empty and sets numbers to 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<RecommendedCountReq>>.Inst.limit = 0;
      type = 291L;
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
      Singleton<SimplePool<RecommendedCountReq>>.Inst.Release(this);
    }

    /// <summary>
    /// Publishes one event with every field at its default.
    /// </summary>
    public static void EXECUTE() {
      RecommendedCountReq rp = Instance();
      rp.Execute();
    }

    public static RecommendedCountReq Instance() {
      RecommendedCountReq rp = Singleton<SimplePool<RecommendedCountReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(RecommendedCountReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(RecommendedCountReq), handler);
    }
  }
}
