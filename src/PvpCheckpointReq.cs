/*
 * Holds checkpoint, checktime and a list of Players entries, each with a UserNo and distance, sent
 * as a pooled event through the EventManager. The Players list is created once per object and
 * emptied on every reset.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class PvpCheckpointReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long checkpoint;
    public long checktime;
    public List<Players> players = new List<Players>();

    public PvpCheckpointReq() {}

    public override void Init() {
      Singleton<SimplePool<PvpCheckpointReq>>.Inst.limit = 0;
      type = 315L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      checkpoint = 0L;
      checktime = 0L;
      // Clear empties players but keeps the list object, and it does not reset the removed
      // entries.
      players.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpCheckpointReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpCheckpointReq rp = Instance();
      rp.Execute();
    }

    public static PvpCheckpointReq Instance() {
      PvpCheckpointReq rp = Singleton<SimplePool<PvpCheckpointReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpCheckpointReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpCheckpointReq), handler);
    }

    /// <summary>
    /// This Players carries only UserNo and distance. It is a separate type from
    /// PvpGetPlayersRes.Players.
    /// </summary>
    public class Players {
      public long UserNo;
      public long distance;

      public Players() {}

      public void Init() {
        UserNo = 0L;
        distance = 0L;
      }
    }
  }
}
