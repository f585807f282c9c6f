/*
 * Pooled response event that carries an error code, context value, data tag and data value to the
 * handlers registered for this type. Instance takes an object from the pool and resets it to
 * defaults. Execute notifies the handlers, then resets and releases the object, so a handler sees
 * the fields only while Notify runs.
 */
using System;

namespace RALNEZO
{
  public class GetDataRes : IEvent
  {
    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    public String datatag;
    public String datavalue;

    public GetDataRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetDataRes>>.Inst.limit = 0;

      type = 424;
      errorcode = 0;
      context = 0;
      datatag = String.Empty;
      datavalue = String.Empty;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      // Because the fields are cleared before Release, the pool receives the object already at its
      // defaults.
      Dispose();
      Singleton<SimplePool<GetDataRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetDataRes Instance()
    {
      var evt = Singleton<SimplePool<GetDataRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetDataRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetDataRes), handler);
    }
  }
}
