/*
 * Pooled response event carrying an error code, a context value, a gid number, an id string and a
 * level to the handlers registered for this type, with all numbers as Int32. Execute notifies the
 * handlers, then resets every field to zero or empty and releases the object, so handlers must
 * read the fields during Notify.
 */
using System;

namespace RALNEZO
{
  public class GochaCarRes : IEvent
  {
    public Int32 type;
    public Int32 errorcode;
    public Int32 context;
    public Int32 gid;
    public String id;
    public Int32 level;

    public GochaCarRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GochaCarRes>>.Inst.limit = 0;

      type = 178;
      errorcode = 0;
      context = 0;
      gid = 0;
      id = String.Empty;
      level = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GochaCarRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GochaCarRes Instance()
    {
      var evt = Singleton<SimplePool<GochaCarRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GochaCarRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GochaCarRes), handler);
    }
  }
}
