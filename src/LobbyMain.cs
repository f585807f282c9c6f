/*
 * Lobby main panel that keeps the character and vehicle ability bars and the garage 3D view up to
 * date. It listens for scene-load, content-change and lobby-button events from _Awake until
 * _OnDestroy, which also releases the garage render texture. Each update takes an event from its
 * static Instance(), fills its fields and calls Execute. OnPanelVisible rebuilds the vehicle view
 * and its bar and attempts the rate-us and attendance popups. It runs in _Start and again whenever
 * a lobby button reports ClosePanel.
 */
using UnityEngine;
using EventManager;

namespace RALNEZO
{
  public class LobbyMain : DCPanel
  {
    public UITexture garageRenTex;

    protected override void _Awake()
    {
      SceneLoadCompleted.Register(this);
      ContentChanged.Register(this);
      LobbyButtonEvent.Register(this);

      // The tutorial loads its step before this panel's attendance window closes (DailyAttendState).
      Singleton<TutorialProcess>.Inst.Init();
    }

    protected override void _Start()
    {
      OnPanelVisible();

    }

    protected override void _OnDestroy()
    {
      SceneLoadCompleted.Unregister(this);
      ContentChanged.Unregister(this);
      LobbyButtonEvent.Unregister(this);

      Utility.ReleaseInnerTexture(garageRenTex, this.name);
    }

    public override void OnEvent(IEvent iEvent)
    {
      // The exact type comparison means subclasses of SceneLoadCompleted do not match here, unlike
      // the is check on LobbyButtonEvent below.
      if (typeof(SceneLoadCompleted) == iEvent.GetType())
      {
        SceneLoadCompleted evt = iEvent as SceneLoadCompleted;

        // Every scene-load step refreshes both bars from the current account, character first,
        // then vehicle.
        UpdateAbilityBar gaugePkt = UpdateAbilityBar.Instance();
        gaugePkt.page = Define.AbilityPage.LobbyMainCharacter;
        gaugePkt.contents = Define.Contents.Character;
        gaugePkt.iContent = RALNEZO.Content.Instance.MyAccount.Inst.character;
        gaugePkt.Execute();
        UpdateAbilityBar gaugePkt2 = UpdateAbilityBar.Instance();
        gaugePkt2.page = Define.AbilityPage.LobbyMainVehicle;
        gaugePkt2.contents = Define.Contents.Vehicle;
        gaugePkt2.iContent = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
        gaugePkt2.Execute();

        //메세지 박스는 여러 분기에서 필요하므로 로비에 들어온 시점에서 요청하는 것으로 결정함 
        if (evt.step == Loading.Step.Finished1)
        {
          Network.Proxy.Send(ListMessageboxReq.Instance(), false);
          // The popup ads that the CDN's ad list names come up as the lobby is entered.
          ADPopupPanel.OpenAll();
        }
      }
      else if (typeof(ContentChanged) == iEvent.GetType())
      {
        ContentChanged evt = iEvent as ContentChanged;

        // Content changes use MainCharacter and MainVehicle as bar contents, where scene load uses
        // Character and Vehicle, and pass the event's own content through.
        if (evt.contents == Define.Contents.Character)
        {
          UpdateAbilityBar gaugePkt = UpdateAbilityBar.Instance();
          gaugePkt.page = Define.AbilityPage.LobbyMainCharacter;
          gaugePkt.contents = Define.Contents.MainCharacter;
          gaugePkt.iContent = evt.iContent;

          gaugePkt.Execute();
        }
        else if (evt.contents == Define.Contents.Vehicle)
        {
          UpdateAbilityBar gaugePkt = UpdateAbilityBar.Instance();
          gaugePkt.page = Define.AbilityPage.LobbyMainVehicle;
          gaugePkt.contents = Define.Contents.MainVehicle;
          gaugePkt.iContent = evt.iContent;

          gaugePkt.Execute();
        }
        else if (Define.Contents.MyAccount == evt.contents)
        {
          // Account changes triggered by a StartStageRes leave OnEvent here, so the bar is not
          // redrawn for them.
          if (evt.triggerPacket is StartStageRes) {
            return;
          }

          // Account changes are drawn on the character bar page.
          UpdateAbilityBar gaugePkt = UpdateAbilityBar.Instance();
          gaugePkt.page = Define.AbilityPage.LobbyMainCharacter;
          gaugePkt.contents = Define.Contents.MyAccount;
          gaugePkt.iContent = evt.iContent;

          gaugePkt.Execute();
        }
      }
      else if (iEvent is LobbyButtonEvent)
      {
        LobbyButtonEvent evt = iEvent as LobbyButtonEvent;

        // A ClosePanel from any lobby button re-runs OnPanelVisible, rebuilding the garage view
        // and vehicle bar.
        if (evt.action == Define.LobbyAction.ClosePanel)
        {
          this.OnPanelVisible();
        }
      }
    }

    public override void OnPanelVisible()
    {
      // Order is vehicle creation, then its ability bar, then the 3D view bound to garageRenTex.
      GarageInfoEvent evtV = GarageInfoEvent.Instance();
      evtV.page = Define.AbilityPage.LobbyMainVehicle;
      evtV.action = Define.GarageInfoEvent.CreateVehicle;
      evtV.content = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
      evtV.Execute();

      UpdateAbilityBar gaugePktV = UpdateAbilityBar.Instance();
      gaugePktV.page = Define.AbilityPage.LobbyMainVehicle;
      gaugePktV.contents = Define.Contents.Vehicle;
      gaugePktV.iContent = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
      gaugePktV.Execute();


      Update3DView pkt = Update3DView.Instance();
      pkt.uiTexture = garageRenTex;
      pkt.once = false;
      pkt.page = Define.AbilityPage.LobbyMainVehicle;
      // The type string includes the namespace, for example "RALNEZO.LobbyMain".
      pkt.user = this.GetType().ToString();
      pkt.Execute();

      // Both popups are attempted each time this runs, including every ClosePanel return.
      RateUs.TryOpen();
      AttendUIManager.TryOpen();
    }


  }
}
