/*
 * Carries a list of Stage entries with type, errorcode and context through the EventManager,
 * reusing instances from a shared SimplePool. Instance fetches and resets one, the caller fills
 * it, and Execute notifies the manager, resets the object and releases it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class ListStageRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public List<Stage> stage = new List<Stage>();

    public ListStageRes() {}

    /// <summary>
    /// Always writes 212 into type. stage.Clear empties the list but keeps the same List object, so
    /// anything holding that list sees it empty.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<ListStageRes>>.Inst.limit = 0;
      type = 212L;
      errorcode = 0L;
      context = 0L;
      stage.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<ListStageRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      ListStageRes rp = Instance();
      rp.Execute();
    }

    public static ListStageRes Instance() {
      // Create may hand back a recycled object, so Init wipes whatever it held from its last use.
      ListStageRes rp = Singleton<SimplePool<ListStageRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(ListStageRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(ListStageRes), handler);
    }

    public class Stage {
      public string id;
      public long state;
      public string param;
      public long cdate;

      public Stage() {}

      public void Init() {
        id = string.Empty;
        state = 0L;
        param = string.Empty;
        cdate = 0L;
      }
    }
  }
}
