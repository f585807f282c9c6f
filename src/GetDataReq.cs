/*
 * Pooled request event that carries a user id, session id, context value and data tag to the
 * handlers the event manager holds for this type. Instance takes an object from the pool and
 * resets it, and the caller then fills the fields. Execute notifies the handlers, resets the
 * fields and passes the object back to the pool.
 */
using System;

namespace RALNEZO
{
  public class GetDataReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public String datatag;

    public GetDataReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetDataReq>>.Inst.limit = 0;

      // This is set on every reset, so after Dispose type is 423 again rather than zero.
      type = 423;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      datatag = String.Empty;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetDataReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetDataReq Instance()
    {
      var evt = Singleton<SimplePool<GetDataReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetDataReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetDataReq), handler);
    }
  }
}
