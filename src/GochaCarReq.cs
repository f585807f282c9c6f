/*
 * Pooled request event carrying a user id, session id, context value, an id string and a gochatype
 * value to the handlers registered for this type. Its numeric fields are Int32, whereas the guild
 * and data events use Int64. Instance returns a reset object, and Execute notifies the handlers,
 * resets the fields and releases the object to the pool.
 */
using System;

namespace RALNEZO
{
  public class GochaCarReq : IEvent
  {
    public Int32 type;
    public String userid;
    public Int32 sessionid;
    public Int32 context;
    public String id;
    public Int32 gochatype;

    public GochaCarReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GochaCarReq>>.Inst.limit = 0;

      type = 177;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      id = String.Empty;
      gochatype = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GochaCarReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GochaCarReq Instance()
    {
      var evt = Singleton<SimplePool<GochaCarReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GochaCarReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GochaCarReq), handler);
    }
  }
}
