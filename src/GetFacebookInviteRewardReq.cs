/*
 * Pooled request event carrying a user id, session id, context value and the id_cnt count to the
 * handlers registered for this type. Objects come from Instance already reset. Execute hands them
 * to the event manager, resets them and returns them to the pool, in that order.
 */
using System;

namespace RALNEZO
{
  public class GetFacebookInviteRewardReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public Int64 id_cnt;

    public GetFacebookInviteRewardReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetFacebookInviteRewardReq>>.Inst.limit = 0;

      type = 279;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      id_cnt = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetFacebookInviteRewardReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      // EXECUTE sends a freshly reset object, so handlers see type 279 and every other field at
      // zero or empty.
      var evt = Instance();
      evt.Execute();
    }

    public static GetFacebookInviteRewardReq Instance()
    {
      var evt = Singleton<SimplePool<GetFacebookInviteRewardReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetFacebookInviteRewardReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetFacebookInviteRewardReq), handler);
    }
  }
}
