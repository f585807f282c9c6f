/*
 * Pooled response event carrying an error code, a context value, one Guild record and one
 * Guildmember record to the handlers registered for this type. Both records are allocated once
 * with the event and reset in place by Init. As a result, the Dispose call in Execute clears them
 * after the handlers have been notified and before the pool gets the object back.
 */
using System;

namespace RALNEZO
{
  public class GetMyGuildStateRes : IEvent
  {
    /// <summary>
    /// The outer Init runs this record's Init on each reset, which zeroes the numbers and empties
    /// the strings.
    /// </summary>
    public class Guild
    {
      public Int64 guildid;
      public Int64 cdate;
      public String guildname;
      public String introduce;
      public String notice;
      public Int64 level;
      public Int64 exp;
      public Int64 membercount;
      public Int64 avglevel;
      public String nation;
      public Int64 battletype;

      public void Init()
      {
        guildid = 0;
        cdate = 0;
        guildname = String.Empty;
        introduce = String.Empty;
        notice = String.Empty;
        level = 0;
        exp = 0;
        membercount = 0;
        avglevel = 0;
        nation = String.Empty;
        battletype = 0;
      }
    }

    /// <summary>
    /// A single member record with a user number, guild id, state, two dates and a character name,
    /// id and level. It is reset in place in the same way as Guild.
    /// </summary>
    public class Guildmember
    {
      public Int64 UserNo;
      public Int64 guildid;
      public Int64 state;
      public Int64 cdate;
      public Int64 lastdate;
      public String nickname;
      public String charid;
      public Int64 charlevel;

      public void Init()
      {
        UserNo = 0;
        guildid = 0;
        state = 0;
        cdate = 0;
        lastdate = 0;
        nickname = String.Empty;
        charid = String.Empty;
        charlevel = 0;
      }
    }

    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    public GetMyGuildStateRes.Guild guild = new GetMyGuildStateRes.Guild();
    public GetMyGuildStateRes.Guildmember guildmember = new GetMyGuildStateRes.Guildmember();

    public GetMyGuildStateRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetMyGuildStateRes>>.Inst.limit = 0;

      type = 332;
      errorcode = 0;
      context = 0;
      // Each record is reset only while it is non-null, so a record set to null from outside stays
      // null through every later reset.
      if (guild != null) guild.Init();
      if (guildmember != null) guildmember.Init();
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetMyGuildStateRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetMyGuildStateRes Instance()
    {
      var evt = Singleton<SimplePool<GetMyGuildStateRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetMyGuildStateRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetMyGuildStateRes), handler);
    }
  }
}
