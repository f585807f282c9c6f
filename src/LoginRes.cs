/*
 * Holds a login reply's errorcode, sessionid, UserNo, nickname and nation as a pooled event passed
 * through the EventManager. Register and Unregister key a handler on typeof(LoginRes).
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class LoginRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public long sessionid;
    public long UserNo;
    public string nickname;
    public string nation;

    public LoginRes() {}

    public override void Init() {
      Singleton<SimplePool<LoginRes>>.Inst.limit = 0;
      type = 112L;
      errorcode = 0L;
      context = 0L;
      sessionid = 0L;
      UserNo = 0L;
      nickname = string.Empty;
      nation = string.Empty;
    }

    public override void Dispose() {
      Init();
    }

    /// <summary>
    /// Order matters here. Notify sees the filled fields, Dispose then resets them to defaults, and
    /// Release returns the object to the pool, so no reference to it should be used after Execute.
    /// </summary>
    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<LoginRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      LoginRes rp = Instance();
      rp.Execute();
    }

    public static LoginRes Instance() {
      LoginRes rp = Singleton<SimplePool<LoginRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(LoginRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(LoginRes), handler);
    }
  }
}
