/*
 * Holds only type, errorcode and context as a pooled event. Instance resets one, and Execute
 * publishes it to the EventManager, then resets it and releases it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class PvpCheckpointRes : IEvent {
    public long type;
    public long errorcode;
    public long context;

    public PvpCheckpointRes() {}

    /// <summary>
    /// Always writes 316 into type. errorcode and context return to 0 on each reuse.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<PvpCheckpointRes>>.Inst.limit = 0;
      type = 316L;
      errorcode = 0L;
      context = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpCheckpointRes>>.Inst.Release(this);
    }

    /// <summary>
    /// Publishes a reply whose fields are all at their Init defaults.
    /// </summary>
    public static void EXECUTE() {
      PvpCheckpointRes rp = Instance();
      rp.Execute();
    }

    public static PvpCheckpointRes Instance() {
      PvpCheckpointRes rp = Singleton<SimplePool<PvpCheckpointRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpCheckpointRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpCheckpointRes), handler);
    }
  }
}
