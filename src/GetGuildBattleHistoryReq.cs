/*
 * Pooled request event carrying only a user id, session id and context value to the handlers
 * registered for this type. Instance hands out a reset object from the pool. Execute runs Notify,
 * Dispose and Release in that order, so the fields are valid while handlers run and are cleared
 * before the object goes back to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetGuildBattleHistoryReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;

    public GetGuildBattleHistoryReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleHistoryReq>>.Inst.limit = 0;

      type = 361;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGuildBattleHistoryReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleHistoryReq Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleHistoryReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleHistoryReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleHistoryReq), handler);
    }
  }
}
