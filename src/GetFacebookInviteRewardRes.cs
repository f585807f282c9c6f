/*
 * Pooled response event carrying an error code, context value and a reward string to the handlers
 * registered for this type. Execute notifies the handlers while the fields still hold their
 * values. Dispose then resets them through Init before the object goes back to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetFacebookInviteRewardRes : IEvent
  {
    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    public String reward;

    public GetFacebookInviteRewardRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetFacebookInviteRewardRes>>.Inst.limit = 0;

      type = 280;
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
      Singleton<SimplePool<GetFacebookInviteRewardRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetFacebookInviteRewardRes Instance()
    {
      var evt = Singleton<SimplePool<GetFacebookInviteRewardRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    /// <summary>
    /// Register and Unregister both key the handler by this class's Type, so each one pairs with
    /// the other for the same handler object.
    /// </summary>
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetFacebookInviteRewardRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetFacebookInviteRewardRes), handler);
    }
  }
}
