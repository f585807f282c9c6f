/*
 * Pooled request event carrying a user id, session id, context value and a setting tag to the
 * handlers registered for this type. Instance returns a pooled object that Init has reset. The
 * caller sets the fields and calls Execute, which notifies the handlers, clears the fields and
 * releases the object, so the caller must not use the object afterwards.
 */
using System;

namespace RALNEZO
{
  public class GetGMSettingReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public String tag;

    public GetGMSettingReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGMSettingReq>>.Inst.limit = 0;

      type = 511;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      tag = String.Empty;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGMSettingReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGMSettingReq Instance()
    {
      var evt = Singleton<SimplePool<GetGMSettingReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGMSettingReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGMSettingReq), handler);
    }
  }
}
