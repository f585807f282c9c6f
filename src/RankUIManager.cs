/*
 * Runs the ranking panel. On start it requests the player's own user info and raises an opening
 * rank-button event chosen by ExtraData, which drives the list and the toggles. It closes the
 * panel on the ClosePanel action and opens the reward widget from its button. When the requested
 * user-info reply arrives, it raises an ability-bar update for the player's own account.
 */
namespace RALNEZO
{
  using UnityEngine;
  
  using static EventManager;
  using static Define;
  using Network;
  using Ext.Unity;

  public class RankUIManager : DCPanel
  {
    public GameObject rewardButton;
    public GameObject rewardWidget;

    private bool waiting = false;

    protected override void _Awake()
    {
      Evaluation.ASSERT(rewardButton);
      Evaluation.ASSERT(rewardWidget);

      UIEventListener.Get(rewardButton).onClick += OpenRewardInfo;
      // Hidden here so the widget appears only through the reward button; its own OnEnable
      // refreshes it each time it opens.
      rewardWidget.SetActive(false);

      RankButtonEvent.Register(this);
      ContentChanged.Register(this);
    }

    protected override void _Start()
    {
      // waiting marks that a user-info request is outstanding; without a network manager nothing
      // is requested.
      if (null != Zenbeto.Network.Manager.INST)
      {
        var userInfoReq = UserInfo2Req.Instance();
        userInfoReq.infouserno = Zenbeto.Network.Manager.INST.userNo;
        Proxy.Send(userInfoReq, false);
        waiting = true;
      }

      RankButtonEvent evt = RankButtonEvent.Instance();
      // ExtraData 1 opens the friend list, 2 opens the crew list, and any other value opens the
      // total list.
      switch (ExtraData)
      {
      case 1:
        evt.action = RankAction.FriendRank;
        break;
      case 2:
        evt.action = RankAction.CrewRank;
        break;
      default:
        evt.action = RankAction.TotalRank;
        break;
      }
      evt.Execute();
    }

    protected override void _OnDestroy()
    {
      RankButtonEvent.Unregister(this);
      ContentChanged.Unregister(this);
    }

    public override void OnEvent(IEvent iEvent)
    {
      base.OnEvent(iEvent);

      RankButtonEvent rankEvent = iEvent as RankButtonEvent;
      if (null != rankEvent)
      {
        if (rankEvent.action == RankAction.ClosePanel)
        {
          Close();
        }
        return;
      }

      ContentChanged content = iEvent as ContentChanged;
      if (null == content)
        return;

      UserInfo2Res res = content.triggerPacket as UserInfo2Res;
      if (null != res)
      {
        if (waiting) //!< 내 어카운트 정보인가? -- 무조건 이 처리를 타기때문에 반드시 프로필 보기에서만 처리하도록 추가한다.
        {
          // A user number of 0, or one equal to the player's own, counts as the player's reply.
          if (0 == res.info.UserNo || res.info.UserNo == Zenbeto.Network.Manager.INST.userNo)
          {
            UpdateAbilityBar updateAb = UpdateAbilityBar.Instance();
            updateAb.contents = Define.Contents.MyAccount;
            updateAb.page = Define.AbilityPage.RankMyAccount;
            updateAb.iContent = Content.Instance.MyAccount.Inst;
            updateAb.Execute();
          }
        }
        // Any UserInfo2Res clears waiting, so only the first reply after start can update the
        // ability bar.
        waiting = false;
      }
    }

    private void OpenRewardInfo(GameObject go)
    {
      rewardWidget.SetActive(true);
    }
  }
}
