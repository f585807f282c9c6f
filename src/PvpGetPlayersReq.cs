/*
 * Holds a request for PvP players as a pooled event published through the EventManager: roomsize,
 * mapid and checktimeinterval alongside the session fields. Execute publishes, resets and recycles
 * it.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class PvpGetPlayersReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long roomsize;
    public string mapid;
    public long checktimeinterval;

    public PvpGetPlayersReq() {}

    /// <summary>
    /// Always writes 311 into type. roomsize, mapid and checktimeinterval reset to 0 or empty, so a
    /// request sent unfilled carries those defaults.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<PvpGetPlayersReq>>.Inst.limit = 0;
      type = 311L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      roomsize = 0L;
      mapid = string.Empty;
      checktimeinterval = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpGetPlayersReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpGetPlayersReq rp = Instance();
      rp.Execute();
    }

    /// <summary>
    /// Init after Create clears whatever a previous use left in the recycled object.
    /// </summary>
    public static PvpGetPlayersReq Instance() {
      PvpGetPlayersReq rp = Singleton<SimplePool<PvpGetPlayersReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpGetPlayersReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpGetPlayersReq), handler);
    }
  }
}
