/*
 * Holds a notice page reply as three levels of nested lists. Each Noticearray entry has a title,
 * text, noticetype, url and a list of Rewards groups, and each Rewards group has a name and a list
 * of Reward records. The outer object is pooled and published through the EventManager. Resetting
 * it clears only the top list; the nested lists are cleared only when their own Init is called.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class NoticePageRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public List<Noticearray> noticearray = new List<Noticearray>();

    public NoticePageRes() {}

    public override void Init() {
      Singleton<SimplePool<NoticePageRes>>.Inst.limit = 0;
      type = 282L;
      errorcode = 0L;
      context = 0L;
      // Clear removes the Noticearray entries without resetting them, so entries held elsewhere
      // keep their data.
      noticearray.Clear();
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<NoticePageRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      NoticePageRes rp = Instance();
      rp.Execute();
    }

    public static NoticePageRes Instance() {
      NoticePageRes rp = Singleton<SimplePool<NoticePageRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(NoticePageRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(NoticePageRes), handler);
    }

    public class Noticearray {
      public string title;
      public string text;
      public long noticetype;
      public string url;
      public List<Rewards> rewards = new List<Rewards>();

      public Noticearray() {}

      public void Init() {
        title = string.Empty;
        text = string.Empty;
        noticetype = 0L;
        url = string.Empty;
        // Only empties this notice's rewards list. The Rewards groups it held are not reset.
        rewards.Clear();
      }
    }

    public class Rewards {
      public string rewardname;
      public List<Reward> reward = new List<Reward>();

      public Rewards() {}

      public void Init() {
        rewardname = string.Empty;
        reward.Clear();
      }
    }

    public class Reward {
      public long rewardtype;
      public long rewardvalue;
      public string rewardid;
      public string sendername;
      public string msgtext;
      public long optionval;

      public Reward() {}

      /// <summary>
      /// Strings are reset to empty rather than null, so readers get a non-null value after a
      /// reset.
      /// </summary>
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
