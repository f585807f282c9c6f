/*
 * Holds errorcode, context and a list of Reward records as a pooled event for the EventManager.
 * The reward list is allocated once per object and emptied on each reset, so it holds entries only
 * until Execute finishes.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class PvpEndRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public List<Reward> reward = new List<Reward>();

    public PvpEndRes() {}

    public override void Init() {
      Singleton<SimplePool<PvpEndRes>>.Inst.limit = 0;
      type = 318L;
      errorcode = 0L;
      context = 0L;
      // Clear leaves the removed Reward objects untouched; only the list is emptied.
      reward.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<PvpEndRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      PvpEndRes rp = Instance();
      rp.Execute();
    }

    public static PvpEndRes Instance() {
      PvpEndRes rp = Singleton<SimplePool<PvpEndRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(PvpEndRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(PvpEndRes), handler);
    }

    /// <summary>
    /// Has the same fields as NoticePageRes.Reward but is a separate nested type, so values are not
    /// interchangeable without copying.
    /// </summary>
    public class Reward {
      public long rewardtype;
      public long rewardvalue;
      public string rewardid;
      public string sendername;
      public string msgtext;
      public long optionval;

      public Reward() {}

      public void Init() {
        rewardtype = 0L;
        rewardvalue = 0L;
        rewardid = string.Empty;
        sendername = string.Empty;
        msgtext = string.Empty;
        optionval = 0L;
      }
    }
  }
}
