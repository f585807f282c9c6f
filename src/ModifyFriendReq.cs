/*
 * Holds a friend change request as a pooled event for the EventManager: userid, sessionid, a
 * target userno, an operation value and a memo. Instance supplies a reset object, and Execute
 * publishes and recycles it.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class ModifyFriendReq : IEvent {
    public long type;
    public string userid;
    public long sessionid;
    public long context;
    public long userno;
    public long operation;
    public string memo;

    public ModifyFriendReq() {}

    /// <summary>
    /// Sets the shared pool's limit to 0 on each call and type to 157. All strings become empty
    /// rather than null.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<ModifyFriendReq>>.Inst.limit = 0;
      type = 157L;
      userid = string.Empty;
      sessionid = 0L;
      context = 0L;
      userno = 0L;
      operation = 0L;
      memo = string.Empty;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<ModifyFriendReq>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      ModifyFriendReq rp = Instance();
      rp.Execute();
    }

    public static ModifyFriendReq Instance() {
      // Create may return an object used before, which is why Init follows it.
      ModifyFriendReq rp = Singleton<SimplePool<ModifyFriendReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(ModifyFriendReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(ModifyFriendReq), handler);
    }
  }
}
