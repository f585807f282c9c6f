/*
 * Holds a list of Players entries with errorcode and context as a pooled event for the
 * EventManager. Each Players record gives one player's UserNo, nickname, character and car ids and
 * levels, equipment strings, distance, rank and facebookid. The list is reused across pool cycles
 * and emptied by Init.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class PvpGetPlayersRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public List<Players> players = new List<Players>();

    public PvpGetPlayersRes() {}

    public override void Init() {
      Singleton<SimplePool<PvpGetPlayersRes>>.Inst.limit = 0;
      type = 312L;
      errorcode = 0L;
      context = 0L;
      // Clear drops entries without calling their Init. The list object is kept for reuse.
      players.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpGetPlayersRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpGetPlayersRes rp = Instance();
      rp.Execute();
    }

    public static PvpGetPlayersRes Instance() {
      PvpGetPlayersRes rp = Singleton<SimplePool<PvpGetPlayersRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpGetPlayersRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpGetPlayersRes), handler);
    }

    public class Players {
      public long UserNo;
      public string nickname;
      public string charid;
      public long charlevel;
      public string carid;
      public long carlevel;
      /// <summary>
      /// equipitems and equipitemcolors are held as single strings, not lists, and Init resets each
      /// to empty.
      /// </summary>
      public string equipitems;
      public string equipitemcolors;
      public long distance;
      public long rank;
      public string facebookid;

      public Players() {}

      /// <summary>
      /// Resets every field of this player record. It runs only when a caller invokes it; the outer
      /// Init does not call it.
      /// </summary>
      public void Init() {
        UserNo = 0L;
        nickname = string.Empty;
        charid = string.Empty;
        charlevel = 0L;
        carid = string.Empty;
        carlevel = 0L;
        equipitems = string.Empty;
        equipitemcolors = string.Empty;
        distance = 0L;
        rank = 0L;
        facebookid = string.Empty;
      }
    }
  }
}
