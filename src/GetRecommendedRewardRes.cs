/*
 * Pooled response event carrying an error code, a context value and a reward string to the
 * handlers registered for this type. It is shaped like the invite reward response but uses type
 * 294. Execute notifies the handlers, then Dispose calls Init, which empties the reward string
 * before the object is released to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetRecommendedRewardRes : IEvent
  {
    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    public String reward;

    public GetRecommendedRewardRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetRecommendedRewardRes>>.Inst.limit = 0;

      type = 294;
      errorcode = 0;
      context = 0;
      reward = String.Empty;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      // Release comes after the reset, so the pool receives the object already cleared of this
      // response's data.
      Singleton<SimplePool<GetRecommendedRewardRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetRecommendedRewardRes Instance()
    {
      var evt = Singleton<SimplePool<GetRecommendedRewardRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetRecommendedRewardRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetRecommendedRewardRes), handler);
    }
  }
}
