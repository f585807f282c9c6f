/*
 * Holds login fields such as userid, store, push, appid and the client and OS versions as a pooled
 * event. The caller fills a fresh Instance, and Execute hands it to the EventManager before
 * resetting it and returning it to the pool.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;

  public class LoginReq : IEvent {
    public long type;
    public long context;
    public string userid;
    public long store;
    public string push;
    public string appid;
    public long clientver;
    public long osver;

    public LoginReq() {}

    /// <summary>
    /// type is reset to 111 on every Init, so a value written to it before Instance does not
    /// survive.
    /// </summary>
    public override void Init() {
      Singleton<SimplePool<LoginReq>>.Inst.limit = 0;
      type = 111L;
      context = 0L;
      userid = string.Empty;
      store = 0L;
      push = string.Empty;
      appid = string.Empty;
      clientver = 0L;
      osver = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<LoginReq>>.Inst.Release(this);
    }

    /// <summary>
    /// Sends an event with every field at its Init default, since nothing is filled between
    /// Instance and Execute.
    /// </summary>
    public static void EXECUTE() {
      LoginReq rp = Instance();
      rp.Execute();
    }

    public static LoginReq Instance() {
      LoginReq rp = Singleton<SimplePool<LoginReq>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(LoginReq), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(LoginReq), handler);
    }
  }
}
