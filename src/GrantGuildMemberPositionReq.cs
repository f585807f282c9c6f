/*
 * Pooled request event carrying a user id, session id, context value, a member user number and a
 * position value to the handlers registered for this type. Instance returns a pooled object reset
 * to type 341, with every other field zero or empty. Once the fields are set, Execute notifies the
 * handlers, resets the fields and releases the object.
 */
using System;

namespace RALNEZO
{
  public class GrantGuildMemberPositionReq : IEvent
  {
    public Int64 type;
    public String userid;
    public Int64 sessionid;
    public Int64 context;
    public Int64 memberuserno;
    public Int64 position;

    public GrantGuildMemberPositionReq() { }

    public override void Init()
    {
      Singleton<SimplePool<GrantGuildMemberPositionReq>>.Inst.limit = 0;

      type = 341;
      userid = String.Empty;
      sessionid = 0;
      context = 0;
      memberuserno = 0;
      // Zero is the reset value, so a request sent without setting position carries zero.
      position = 0;
    }

    public override void Dispose() 
    { 
      Init();
    }

    public override void Execute()
    {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<GrantGuildMemberPositionReq>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
      var evt = Instance();
      evt.Execute();
    }

    public static GrantGuildMemberPositionReq Instance()
    {
      var evt = Singleton<SimplePool<GrantGuildMemberPositionReq>>.Inst.Create();
      evt.Init();
      return evt;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Register(typeof(GrantGuildMemberPositionReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
      Singleton<EventManager>.Inst.Unregister(typeof(GrantGuildMemberPositionReq), handler);
    }
  }
}
