/*
 * Pooled response event carrying an error code, a context value, a single tag and value, and a
 * list of tag and value pairs to the handlers registered for this type. Execute notifies the
 * handlers, then resets every field and empties the list before releasing the object to the pool.
 */
using System;
using System.Collections.Generic;

namespace RALNEZO
{
  public class GetGMSettingRes : IEvent
  {
    /// <summary>
    /// One tag and value pair. Its Init sets both strings back to empty, but the outer Init removes
    /// the pairs by clearing the list and does not call it.
    /// </summary>
    public class Valuelist
    {
      public String tag2;
      public String value2;

      public void Init()
      {
        tag2 = String.Empty;
        value2 = String.Empty;
      }
    }

    public Int64 type;
    public Int64 errorcode;
    public Int64 context;
    public String tag;
    public String value;
    public List<GetGMSettingRes.Valuelist> valuelist = new List<GetGMSettingRes.Valuelist>();

    public GetGMSettingRes() { }

    public override void Init()
    {
      Singleton<SimplePool<GetGMSettingRes>>.Inst.limit = 0;

      type = 512;
      errorcode = 0;
      context = 0;
      tag = String.Empty;
      value = String.Empty;
      // Clear keeps the same list instance, so a handler that kept a reference to valuelist sees
      // it emptied after Execute.
      valuelist.Clear();
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetGMSettingRes>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GetGMSettingRes Instance()
    {
      var evt = Singleton<SimplePool<GetGMSettingRes>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetGMSettingRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetGMSettingRes), handler);
    }
  }
}
