using RALNEZO;
using RALNEZO.Content.Instance;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The garage, opened in the lobby by its lobby button, over the cars the server's answers
    /// put in the bag (answers handed to the receivers as Proxy hands them).
    /// </summary>
    [Collection("Engine")]
    public class GarageTests
    {
        static void Answer(IEvent packet, IEvent request)
        {
            packet.trigger = request;
            packet.Execute();
        }

        /// <summary>The lobby with two cars owned, A (vivace) and B (winner), boarded on A.</summary>
        static void Lobby()
        {
            EngineLoop.Reset();
            TableTests.LoadTables();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Account>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Character>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Item>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Vehicle>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            new GameObject("LobbyUIRoot").AddComponent<LobbyUIRoot>();
            EngineLoop.Step();

            ListCarRes cars = ListCarRes.Instance();
            cars.car.Add(new ListCarRes.Car { gid = 601, id = "vivace", level = 3 });
            cars.car.Add(new ListCarRes.Car { gid = 602, id = "winner", level = 21 });
            Answer(cars, ListCarReq.Instance());

            UserInfoRes info = UserInfoRes.Instance();
            info.info.gold = 50000;
            info.info.curcar = 601;
            Answer(info, UserInfoReq.Instance());
        }

        static void OpenGarage()
        {
            GameObject go = new GameObject("GarageButton");
            go.AddComponent<BoxCollider>();
            go.AddComponent<LobbyButton>().action = Define.LobbyAction.GarageOpen;
            Assert.True(UICamera.Click(go));
            Assert.True(EngineLoop.RunUntil(() => null != GarageVehicleList.Inst && null != DCPanel.Current, 30));
            EngineLoop.Step(3);
        }

        [Fact]
        public void TheGarageListsTheCarsOwned()
        {
            Lobby();
            OpenGarage();

            Assert.Equal("(2 / 20)", GarageVehicleList.Inst.countLabel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
