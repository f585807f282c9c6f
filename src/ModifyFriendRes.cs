/*
 * Holds a friend change reply with errorcode, userno, operation and one nested Friend record,
 * pooled and published through the EventManager. Init resets the Friend object in place rather
 * than replacing it, so it lives as long as the pooled ModifyFriendRes.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class ModifyFriendRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public long userno;
    public long operation;
    public Friend friend = new Friend();

    public ModifyFriendRes() {}

    public override void Init() {
      Singleton<SimplePool<ModifyFriendRes>>.Inst.limit = 0;
      type = 158L;
      errorcode = 0L;
      context = 0L;
      userno = 0L;
      operation = 0L;

      // friend is public, so a caller could set it to null. The guard then skips the reset instead
      // of throwing, and friend stays null on reuse.
      if ( friend != null ) {
        friend.Init();
      }
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<ModifyFriendRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      ModifyFriendRes rp = Instance();
      rp.Execute();
    }

    public static ModifyFriendRes Instance() {
      ModifyFriendRes rp = Singleton<SimplePool<ModifyFriendRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(ModifyFriendRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(ModifyFriendRes), handler);
    }

    public class Friend {
      public long FriendUserNo;
      public long state;
      public string nickname;
      public string memo;

      public Friend() {}

      public void Init() {
        FriendUserNo = 0L;
        state = 0L;
        nickname = string.Empty;
        memo = string.Empty;
      }
    }
  }
}
