/*
 * Holds only type, errorcode and context as a pooled event published through the EventManager. It
 * follows the same Instance, Execute and pool cycle as PvpCheckpointRes.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class PvpStartRes : IEvent {
    public long type;
    public long errorcode;
    public long context;

    public PvpStartRes() {}

    /// <summary>
    /// Always writes 314 into type and returns errorcode and context to 0.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<PvpStartRes>>.Inst.limit = 0;
      type = 314L;
      errorcode = 0L;
      context = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpStartRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpStartRes rp = Instance();
      rp.Execute();
    }

    public static PvpStartRes Instance() {
      PvpStartRes rp = Singleton<SimplePool<PvpStartRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    /// <summary>
    /// Handlers are keyed on typeof(PvpStartRes), so they are separate from those registered for
    /// PvpStartReq.
    /// </summary>
    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpStartRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpStartRes), handler);
    }
  }
}
