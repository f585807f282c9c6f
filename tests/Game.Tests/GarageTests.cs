using RALNEZO;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The garage and the drivers, behind the lobby, against the game-server stand-in: the account
    /// holds two cars, A (vivace, boarded) and B (falcon), the driver Miki, two speed parts and a
    /// turbo; the screens' requests go to the stand-in and its answers come back through the receivers.
    /// </summary>
    [Collection("Engine")]
    public class GarageTests : System.IDisposable
    {
        const string Account = "{\"info\":{\"gold\":50000,\"diamond\":500,\"curcar\":601,\"curcharacter\":\"Miki\"},"
            + "\"car\":[{\"gid\":601,\"id\":\"vivace\",\"level\":3},{\"gid\":602,\"id\":\"falcon\",\"level\":41}],"
            + "\"character\":[{\"id\":\"Miki\",\"level\":1,\"exp\":0}],"
            + "\"item\":[{\"gid\":9101,\"id\":\"item_parts_speed_vivace\",\"stack\":1,\"upgrade\":2},{\"gid\":9102,\"id\":\"item_parts_speed_vivace\",\"stack\":1,\"upgrade\":0},"
            + "{\"gid\":9103,\"id\":\"I_cs_turbo\",\"stack\":2,\"upgrade\":0}]}";

        System.Diagnostics.Process server;

        /// <summary>
        /// What the login leaves standing: tables, account, the network proxy with its receivers
        /// and manager connected to the stand-in, the loaders and LobbyUIRoot; then the lists that
        /// SendUserInfoPacket asks for.
        /// </summary>
        public GarageTests()
        {
            Start(Account);
        }

        void Start(string account)
        {
            EngineLoop.Reset();
            TableTests.LoadTables();
            NetworkTests.RegisterSchemas();
            int port;
            server = NetworkTests.StartServer("Driver", out port, account);
            BinaryProperty.gameServer = "127.0.0.1:" + port;
            MonoSingletonUndyingPassive<InGameLog>.CREATE();   // as the launcher, first: it takes the errors logged
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
            new MyAccount();
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            // The lobby's root and its views (the main view's bars name the car and the driver's
            // level), its effects and its car on show.
            LoginTests.LobbyRootAlone();
            LoginTests.LobbyViews();
            new GameObject("FXManager").AddComponent<FXManager>();
            Object.Instantiate(Resources.Load("Scenes/Lobby/ViewCar"));
            MonoSingletonUndyingPassive<RTPool>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = true;
            RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(UserItemReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
            Assert.True(NetworkTests.Run(() => null != MyAccount.Inst.vehicle && null != MyAccount.Inst.character && 3 == Bag.Item.Inst.Count, 600));
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            EngineLoop.Reset();
        }

        static void OpenGarage()
        {
            LoginTests.Tap(Define.LobbyAction.GarageOpen);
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

        /// <summary>What the full-screen viewer's touches tell the car on show (ViewCar): each action, a drag with its turn.</summary>
        class Turned : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<string> events = new System.Collections.Generic.List<string>();

            public void OnEvent(IEvent iEvent)
            {
                FullScreenEvent e = iEvent as FullScreenEvent;
                events.Add(Define.FullScreenAction.Dragging == e.action ? "Dragging " + e.rotDeltaH : e.action.ToString());
            }
        }

        /// <summary>The garage's sub-panel that its tab opens.</summary>
        static void Tab<T>(string tab) where T : SubPanel
        {
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find(tab).gameObject));
            Assert.True(EngineLoop.RunUntil(() => SubPanel.Current is T && SubPanel.Current.IsVisible, 30));
            EngineLoop.Step(3);
        }

        /// <summary>The car sub-panel, by the garage's car tab, with car <paramref name="gid"/> picked in the list.</summary>
        static void PickCar(long gid)
        {
            Tab<GarageCar>("CarTab");
            Assert.True(UICamera.Click(Key(gid)));
            EngineLoop.Step();
        }

        /// <summary>The row of car <paramref name="gid"/> in the garage's list.</summary>
        static GameObject Key(long gid)
        {
            return System.Array.Find(GarageVehicleList.Inst.GetComponentsInChildren<SynthVehicleKey>(), k => null != k.Vehicle && gid == k.Vehicle.stock.GID).gameObject;
        }

        /// <summary>Presses the yes button of the popup that the press opens.</summary>
        static void Confirm(GameObject button)
        {
            Assert.True(UICamera.Click(button));
            Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
            Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
        }

        /// <summary>Presses buy holding too little: the box that names it comes up, no popup asks; then its cancel.</summary>
        static void TooLittle(GameObject buy, string key)
        {
            Assert.True(UICamera.Click(buy));
            MessageBox box = null;
            Assert.True(NetworkTests.Run(() => null != (box = Object.FindObjectOfType<MessageBox>()), 100));
            Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create(key).ToString(), box.lblContent.text);
            Assert.Null(DCPopup.Inst);
            Assert.True(UICamera.Click(box.noButton));
        }

        /// <summary>Presses yes on the message box the last step opened.</summary>
        static void Yes()
        {
            MessageBox box = null;
            Assert.True(NetworkTests.Run(() => null != (box = Object.FindObjectOfType<MessageBox>()), 100));
            Assert.True(UICamera.Click(box.yesButton));
        }

        /// <summary>The bar of the lobby's main view (LobbyMainPanel) for that page.</summary>
        static AbilityPage Bar(Define.AbilityPage which)
        {
            return System.Array.Find(LobbyUIRoot.Inst.GetComponentsInChildren<AbilityPage>(), p => which == p.page);
        }

        [Fact]
        public void TheGarageListsTheCarsOwned()
        {
            OpenGarage();

            Assert.Equal("(2 / 20)", GarageVehicleList.Inst.countLabel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void SelectingCarBMakesItTheCarInUseAndTheLobbyNamesIt()
        {
            AbilityPage page = Bar(Define.AbilityPage.LobbyMainVehicle);
            OpenGarage();
            PickCar(602);
            // The garage shows the car picked.
            Assert.True(EngineLoop.RunUntil(() => null != ViewCar.Inst.transform.Find("Falcon(Clone)"), 30));

            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("EquipButton").gameObject));
            Yes();

            Assert.True(NetworkTests.Run(() => 602 == MyAccount.Inst.vehicle.stock.GID, 200));
            Assert.Equal(RALNEZO.Content.Flyweight.Vehicle.POOL.Get("falcon").Name, page.vehicle.vehicleName.text);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void SellingTheBoardedCarIsRefused()
        {
            OpenGarage();
            PickCar(601);

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Confirm(SubPanel.Current.transform.Find("SellButton").gameObject);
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
            Assert.Equal(2, Bag.Vehicle.Inst.Count);
            Assert.Empty(EngineLoop.Exceptions);
        }

        static void OpenShop(string tab)
        {
            LoginTests.Tap(Define.LobbyAction.ShopOpen);
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && null != DCPanel.Current.transform.Find(tab), 30));
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find(tab).gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != SubPanel.Current && SubPanel.Current.IsVisible && (SubPanel.Current is ShopVehiclePage || SubPanel.Current is ShopCharacterPage), 30));
            EngineLoop.Step(3);
        }

        [Fact]
        public void BuyingCarCAddsItAndLowersMito()
        {
            OpenShop("VehiclesTab");

            // Car C: the winner, 30000 mito.
            ShopVehicleKey key = System.Array.Find(SubPanel.Current.GetComponentsInChildren<ShopVehicleKey>(), k => null != k.Vehicle && "winner" == k.Vehicle.ID);
            Assert.NotNull(key);
            Assert.True(UICamera.Click(key.gameObject));
            // The car shown, and its graph: four tiers of four stats, the first (speed) starting at its level-1 speed.
            Assert.True(EngineLoop.RunUntil(() => null != ViewCar.Inst.transform.Find("Winner(Clone)"), 30));
            ShopVehicleGraph graph = ((ShopVehiclePage)SubPanel.Current).graph;
            MeshFilter[] lines = graph.graph.GetComponentsInChildren<MeshFilter>();
            Assert.Equal(16, System.Array.FindAll(lines, l => null != l.sharedMesh && 4 == l.sharedMesh.vertices.Length).Length);
            Assert.Equal(key.Vehicle.GetStatWithSkill(1).speedAbstract / 400f * 100 - 50, lines[0].sharedMesh.vertices[0].y, 3);
            MyAccount.Inst.stock.mito = 19900;
            TooLittle(SubPanel.Current.transform.Find("BuyButton").gameObject, "not_enough_mito");
            MyAccount.Inst.stock.mito = 50000;
            Confirm(SubPanel.Current.transform.Find("BuyButton").gameObject);

            Assert.True(NetworkTests.Run(() => 3 == Bag.Vehicle.Inst.Count, 200));
            Assert.Contains(Bag.Vehicle.Inst.VehicleList, v => "winner" == v.stock.flyweight.ID);
            Assert.Equal(50000 - 30000, MyAccount.Inst.stock.mito);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void ResellingUnboardedCarBRemovesItAndAddsItsPrice()
        {
            OpenGarage();
            PickCar(602);
            // B carries the +0 speed part, a performance part: it comes back to the inventory, so
            // no warning that decoration parts will be destroyed holds the sale.
            GameObject slot = SubPanel.Current.transform.Find("PartsPage/Slot0/Widget").gameObject;
            Assert.True(UICamera.Click(slot));
            EngineLoop.Step(3);
            GaragePartsWidget part = System.Array.Find(SubPanel.Current.GetComponentsInChildren<GaragePartsWidget>(), w => null != w.draggableWidget.IContent && 9102 == (w.draggableWidget.IContent as RALNEZO.Content.Instance.Item).stock.GID);
            Assert.True(UICamera.Click(part.draggableWidget.gameObject));
            EngineLoop.Step();
            Assert.True(UICamera.Click(slot));
            Assert.True(NetworkTests.Run(() => null != Bag.Vehicle.Inst.Get(602).GetParts(0), 200));
            EngineLoop.Step();

            Confirm(SubPanel.Current.transform.Find("SellButton").gameObject);

            // Falcon at level 41: the resell mito of its level-40 row.
            Assert.True(NetworkTests.Run(() => null == Bag.Vehicle.Inst.Get(602), 200));
            EngineLoop.Step();
            Assert.Equal(50000 + 1000, MyAccount.Inst.stock.mito);
            Assert.Equal(0, Bag.Item.Inst.Get(9102).stock.carGID);
            Assert.Equal("(1 / 20)", GarageVehicleList.Inst.countLabel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void EquippingASpeedPartPutsItOnTheCarAndInItsSlot()
        {
            OpenGarage();
            PickCar(601);

            // The first speed slot opens the parts inventory; the part is picked there, then
            // the lit slot is tapped.
            GameObject slot = SubPanel.Current.transform.Find("PartsPage/Slot0/Widget").gameObject;
            Assert.True(UICamera.Click(slot));
            EngineLoop.Step(3);
            GaragePartsWidget part = System.Array.Find(SubPanel.Current.GetComponentsInChildren<GaragePartsWidget>(), w => null != w.draggableWidget.IContent && 9101 == (w.draggableWidget.IContent as RALNEZO.Content.Instance.Item).stock.GID);
            Assert.NotNull(part);
            // Its icon names its stat: speed +10.
            string speed = RALNEZO.Content.Flyweight.Localize.POOL.Create("item_speed_desc").ToString() + " +10";
            Assert.Equal(speed, part.draggableWidget.GetComponent<IconMask>().decoAttribute.text);
            Assert.True(UICamera.Click(part.draggableWidget.gameObject));
            EngineLoop.Step();
            Assert.True(UICamera.Click(slot));

            Assert.True(NetworkTests.Run(() => null != MyAccount.Inst.vehicle.GetParts(0), 200));
            EngineLoop.Step();
            Assert.Equal(9101, MyAccount.Inst.vehicle.GetParts(0).stock.GID);
            Assert.StartsWith(RALNEZO.Content.Flyweight.Localize.POOL.Create("SPEED").ToString() + " +", SubPanel.Current.transform.Find("PartsPage/Slot0/Desc").GetComponent<UILabel>().text);
            Assert.Equal(speed, SubPanel.Current.transform.Find("PartsPage/Slot0/Widget/DecoAttribute").GetComponent<UILabel>().text);

            // The parts tab's list of the parts in use on the car lists it.
            Tab<PartsSynthesis>("PartsTab");
            Assert.True(UICamera.Click(Key(601)));
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("List/InUse").gameObject));
            EngineLoop.Step();
            Assert.Contains(SubPanel.Current.GetComponentsInChildren<PartsWidget>(), w => null != w.IContent && 9101 == (w.IContent as RALNEZO.Content.Instance.Item).stock.GID);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void BuyingACharacterAddsItLowersCashAndSelectingItMakesItTheDriver()
        {
            OpenShop("CharactersTab");

            // Jina: 100 cash.
            ShopCharacterPage page = (ShopCharacterPage)SubPanel.Current;
            for (int i = 0; i < 5 && "Jina" != page.Shown.ID; i++)
                Assert.True(UICamera.Click(page.transform.Find("Next").gameObject));
            Assert.Equal("Jina", page.Shown.ID);
            // Her middle picture on the page.
            UITexture picture = page.widget.GetComponent<UITexture>();
            Assert.True(EngineLoop.RunUntil(() => picture.enabled && null != picture.mainTexture, 30));
            Assert.DoesNotContain(MonoSingletonUndyingPassive<InGameLog>.INST.entries, e => e.message.Contains("Texture/CharacterM"));
            MyAccount.Inst.stock.cash = 99;
            TooLittle(page.transform.Find("BuyButton").gameObject, "not_enough_cash");
            MyAccount.Inst.stock.cash = 500;
            Confirm(page.transform.Find("BuyButton").gameObject);

            Assert.True(NetworkTests.Run(() => 2 == Bag.Character.Inst.Count, 200));
            Assert.Equal(500 - 100, MyAccount.Inst.stock.cash);

            // The receiver asks whether to drive the new one; yes selects it.
            Yes();
            Assert.True(NetworkTests.Run(() => "Jina" == MyAccount.Inst.character.stock.ID, 200));
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void ACharacterUpgradeAnswerShowsTheNewLevel()
        {
            AbilityPage page = Bar(Define.AbilityPage.LobbyMainCharacter);

            server.StandardInput.WriteLine("push SelectCharacterRes {\"id\":\"Miki\",\"level\":7,\"exp\":900}");

            Assert.True(NetworkTests.Run(() => 7 == MyAccount.Inst.character.stock.level, 200));
            Assert.Equal("7", page.character.characterLevel.text);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void ResellingAPartRemovesItAndAddsItsPrice()
        {
            LoginTests.Tap(Define.LobbyAction.InventoryOpen);
            PlayerItemList list = null;
            Assert.True(EngineLoop.RunUntil(() => null != (list = Object.FindObjectOfType<PlayerItemList>()) && null != DCPanel.Current && DCPanel.Current.OpenDone, 30));

            ItemWidget part = System.Array.Find(list.GetComponentsInChildren<ItemWidget>(), w => null != w.IContent && 9102 == (w.IContent as RALNEZO.Content.Instance.Item).stock.GID);
            Assert.True(UICamera.Click(part.gameObject));
            Confirm(list.SellButton);

            // The speed part sells for 200 mito.
            Assert.True(NetworkTests.Run(() => null == Bag.Item.Inst.Get(9102), 200));
            Assert.Equal(50000 + 200, MyAccount.Inst.stock.mito);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void RetrofitRaisesTheBasePartAndRemovesTheMaterial()
        {
            OpenGarage();
            Tab<PartsSynthesis>("PartsTab");
            // Nothing chosen: the button asks for the base part.
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("Retrofit/Button").gameObject));
            MessageBox box = Object.FindObjectOfType<MessageBox>();
            Assert.Equal("Choose the base part", box.lblContent.text);
            Assert.True(UICamera.Click(box.noButton));
            EngineLoop.Step();

            // The parts owned (after the parts in use): the +2 speed part as the base, the +0 one as the material.
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("List/InUse").gameObject));
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("List/Possession").gameObject));
            EngineLoop.Step();
            PartsWidget[] widgets = SubPanel.Current.GetComponentsInChildren<PartsWidget>();
            foreach (long gid in new long[] { 9101, 9102 })
                Assert.True(UICamera.Click(System.Array.Find(widgets, w => null != w.IContent && gid == (w.IContent as RALNEZO.Content.Instance.Item).stock.GID).icon.gameObject));
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("Retrofit/Button").gameObject));
            Yes();

            // Enhancing a +2 speed part costs 300 mito.
            Assert.True(NetworkTests.Run(() => null == Bag.Item.Inst.Get(9102), 200));
            Assert.Equal(3, Bag.Item.Inst.Get(9101).stock.upgrade);
            Assert.Equal(50000 - 300, MyAccount.Inst.stock.mito);
            Assert.Equal("+3", SubPanel.Current.transform.Find("Base/Upgrade").GetComponent<UILabel>().text);
            Assert.False(SubPanel.Current.transform.Find("List/InUse").GetComponent<UIToggle>().value);     // the list stays on the parts owned
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void SynthesisRaisesTheBaseCarsLevelAndRemovesTheMaterial()
        {
            OpenGarage();
            Tab<CarSynthesis>("SynthesisTab");

            // A (vivace, level 3) the base, B (falcon) the material.
            Assert.True(UICamera.Click(Key(601)));
            Assert.True(UICamera.Click(Key(602)));
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("Button").gameObject));
            Yes();

            // Tuning a level-3 vivace costs 500 mito; the level-up board plays.
            Assert.True(NetworkTests.Run(() => null == Bag.Vehicle.Inst.Get(602), 200));
            Assert.Equal(4, Bag.Vehicle.Inst.Get(601).stock.level);
            Assert.Equal(50000 - 500, MyAccount.Inst.stock.mito);
            Assert.NotNull(SubPanel.Current.transform.Find("LevelUp").GetComponent<TweenPlayAll>());
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void PromotionNeedsAMaterialOfTheSameLevelAlsoWhenItCarriesDecorations()
        {
            // A (vivace) at level 20, a promotion level; B (falcon, level 41) painted red.
            Dispose();
            Start(Account.Replace("\"level\":3}", "\"level\":20}").Replace("\"id\":\"I_cs_turbo\",\"stack\":2,\"upgrade\":0}",
                "\"id\":\"item_paint_Red\",\"stack\":1,\"upgrade\":0,\"cargid\":602,\"carslot\":8,\"optionval\":1255000000}"));
            OpenGarage();
            Tab<CarSynthesis>("SynthesisTab");
            Assert.True(UICamera.Click(Key(601)));
            Assert.True(UICamera.Click(Key(602)));

            Sent sent = new Sent();
            SendPacketEvent.Register(sent);
            try
            {
                Assert.True(UICamera.Click(SubPanel.Current.transform.Find("Button").gameObject));
                EngineLoop.Step(3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }

            MessageBox box = Object.FindObjectOfType<MessageBox>();
            Assert.NotNull(box);
            Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("you_need_a_material_same_level_to_promote").ToString(), box.lblContent.text);
            Assert.Empty(sent.requests);
            Assert.Equal(2, Bag.Vehicle.Inst.Count);
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void TheFullScreenViewerOpensOnTheCarAndCloses()
        {
            OpenGarage();
            PickCar(601);
            // The car's picture in the garage, then in the full screen, then in the garage again.
            UITexture garage = SubPanel.Current.GetComponent<GarageCar>().garageRenTex;
            Assert.True(LoginTests.Drawn(garage));

            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("RenTex").gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != FullScreenViewer.Inst && 100 == FullScreenViewer.Inst.Panel.depth && FullScreenViewer.Inst.vehicleDisplay.gameObject.activeSelf, 30));
            Assert.True(LoginTests.Drawn(FullScreenViewer.Inst.vehicleDisplay));
            // A drag across half the screen's width, pressed and let go: the car on show is turned by -90 degrees.
            var turned = new Turned();
            FullScreenEvent.Register(turned);
            GameObject display = FullScreenViewer.Inst.vehicleDisplay.gameObject;
            Assert.True(UICamera.Press(display, true) && UICamera.Drag(display, new Vector2(Screen.width / 2, 0)) && UICamera.Press(display, false));
            FullScreenEvent.Unregister(turned);
            Assert.Equal(new[] { "StartDrag", "Dragging -90", "EndDrag" }, turned.events);
            Assert.True(UICamera.Click(FullScreenViewer.Inst.closeButton));
            Assert.True(EngineLoop.RunUntil(() => null == FullScreenViewer.Inst, 30));
            Assert.True(LoginTests.Drawn(garage));
            Assert.Empty(EngineLoop.Exceptions);
        }
    
        [Fact]
        public void APaintBoughtLandsInTheCarsPaintSlot()
        {
            // The account holds 8 cash.
            Dispose();
            Start(Account.Replace("\"diamond\":500", "\"diamond\":8"));
            OpenGarage();
            PickCar(601);

            // The paint slot offers the decoration shop.
            Assert.True(UICamera.Click(SubPanel.Current.transform.Find("PartsPage/Slot8/Widget").gameObject));
            Yes();
            Assert.True(EngineLoop.RunUntil(() => SubPanel.Current is ShopDecoPanel && SubPanel.Current.IsVisible, 30));
            EngineLoop.Step(3);

            // Red paint, 500 mito.
            ShopDecoPage page = ((ShopDecoPanel)SubPanel.Current).page;
            Assert.True(UICamera.Click(System.Array.Find(page.grid.GetComponentsInChildren<ItemWidget>(), w => "item_paint_Red" == (w.IContent as RALNEZO.Content.Flyweight.Shop).ID).gameObject));
            Assert.True(UICamera.Click(page.purchaseButton));
            Yes();

            Assert.True(NetworkTests.Run(() => null != MyAccount.Inst.vehicle.GetParts(8), 200));
            Assert.Equal("item_paint_Red", MyAccount.Inst.vehicle.GetParts(8).stock.ID);
            Assert.Equal(1255000000, MyAccount.Inst.vehicle.GetParts(8).stock.optionVal);
            Assert.True(NetworkTests.Run(() => 50000 - 500 == MyAccount.Inst.stock.mito, 200));

            // Blue paint, 5 cash, offers its colour page: its sliders dragged to red (hue 0, full saturation and brightness), it is bought red.
            long cash = MyAccount.Inst.stock.cash;
            Assert.False(page.colorButton.activeSelf);
            Assert.True(UICamera.Click(System.Array.Find(page.grid.GetComponentsInChildren<ItemWidget>(), w => "item_paint_Blue" == (w.IContent as RALNEZO.Content.Flyweight.Shop).ID).gameObject));
            Assert.True(UICamera.Click(page.colorButton));
            ColorCustomizing colour = page.colorSettingPage.GetComponent<ColorCustomizing>();
            Assert.True(colour.gameObject.activeInHierarchy);
            Assert.True(UICamera.DragTo(colour.hue.gameObject, new Vector2(0f, 0.5f)));
            Assert.True(UICamera.DragTo(colour.saturation.gameObject, new Vector2(1f, 0.5f)));
            Assert.True(UICamera.DragTo(colour.brightness.gameObject, new Vector2(1f, 0.5f)));
            EngineLoop.Step();
            Assert.True(UICamera.Click(colour.okButton));
            Assert.False(colour.gameObject.activeSelf);
            Assert.True(UICamera.Click(page.purchaseButton));
            Yes();
            Assert.True(NetworkTests.Run(() => "item_paint_Blue" == MyAccount.Inst.vehicle.GetParts(8).stock.ID, 200));
            Assert.Equal(1255000000, MyAccount.Inst.vehicle.GetParts(8).stock.optionVal);
            Assert.True(NetworkTests.Run(() => cash - 5 == MyAccount.Inst.stock.cash, 200));
            // It took the red paint's place: the red is gone from the bag.
            Assert.DoesNotContain(Bag.Item.Inst.ItemList, i => "item_paint_Red" == i.stock.ID);

            // Blue paint again with 3 cash held: the server refuses it for want of cash, and the car keeps its paint.
            long blue = MyAccount.Inst.vehicle.GetParts(8).stock.GID;
            Assert.True(UICamera.Click(System.Array.Find(page.grid.GetComponentsInChildren<ItemWidget>(), w => "item_paint_Blue" == (w.IContent as RALNEZO.Content.Flyweight.Shop).ID).gameObject));
            Assert.True(UICamera.Click(page.purchaseButton));
            Yes();
            string refused = RALNEZO.Content.Flyweight.PacketResult.POOL.Create(5, PacketResultConsts.NotEnoughCash).ToString();
            Assert.True(NetworkTests.Run(() => System.Linq.Enumerable.Any(Object.FindObjectsOfType(typeof(MessageBox)), b => refused == ((MessageBox)b).lblContent.text), 200));
            Assert.Equal(3, MyAccount.Inst.stock.cash);
            Assert.Equal(blue, MyAccount.Inst.vehicle.GetParts(8).stock.GID);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
