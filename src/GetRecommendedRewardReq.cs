/*
 * Pooled request event carrying a user id, session id, context value and the id_cnt count to the
 * handlers registered for this type. It has the same fields as the invite reward request but uses
 * type 293. Instance gives a reset object, and Execute notifies the handlers, clears the fields
 * and returns the object to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetRecommendedRewardReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public Int64 id_cnt;

    public GetRecommendedRewardReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetRecommendedRewardReq>>.Inst.limit = 0;

      type = 293;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      // This is zero after every reset, so an unset id_cnt is sent as zero.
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
      Singleton<SimplePool<GetRecommendedRewardReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetRecommendedRewardReq Instance()
    {
      var evt = Singleton<SimplePool<GetRecommendedRewardReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetRecommendedRewardReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetRecommendedRewardReq), handler);
    }
  }
}
