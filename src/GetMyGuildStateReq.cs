/*
 * Pooled request event carrying only a user id, session id and context value to the handlers
 * registered for this type. Instance hands out a pooled object already reset to type 331, with an
 * empty user id and zero session and context. Execute notifies the handlers, then resets and
 * releases the object.
 */
using System;

namespace RALNEZO
{
  public class GetMyGuildStateReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;

    public GetMyGuildStateReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GetMyGuildStateReq>>.Inst.limit = 0;

      type = 331;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GetMyGuildStateReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      // The object made here is never returned to the caller, so this path can only send default
      // values.
      evt.Execute();
    }

    public static GetMyGuildStateReq Instance()
    {
      var evt = Singleton<SimplePool<GetMyGuildStateReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GetMyGuildStateReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GetMyGuildStateReq), handler);
    }
  }
}
