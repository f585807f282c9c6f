/*
 * Top frame UI showing the account's cash, mito and stamina, plus a title sprite for the current
 * lobby panel. It listens for lobby-button, scene-load and content-change events from Awake until
 * OnDestroy. Lobby actions switch the title sprite. The Finished0 load step and any MyAccount
 * content change redraw the counters through UpdateUI, which Start also calls when an account
 * exists.
 */
using UnityEngine;
using EventManager;

namespace RALNEZO
{
  public class MainFrameUIManager : MonoBehaviour, IHandler
  {
    public UISprite panelNameImage;

    public TweenNumber cash;
    public TweenNumber mito;
    public StaminaCon stamina;

    private UIPanel panel;

    void Awake()
    {
      Evaluation.ASSERT(cash);
      Evaluation.ASSERT(mito);
      Evaluation.ASSERT(stamina);
      Evaluation.ASSERT(panelNameImage);

      panel = GetComponent<UIPanel>();
      Evaluation.ASSERT(panel);
      // NGUI draws higher-depth panels above lower ones, so 40 sets where this frame stacks
      // against other UIPanels.
      panel.depth = 40;

      SceneLoadCompleted.Register(this);
      LobbyButtonEvent.Register(this);
      ContentChanged.Register(this);
    }

    void Start()
    {
      if (RALNEZO.Content.Instance.MyAccount.Inst == null)
        return;

      UpdateUI();
    }

    void OnDestroy()
    {
      SceneLoadCompleted.Unregister(this);
      LobbyButtonEvent.Unregister(this);
      ContentChanged.Unregister(this);
    }

    public void OnEvent(IEvent iEvent)
    {
      //UI 관련 타입별 이벤트라 분리--------------------------------------------
      if (typeof(LobbyButtonEvent) == iEvent.GetType())
      {
        LobbyButtonEvent evt = iEvent as LobbyButtonEvent;
        LobbyEventHandle(evt);

        return;
      }


      if (typeof(SceneLoadCompleted) == iEvent.GetType())
      {
        SceneLoadCompleted evt = iEvent as SceneLoadCompleted;

        // Only Finished0 redraws; other loading steps are ignored here.
        if (evt.step == Loading.Step.Finished0)
        {
          UpdateUI();
        }

        return;
      }

      if (typeof(ContentChanged) == iEvent.GetType())
      {
        ContentChanged evt = iEvent as ContentChanged;

        if (evt.contents != Define.Contents.MyAccount)
        {
          return;
        }

        UpdateUI();

        return;
      }
      //-----------------------------------------------------------------------------
    }

    private void UpdateUI()
    {
      RALNEZO.Content.Instance.MyAccount myAccount = RALNEZO.Content.Instance.MyAccount.Inst;
      if (myAccount == null)
        return;

      // cash's initialized flag gates Init for both counters. The first UpdateUI starts both from
      // 0, and later calls only Play the new amounts with 2.0f.
      if (cash.initialized == false)
      {
        cash.Init(0, string.Empty, string.Empty, true, true);
        mito.Init(0, string.Empty, string.Empty, true, true);
      }

      mito.Play(myAccount.stock.mito, 2.0f);
      cash.Play(myAccount.stock.cash, 2.0f);
      // The VIP level is passed along because StaminaCon uses it to shorten the recharge interval.
      stamina.Set(myAccount.stock.stamina, myAccount.stock.viplevel);
    }

    private void LobbyEventHandle(LobbyButtonEvent evt)
    {

      // Actions without a case fall to default and leave the current title sprite in place.
      switch (evt.action)
      {
        case Define.LobbyAction.ClosePanel:
          panelNameImage.spriteName = "00Title_Lobby";
          break;

        case Define.LobbyAction.StageOpen:
          panelNameImage.spriteName = "00Title_PlayStage";
          break;

        case Define.LobbyAction.BossOpen:
          panelNameImage.spriteName = "00Title_PlayBoss";
          break;

        case Define.LobbyAction.GarageOpen:
          panelNameImage.spriteName = "01Title_Garage";
          break;

        case Define.LobbyAction.ShopOpen:
          panelNameImage.spriteName = "02Title_Shop";
          break;

        case Define.LobbyAction.ManufactureOpen:
          panelNameImage.spriteName = "03Title_Manufacture";
          break;

        case Define.LobbyAction.RankOpen:
          panelNameImage.spriteName = "05Title_Rank";
          break;

        case Define.LobbyAction.AchieveOpen:
          panelNameImage.spriteName = "05Title_Achievement";
          break;

        case Define.LobbyAction.FriendOpen:
          panelNameImage.spriteName = "06Title_Friends";
          break;

        case Define.LobbyAction.OpenCrew:
          panelNameImage.spriteName = "07Title_Crew";
          break;

        default:
          break;
      }

    }

  }
}
