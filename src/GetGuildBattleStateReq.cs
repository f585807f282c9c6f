/*
 * Pooled request event carrying a user id, session id, context value and a day id to the handlers
 * registered for this type. It has the same fields as the slot-state request but uses type 351.
 * Execute notifies the handlers, then resets the fields and releases the object, so the object
 * must not be reused after Execute returns.
 */
using System;

namespace RALNEZO
{
  public class GetGuildBattleStateReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public Int64 dayid;

    public GetGuildBattleStateReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleStateReq>>.Inst.limit = 0;

      type = 351;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      dayid = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGuildBattleStateReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleStateReq Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleStateReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleStateReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleStateReq), handler);
    }
  }
}
