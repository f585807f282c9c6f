/*
 * Holds a ranking reply: errorcode, total, season, ranktype, updatetime and a list of Ranking
 * rows, each with a season id, type, rank, UserNo, score and player details. The object is pooled
 * and published through the EventManager, and its list is created once and emptied on each reset.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class RankingRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public long total;
    public long season;
    public long ranktype;
    public long updatetime;
    public List<Ranking> ranking = new List<Ranking>();

    public RankingRes() {}

    public override void Init() {
      Singleton<SimplePool<RankingRes>>.Inst.limit = 0;
      type = 242L;
      errorcode = 0L;
      context = 0L;
      total = 0L;
      season = 0L;
      ranktype = 0L;
      updatetime = 0L;
      // Clear removes the rows without resetting them, and the list object stays the same.
      ranking.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<RankingRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      RankingRes rp = Instance();
      rp.Execute();
    }

    public static RankingRes Instance() {
      RankingRes rp = Singleton<SimplePool<RankingRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(RankingRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(RankingRes), handler);
    }

    public class Ranking {
      public long seasonid;
      /// <summary>
      /// This type field belongs to each Ranking row. It is separate from the outer
      /// RankingRes.type, which Init sets to 242.
      /// </summary>
      public long type;
      public long rank;
      public long UserNo;
      public long score;
      public string nickname;
      public string charid;
      public long charlevel;
      public string facebookid;
      public string nation;

      public Ranking() {}

      /// <summary>
      /// Resets one row; the outer Init does not call it.
      /// </summary>
      public void Init() {
        seasonid = 0L;
        type = 0L;
        rank = 0L;
        UserNo = 0L;
        score = 0L;
        nickname = string.Empty;
        charid = string.Empty;
        charlevel = 0L;
        facebookid = string.Empty;
        nation = string.Empty;
      }
    }
  }
}
