/*
 * Pooled response event carrying an error code, a context value and a single State record to the
 * handlers registered for this type. Execute notifies the handlers, then Init resets the scalar
 * fields and the State record in place before the object goes back to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetGuildBattleStateRes : IEvent
  {
    /// <summary>
    /// Holds a day id, dates, a battle type and numbered pairs of guild ids, names, levels,
    /// nations, win counts and points, all of which Init resets to zero or empty.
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

    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    /// <summary>
    /// There is one State object per event, reused on every reset rather than reallocated. To keep
    /// its values past Execute, handlers must copy its fields rather than keep the reference.
    /// </summary>
    public GetGuildBattleStateRes.State state = new GetGuildBattleStateRes.State();

    public GetGuildBattleStateRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleStateRes>>.Inst.limit = 0;

      type = 352;
      errorcode = 0;
      context = 0;
      // The reset is skipped only when state has been set to null, and the event then stays
      // without a State record.
      if (state != null) state.Init();
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGuildBattleStateRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleStateRes Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleStateRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleStateRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleStateRes), handler);
    }
  }
}
