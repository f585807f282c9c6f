/*
 * Pooled response event carrying an error code, a context value and a list of History records.
 * Each record holds a day id, dates, a battle type and numbered pairs of guild ids, names, levels,
 * nations, win counts and points. Execute notifies the registered handlers, then Init clears the
 * scalar fields and empties the list before the object returns to the pool.
 */
using System;
using System.Collections.Generic;

namespace RALNEZO
{
  public class GetGuildBattleHistoryRes : IEvent
  {
    /// <summary>
    /// Record type whose Init zeroes the numbers and empties the strings. The outer Init never
    /// calls it, because it removes records by clearing the list.
    /// </summary>
    public class History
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

    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    /// <summary>
    /// The list is created once with the object and is cleared on each reset rather than replaced,
    /// so the same instance lives as long as the event object.
    /// </summary>
    public List<GetGuildBattleHistoryRes.History> history = new List<GetGuildBattleHistoryRes.History>();

    public GetGuildBattleHistoryRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleHistoryRes>>.Inst.limit = 0;

      type = 362;
      errorcode = 0;
      context = 0;
      history.Clear();
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      // Handlers must copy any History entries they need during Notify, because this reset empties
      // the list.
      Dispose();
      Singleton<SimplePool<GetGuildBattleHistoryRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleHistoryRes Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleHistoryRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleHistoryRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleHistoryRes), handler);
    }
  }
}
