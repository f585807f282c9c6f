/*
 * Pooled response event carrying an error code, a context value, one State record and two lists of
 * per-slot entries, guild1 and guild2. Execute notifies the handlers while these hold data. Init
 * then resets the State record in place and empties both lists before the object returns to the
 * pool. The State object is made once per event and reused, while list entries are dropped rather
 * than reset.
 */
using System;
using System.Collections.Generic;

namespace RALNEZO
{
  public class GetGuildBattleSlotStateRes : IEvent
  {
    /// <summary>
    /// Holds a day id, dates, a battle type and numbered pairs of guild ids, names, levels,
    /// nations, win counts and points. The outer Init calls its Init on every reset.
    /// </summary>
    public class State
    {
      public Int64 dayid;
      public Int64 cdate;
      public Int64 startdate;
      public Int64 enddate;
      public Int64 matched;
      public Int64 battletype;
      public Int64 guildid1;
      public Int64 guildid2;
      public Int64 winner;
      public Int64 wincount1;
      public Int64 wincount2;
      public Int64 getpoint1;
      public Int64 getpoint2;
      public String guildname1;
      public String guildname2;
      public Int64 level1;
      public Int64 level2;
      public String nation1;
      public String nation2;

      public void Init()
      {
        dayid = 0;
        cdate = 0;
        startdate = 0;
        enddate = 0;
        matched = 0;
        battletype = 0;
        guildid1 = 0;
        guildid2 = 0;
        winner = 0;
        wincount1 = 0;
        wincount2 = 0;
        getpoint1 = 0;
        getpoint2 = 0;
        guildname1 = String.Empty;
        guildname2 = String.Empty;
        level1 = 0;
        level2 = 0;
        nation1 = String.Empty;
        nation2 = String.Empty;
      }
    }

    /// <summary>
    /// Per-slot entry holding a day, guild id, slot, mode, user number, start date, result and
    /// points, plus a character name, id and level. Guild2 declares the same fields with the same
    /// Init, but C# treats the two types as distinct, so one cannot be added to the other's list.
    /// </summary>
    public class Guild1
    {
      public Int64 dayid;
      public Int64 guildid;
      public Int64 slot;
      public Int64 mode;
      public Int64 UserNo;
      public Int64 startdate;
      public Int64 resultpoint;
      public Int64 winner;
      public Int64 getpoint;
      public String nickname;
      public String charid;
      public Int64 charlevel;

      public void Init()
      {
        dayid = 0;
        guildid = 0;
        slot = 0;
        mode = 0;
        UserNo = 0;
        startdate = 0;
        resultpoint = 0;
        winner = 0;
        getpoint = 0;
        nickname = String.Empty;
        charid = String.Empty;
        charlevel = 0;
      }
    }

    public class Guild2
    {
      public Int64 dayid;
      public Int64 guildid;
      public Int64 slot;
      public Int64 mode;
      public Int64 UserNo;
      public Int64 startdate;
      public Int64 resultpoint;
      public Int64 winner;
      public Int64 getpoint;
      public String nickname;
      public String charid;
      public Int64 charlevel;

      public void Init()
      {
        dayid = 0;
        guildid = 0;
        slot = 0;
        mode = 0;
        UserNo = 0;
        startdate = 0;
        resultpoint = 0;
        winner = 0;
        getpoint = 0;
        nickname = String.Empty;
        charid = String.Empty;
        charlevel = 0;
      }
    }

    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    /// <summary>
    /// This object is allocated once by the field initializer. Init resets its fields instead of
    /// replacing it, so a handler that holds this reference sees zeros after Execute.
    /// </summary>
    public GetGuildBattleSlotStateRes.State state = new GetGuildBattleSlotStateRes.State();
    public List<GetGuildBattleSlotStateRes.Guild1> guild1 = new List<GetGuildBattleSlotStateRes.Guild1>();
    public List<GetGuildBattleSlotStateRes.Guild2> guild2 = new List<GetGuildBattleSlotStateRes.Guild2>();

    public GetGuildBattleSlotStateRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleSlotStateRes>>.Inst.limit = 0;

      type = 354;
      errorcode = 0;
      context = 0;
      // The reset is skipped only if state was set to null from outside, and in that case Init
      // leaves it null.
      if (state != null) state.Init();
      // Entries are removed rather than reset, so the Init methods of Guild1 and Guild2 are not
      // called here.
      guild1.Clear();
      guild2.Clear();
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGuildBattleSlotStateRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleSlotStateRes Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleSlotStateRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleSlotStateRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleSlotStateRes), handler);
    }
  }
}
