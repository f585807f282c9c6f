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

        /// <summary>The lobby with two cars owned, A (vivace) and B (falcon), boarded on A.</summary>
        static void Lobby()
        {
            EngineLoop.Reset();
            TableTests.LoadTables();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            // The network proxy: its receivers and the network manager (not connected: the
            // requests the screens send wait in its queue; the answers are handed in here).
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            LoginTests.LobbyRootAlone();
            EngineLoop.Step();

            ListCarRes cars = ListCarRes.Instance();
            cars.car.Add(new ListCarRes.Car { gid = 601, id = "vivace", level = 3 });
            cars.car.Add(new ListCarRes.Car { gid = 602, id = "falcon", level = 41 });
            Answer(cars, ListCarReq.Instance());

            ListCharacterRes characters = ListCharacterRes.Instance();
            characters.character.Add(new ListCharacterRes.Character { id = "Miki", level = 1, exp = 0 });
            Answer(characters, ListCharacterReq.Instance());

            UserInfoRes info = UserInfoRes.Instance();
            info.info.gold = 50000;
            info.info.diamond = 500;
            info.info.curcharacter = "Miki";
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

        /// <summary>The requests the screens hand the network manager.</summary>
        class Sent : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<IEvent> requests = new System.Collections.Generic.List<IEvent>();

            public void OnEvent(IEvent iEvent)
            {
                requests.Add((iEvent as SendPacketEvent).trigger);
            }
        }

        /// <summary>The car sub-panel, by the garage's car tab, with car <paramref name="gid"/> picked in the list.</summary>
        static void PickCar(long gid)
        {
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find("CarTab").gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != SubPanel.Current && SubPanel.Current is GarageCar && SubPanel.Current.IsVisible, 30));
            SynthVehicleKey key = System.Array.Find(GarageVehicleList.Inst.GetComponentsInChildren<SynthVehicleKey>(), k => null != k.Vehicle && gid == k.Vehicle.stock.GID);
            Assert.NotNull(key);
            Assert.True(UICamera.Click(key.gameObject));
            EngineLoop.Step();
        }

        [Fact]
        public void TheGarageListsTheCarsOwned()
        {
            Lobby();
            OpenGarage();

            Assert.Equal("(2 / 20)", GarageVehicleList.Inst.countLabel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void SelectingCarBMakesItTheCarInUse()
        {
            Lobby();
            OpenGarage();
            PickCar(602);

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(SubPanel.Current.transform.Find("EquipButton").gameObject));
                EngineLoop.Step();
                MessageBox box = Object.FindObjectOfType<MessageBox>();
                Assert.NotNull(box);
                Assert.True(UICamera.Click(box.yesButton));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            SelectCarReq req = Assert.IsType<SelectCarReq>(Assert.Single(sent.requests));
            Assert.Equal(602, req.gid);

            SelectCarRes res = SelectCarRes.Instance();
            res.gid = 602;
            res.id = "falcon";
            res.level = 42;
            Answer(res, req);

            Assert.Equal(602, MyAccount.Inst.vehicle.stock.GID);
            Assert.Equal(42, MyAccount.Inst.vehicle.stock.level);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void SellingTheBoardedCarIsRefused()
        {
            Lobby();
            OpenGarage();
            PickCar(601);

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(SubPanel.Current.transform.Find("SellButton").gameObject));
                Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            MessageBox box = Object.FindObjectOfType<MessageBox>();
            Assert.NotNull(box);
            Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("you_are_getting_on_the_vehicle").ToString().Replace("<CarName>", "vivace"), box.lblContent.text);
            Assert.Empty(sent.requests);
            Assert.Equal(2, RALNEZO.Content.Instance.Bag.Vehicle.Inst.Count);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void BuyingCarCAddsItAndLowersMito()
        {
            Lobby();
            GameObject go = new GameObject("ShopButton");
            go.AddComponent<BoxCollider>();
            go.AddComponent<LobbyButton>().action = Define.LobbyAction.ShopOpen;
            Assert.True(UICamera.Click(go));
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && null != DCPanel.Current.transform.Find("VehiclesTab"), 30));
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find("VehiclesTab").gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != SubPanel.Current && SubPanel.Current is ShopVehiclePage && SubPanel.Current.IsVisible, 30));
            EngineLoop.Step(3);

            // Car C: the winner, 30000 mito.
            ShopVehicleKey key = System.Array.Find(SubPanel.Current.GetComponentsInChildren<ShopVehicleKey>(), k => null != k.Vehicle && "winner" == k.Vehicle.ID);
            Assert.NotNull(key);
            Assert.True(UICamera.Click(key.gameObject));

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(SubPanel.Current.transform.Find("BuyButton").gameObject));
                Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            BuyCarReq req = Assert.IsType<BuyCarReq>(Assert.Single(sent.requests));
            Assert.Equal("winner", req.id);
            Assert.Equal(0, req.first);

            BuyCarRes res = BuyCarRes.Instance();
            res.gid = 603;
            res.id = "winner";
            res.level = 21;
            Answer(res, req);

            Assert.Equal(3, RALNEZO.Content.Instance.Bag.Vehicle.Inst.Count);
            Assert.Equal("winner", RALNEZO.Content.Instance.Bag.Vehicle.Inst.Get(603).stock.flyweight.ID);
            Assert.Equal(50000 - 30000, MyAccount.Inst.stock.mito);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void ResellingUnboardedCarBRemovesItAndAddsItsPrice()
        {
            Lobby();
            OpenGarage();
            PickCar(602);

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(SubPanel.Current.transform.Find("SellButton").gameObject));
                Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            ResellCarReq req = Assert.IsType<ResellCarReq>(Assert.Single(sent.requests));
            Assert.Equal(602, req.gid);

            ResellCarRes res = ResellCarRes.Instance();
            res.mito = 12000;
            res.cardel.gid = 602;
            res.cardel.id = "falcon";
            res.cardel.level = 41;
            Answer(res, req);
            EngineLoop.Step();

            Assert.Null(RALNEZO.Content.Instance.Bag.Vehicle.Inst.Get(602));
            Assert.Equal(50000 + 12000, MyAccount.Inst.stock.mito);
            Assert.Equal("(1 / 20)", GarageVehicleList.Inst.countLabel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void EquippingASpeedPartPutsItOnTheCarAndInItsSlot()
        {
            Lobby();
            UserItemRes items = UserItemRes.Instance();
            items.item.Add(new UserItemRes.Item { gid = 9101, id = "item_parts_speed_vivace", stack = 1, upgrade = 2 });
            Answer(items, UserItemReq.Instance());
            OpenGarage();
            PickCar(601);

            // The first speed slot opens the parts inventory; the part is picked there, then
            // the lit slot is tapped.
            GameObject slot = SubPanel.Current.transform.Find("PartsPage/Slot0/Widget").gameObject;
            Assert.True(UICamera.Click(slot));
            EngineLoop.Step(3);
            GaragePartsWidget part = System.Array.Find(SubPanel.Current.GetComponentsInChildren<GaragePartsWidget>(), w => null != w.draggableWidget.IContent && 9101 == (w.draggableWidget.IContent as RALNEZO.Content.Instance.Item).stock.GID);
            Assert.NotNull(part);
            Assert.True(UICamera.Click(part.draggableWidget.gameObject));
            EngineLoop.Step();

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(slot));
                EngineLoop.Step();
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            EquipItemReq req = Assert.IsType<EquipItemReq>(Assert.Single(sent.requests));
            Assert.Equal(9101, req.gid);
            Assert.Equal(601, req.cargid);
            Assert.Equal(0, req.carslot);

            EquipItemRes res = EquipItemRes.Instance();
            res.item.Add(new EquipItemRes.Item { gid = 9101, id = "item_parts_speed_vivace", cargid = 601, carslot = 0, stack = 1, upgrade = 2 });
            Answer(res, req);
            EngineLoop.Step();

            Assert.Equal(9101, MyAccount.Inst.vehicle.GetParts(0).stock.GID);
            Assert.StartsWith(RALNEZO.Content.Flyweight.Localize.POOL.Create("SPEED").ToString() + " +", SubPanel.Current.transform.Find("PartsPage/Slot0/Desc").GetComponent<UILabel>().text);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void BuyingACharacterAddsItLowersCashAndSelectingItMakesItTheDriver()
        {
            Lobby();
            GameObject go = new GameObject("ShopButton");
            go.AddComponent<BoxCollider>();
            go.AddComponent<LobbyButton>().action = Define.LobbyAction.ShopOpen;
            Assert.True(UICamera.Click(go));
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && null != DCPanel.Current.transform.Find("CharactersTab"), 30));
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find("CharactersTab").gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != SubPanel.Current && SubPanel.Current is ShopCharacterPage && SubPanel.Current.IsVisible, 30));

            // Jina: 100 cash.
            ShopCharacterPage page = (ShopCharacterPage)SubPanel.Current;
            for (int i = 0; i < 5 && "Jina" != page.Shown.ID; i++)
                Assert.True(UICamera.Click(page.transform.Find("Next").gameObject));
            Assert.Equal("Jina", page.Shown.ID);

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(page.transform.Find("BuyButton").gameObject));
                Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                EngineLoop.Step(3);

                BuyCharacterReq buy = Assert.IsType<BuyCharacterReq>(Assert.Single(sent.requests));
                Assert.Equal("Jina", buy.id);
                BuyCharacterRes bought = BuyCharacterRes.Instance();
                bought.id = "Jina";
                Answer(bought, buy);
                EngineLoop.Step();

                Assert.Equal(2, RALNEZO.Content.Instance.Bag.Character.Inst.Count);
                Assert.Equal(500 - 100, MyAccount.Inst.stock.cash);

                // The receiver asks whether to drive the new one; yes selects it.
                MessageBox box = Object.FindObjectOfType<MessageBox>();
                Assert.NotNull(box);
                Assert.True(UICamera.Click(box.yesButton));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            SelectCharacterReq req = Assert.IsType<SelectCharacterReq>(sent.requests[1]);
            Assert.Equal("Jina", req.id);
            SelectCharacterRes res = SelectCharacterRes.Instance();
            res.id = "Jina";
            res.level = 1;
            Answer(res, req);

            Assert.Equal("Jina", MyAccount.Inst.character.stock.ID);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
