/*
 * Pooled request event carrying a user id, session id, context value and a day id to the handlers
 * registered for this type. Objects from Instance start at defaults: type 353 and every other
 * field zero or empty. Execute notifies the handlers, resets the fields and returns the object to
 * the pool.
 */
using System;

namespace RALNEZO
{
  public class GetGuildBattleSlotStateReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public Int64 dayid;

    public GetGuildBattleSlotStateReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGuildBattleSlotStateReq>>.Inst.limit = 0;

      type = 353;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      // Zero is the reset value, so a request sent without setting dayid carries zero.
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
      Singleton<SimplePool<GetGuildBattleSlotStateReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGuildBattleSlotStateReq Instance()
    {
      var evt = Singleton<SimplePool<GetGuildBattleSlotStateReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGuildBattleSlotStateReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGuildBattleSlotStateReq), handler);
    }
  }
}
