using System.Diagnostics;
using System.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shop, behind the lobby, against the game-server stand-in: the lobby's shop button opens the
    /// shop panel, its tabs open their sub-panels, and what is bought comes back through the receivers.
    /// </summary>
    [Collection("Engine")]
    public class ShopTests
    {
        /// <summary>
        /// What the login leaves standing (the loaders, the network proxy with its receivers, the
        /// account filled by UserInfoRes), then the lobby's UI root and the shop panel opened by the
        /// lobby's shop button.
        /// </summary>
        static Process EnterShop(string account = null)
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            BinaryProperty.Remove("MitoEnable");
            BinaryProperty.Remove("CashEnable");
            ForgetStore();
            TableTests.LoadTables();
            NetworkTests.RegisterSchemas();
            int port;
            Process server = NetworkTests.StartServer("Shopper", out port, account);
            BinaryProperty.gameServer = "127.0.0.1:" + port;

            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            MyAccount.Inst.stock.mito = 0;
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = true;
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
            Assert.True(NetworkTests.Run(() => 10000 == MyAccount.Inst.stock.mito, 2000));

            LoginTests.LobbyRootAlone();
            LoginTests.LobbyViews();
            LoginTests.Tap(Define.LobbyAction.ShopOpen);
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && DCPanel.Current.OpenDone, 30));
            return server;
        }

        static void Leave(Process server)
        {
            server.Kill();
            server.WaitForExit();
            ForgetStore();
            EngineLoop.Reset();
        }

        /// <summary>
        /// The store plugin's events outlive the scene (InAppHelper, which subscribes to them, never
        /// dies in the game): the handlers of a test's store are dropped so the next test's store
        /// gets the answers alone.
        /// </summary>
        static void ForgetStore()
        {
            foreach (string name in new[] { "ActionBillingSetupFinished", "ActionRetrieveProducsFinished", "ActionProductPurchased", "ActionProductConsumed", "_instance" })
                typeof(AndroidInAppPurchaseManager).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        static void Tab(string name)
        {
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find(name).gameObject));
            Assert.True(EngineLoop.RunUntil(() => null != SubPanel.Current && SubPanel.Current.IsVisible, 30));
        }

        /// <summary>The items tab's slot of a product, pressed; then its buy button.</summary>
        static void PressBuy(string shopId)
        {
            Tab("Items");
            ShopItemList list = SubPanel.Current.GetComponentInChildren<ShopItemList>();
            ShopDescWidget slot = null;
            Assert.True(EngineLoop.RunUntil(() => null != (slot = list.GetComponentsInChildren<ShopDescWidget>().FirstOrDefault(w => w.gameObject.name == shopId)), 30));
            Assert.True(UICamera.Click(slot.gameObject));
            Assert.True(UICamera.Click(list.buyButton));
        }

        static long Stack(string id)
        {
            return RALNEZO.Content.Instance.Bag.Item.Inst.ItemList.Where(i => i.stock.ID == id).Sum(i => (long)i.stock.stack);
        }

        /// <summary>A press of the back key (Escape on Android), released within one frame.</summary>
        static void BackKey()
        {
            Input.released.Add(KeyCode.Escape);
            EngineLoop.Step();
        }

        /// <summary>The lobby's main frame that the lobby's views put up.</summary>
        static Transform Frame()
        {
            return LobbyUIRoot.Inst.transform.Find("MainFrame.prefab");
        }

        [Fact]
        public void BuyingAnItemPutsItInTheBagAndLowersMitoByItsPrice()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    long before = Stack("I_cs_turbo");
                    PressBuy("I_cs_turbo");
                    Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                    Assert.True(UICamera.Click(DCPopup.Inst.yesButton));

                    // I_cs_turbo costs 300 mito in the Shop table.
                    Assert.True(NetworkTests.Run(() => 9700 == MyAccount.Inst.stock.mito, 2000));
                    Assert.Equal(before + 1, Stack("I_cs_turbo"));

                    // The inventory's Expand good (5 slots): the capacity stays 25 after the next user info.
                    PressBuy("I_expand_inven");
                    Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                    Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                    Assert.True(NetworkTests.Run(() => 25 == RALNEZO.Content.Instance.Bag.Item.Inst.Capacity, 2000));
                    MyAccount.Inst.stock.mito = 0;
                    RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
                    Assert.True(NetworkTests.Run(() => 9700 == MyAccount.Inst.stock.mito, 2000));
                    Assert.Equal(25, RALNEZO.Content.Instance.Bag.Item.Inst.Capacity);
                    Assert.Equal(0, Stack("I_expand_inven"));
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        [Fact]
        public void BuyingWithTooLittleMitoShowsNotEnoughMitoAndSendsNothing()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    MyAccount.Inst.stock.mito = 100;
                    int boxes = MessageBox.Count;
                    int sent = 0;
                    var counter = new Counter(() => sent++);
                    SendPacketEvent.Register(counter);
                    try
                    {
                        PressBuy("I_cs_turbo");
                        EngineLoop.Step(3);
                    }
                    finally
                    {
                        SendPacketEvent.Unregister(counter);
                    }

                    Assert.Equal(boxes + 1, MessageBox.Count);
                    MessageBox box = Object.FindObjectOfType<MessageBox>();
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_mito").ToString(), box.lblContent.text);
                    Assert.Null(DCPopup.Inst);
                    Assert.Equal(0, sent);
                    Assert.Equal(100, MyAccount.Inst.stock.mito);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        /// <summary>The cash tab, with the store set up as the login sets it up (InAppHelper asks the server for the licence key and the SKUs).</summary>
        static ShopCash OpenCashTab()
        {
            BinaryProperty.Add("MitoEnable", "true");
            BinaryProperty.Add("CashEnable", "true");
            InAppHelper helper = MonoSingletonUndyingPassive<InAppHelper>.CREATE();
            EngineLoop.Step();
            helper.OnPacket();
            Assert.True(NetworkTests.Run(() => helper.IsInitialized() && null != helper.GetProducts(), 2000));
            Tab("Cash");
            return (ShopCash)SubPanel.Current;
        }

        static ShopCoinGoods Good(GameObject grid, int index)
        {
            return grid.transform.GetChild(index).GetComponent<ShopCoinGoods>();
        }

        [Fact]
        public void CashGoodEndsAtThePurchaseFailedMessageWithCashUnchanged()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    ShopCash cash = OpenCashTab();
                    Assert.Equal(2, cash.cashGrid.transform.childCount);
                    ShopCoinGoods good = Good(cash.cashGrid, 0);
                    EngineLoop.Step();
                    Assert.Equal("cash_01 (store", good.lbAmount.text);
                    Assert.True(UICamera.Click(good.gameObject));
                    MessageBox box = Object.FindObjectOfType<MessageBox>();
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("sure_you_want_to_cash").ToString(), box.lblContent.text);
                    // Nothing of the purchase reaches the server (InAppPurchaseGoogleReq, 601).
                    int reported = 0;
                    var counter = new Counter(e => { if (601 == ((SendPacketEvent)e).type) reported++; });
                    SendPacketEvent.Register(counter);
                    try
                    {
                        Assert.True(UICamera.Click(box.yesButton));
                        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType(typeof(MessageBox)).Any(b => ((MessageBox)b).lblContent.text == "The purchase failed."), 30));
                        EngineLoop.Step(3);
                    }
                    finally
                    {
                        SendPacketEvent.Unregister(counter);
                    }
                    Assert.Equal(0, reported);
                    Assert.Equal(100, MyAccount.Inst.stock.cash);
                    Assert.False(PlayerPrefs.HasKey("Local.IAP.Pending"));
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        [Fact]
        public void MitoPackAddsItsMitoAndTakesItsCash()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    ShopCash cash = OpenCashTab();
                    // The mito goods in the order of their amounts: the first is I_mito_01, 10000 mito for 10 cash.
                    ShopCoinGoods good = Good(cash.mitoGrid, 0);
                    Assert.Equal("I_mito_01", good.Flyweight.ID);
                    Assert.True(UICamera.Click(good.gameObject));
                    Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                    Assert.True(UICamera.Click(DCPopup.Inst.yesButton));

                    Assert.True(NetworkTests.Run(() => 20000 == MyAccount.Inst.stock.mito, 2000));
                    Assert.Equal(90, MyAccount.Inst.stock.cash);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        [Fact]
        public void StaminaButtonRaisesStamina()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    // The lobby frame's stamina gauge, full, and its charge button: the day's first purchase is at the discount (VIP 0: one a day).
                    StaminaCon gauge = Frame().GetComponentInChildren<StaminaCon>();
                    Assert.True(NetworkTests.Run(() => "5/5" == gauge.lbValue.text, 100));
                    Assert.True(UICamera.Click(Frame().Find("Stamina/Charge").gameObject));
                    MessageBox box = Object.FindObjectOfType<MessageBox>();
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("Daily_Ruby_Purchase_Limit").ToString(), box.lblContent.text);
                    Assert.True(UICamera.Click(box.yesButton));

                    // I_stamina_5: 5 stamina for 5 cash; the stand-in's account starts at 5 stamina and 100 cash.
                    Assert.True(NetworkTests.Run(() => 10 == MyAccount.Inst.stock.stamina, 2000));
                    Assert.Equal(95, MyAccount.Inst.stock.cash);
                    // The purchase counts into the day's: the next one is asked at the full price.
                    Assert.Equal(1, MyAccount.Inst.stock.dailyreset_buyStamina);
                    Assert.True(NetworkTests.Run(() => null == Object.FindObjectOfType<MessageBox>(), 100));
                    Assert.True(UICamera.Click(Frame().Find("Stamina/Charge").gameObject));
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("do_you_want_more_stamina").ToString(), Object.FindObjectOfType<MessageBox>().lblContent.text);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        [Fact]
        public void ATypedCouponReachesTheServerAndItsAnswerShows()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    BinaryProperty.Add("PromotionCodeEnable", "true");
                    GameObject button = Frame().Find("Coupon").gameObject;
                    // Left empty (its label shows the placeholder), the field sends no code.
                    var sent = new RaceJobTests.Sent();
                    SendPacketEvent.Register(sent);
                    try
                    {
                        Assert.True(UICamera.Click(button));
                        Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                        Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                    }
                    finally
                    {
                        SendPacketEvent.Unregister(sent);
                    }
                    Assert.DoesNotContain(sent.requests, r => r is UsePromotionCodeReq);
                    Assert.True(EngineLoop.RunUntil(() => null == DCPopup.Inst, 30));

                    Assert.True(UICamera.Click(button));
                    Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                    PopupCoupon coupon = DCPopup.Inst.GetComponentInChildren<PopupCoupon>();
                    coupon.GetComponentInChildren<UIInput>().value = "SPRING26";
                    Assert.True(UICamera.Click(DCPopup.Inst.yesButton));

                    Assert.True(NetworkTests.Run(() => Object.FindObjectsOfType(typeof(MessageBox)).Any(b => ((MessageBox)b).lblContent.text == "Coupon SPRING26 accepted."), 2000));

                    // The same code again, then one the server does not know: each refused with its result.
                    foreach (string refused in new[] { "AlreadyUsedPromotionCode", "NotExistPromotionCode" })
                    {
                        Assert.True(UICamera.Click(button.gameObject));
                        Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));
                        DCPopup.Inst.GetComponentInChildren<PopupCoupon>().GetComponentInChildren<UIInput>().value = refused == "NotExistPromotionCode" ? "NOSUCHCODE" : "SPRING26";
                        Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
                        string text = RALNEZO.Content.Flyweight.PacketResult.POOL.Create(refused == "NotExistPromotionCode" ? 55 : 56, refused).ToString();
                        Assert.True(NetworkTests.Run(() => Object.FindObjectsOfType(typeof(MessageBox)).Any(b => ((MessageBox)b).lblContent.text == text), 2000), text);
                    }
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    BinaryProperty.Remove("PromotionCodeEnable");
                    Leave(server);
                }
            }
        }

        [Fact]
        public void AtAHundredFriendPointsTheGiftBoxGivesItsRewardAndLeavesNone()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    BinaryProperty.Add("FriendShipPoint", "true");
                    // The main frame's gift box gauge and the box that shows what it gave.
                    Transform frame = Frame();
                    FriendShipGiftBox box = frame.Find("GiftBox").GetComponent<FriendShipGiftBox>();
                    FriendShipGift gift = frame.Find("FriendShipGift").GetComponent<FriendShipGift>();
                    Assert.Equal("100%", gift.label.text);

                    // Tapped twice before the answer: the second box is refused at 0 points left.
                    for (int i = 0; i < 2; i++)
                    {
                        Assert.True(UICamera.Click(gift.gameObject));
                        // A box with one button: the right one runs the yes answer.
                        Assert.True(UICamera.Click(Object.FindObjectsOfType(typeof(MessageBox)).Cast<MessageBox>().Last().noButton));
                    }
                    string refused = RALNEZO.Content.Flyweight.PacketResult.POOL.Create(6, "NotEnoughFriendPoint").ToString();
                    Assert.True(NetworkTests.Run(() => Object.FindObjectsOfType(typeof(MessageBox)).Any(b => ((MessageBox)b).lblContent.text == refused), 2000));

                    // The stand-in's gift: 1000 mito.
                    Assert.True(NetworkTests.Run(() => box.gameObject.activeSelf, 2000));
                    Assert.Equal(11000, MyAccount.Inst.stock.mito);
                    Assert.Equal(0, MyAccount.Inst.stock.friendpoint);
                    Assert.Equal("0%", gift.label.text);
                    Assert.Equal(1000.Thousand(), box.amountLabel.text);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    BinaryProperty.Remove("FriendShipPoint");
                    Leave(server);
                }
            }
        }

        [Fact]
        public void VipGuideShowsTheAccountsVipLevel()
        {
            // The stand-in's account: VIP 2, 60 cash spent toward VIP 3 (100).
            using (Process server = EnterShop("{\"info\":{\"viplevel\":2,\"vipexp\":60}}"))
            {
                try
                {
                    // The main frame's VIP guide, closed, and its open button outside it.
                    Transform frame = Frame();
                    VIPGuide vip = frame.Find("VIPGuide").GetComponent<VIPGuide>();
                    GameObject guide = vip.gameObject;
                    EngineLoop.Step();
                    Assert.False(guide.activeSelf);

                    Assert.True(UICamera.Click(frame.Find("VIPButton").gameObject));
                    Assert.True(guide.activeSelf);
                    // The guide opens at VIP 1; its gauge is the account's own level, from UserInfoRes.
                    Assert.Equal("VIP 1", vip.topVIP.text);
                    Assert.Equal("VIP 2", vip.vipSlider.lblTitle.text);
                    Assert.Equal("Next Level : 40", vip.nextPoint.text);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        [Fact]
        public void APushedBannersTextScrollsBy()
        {
            using (Process server = EnterShop())
            {
                try
                {
                    // The main frame's banner strip.
                    GameObject strip = Frame().Find("Banner").gameObject;
                    EngineLoop.Step();

                    server.StandardInput.WriteLine("push NotifyEventRes {\"eventtype\":6,\"text\":\"Grand opening sale\"}");
                    RALNEZO.Banner line = null;
                    Assert.True(NetworkTests.Run(() => null != (line = strip.GetComponentInChildren<RALNEZO.Banner>()), 2000));
                    Assert.Equal("Grand opening sale", line.GetComponent<UILabel>().text);
                    float x = line.transform.localPosition.x;
                    EngineLoop.Step(5);
                    Assert.True(line.transform.localPosition.x < x);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    Leave(server);
                }
            }
        }

        /// <summary>A season of the stand-in's gacha list: a car and a turbo item for cash, the winner for mito.</summary>
        static string Season(long id, long start, long end, string car)
        {
            return string.Format("{{\"seasoninfo\":{{\"season_id\":{0},\"starttime\":{1},\"endtime\":{2}}},\"listcash\":[{{\"season_id\":{0},\"car_id\":\"{3}\",\"level\":81,\"gachagrade_id\":\"rare\",\"mitocash\":1}},{{\"season_id\":{0},\"car_id\":\"I_cs_turbo\",\"level\":0,\"gachagrade_id\":\"item\",\"mitocash\":1}}],\"listmito\":[{{\"season_id\":{0},\"car_id\":\"winner\",\"level\":41,\"gachagrade_id\":\"normal\",\"mitocash\":0}}]}}", id, start, end, car);
        }

        /// <summary>
        /// The login's request burst (SendUserInfoPacket, with the launcher's singletons it calls) asks for
        /// the season list, which Receiver.Item keeps; the lobby scene's effects; then the shop's gacha tab.
        /// </summary>
        static GachaSeasonListRenewal OpenGacha()
        {
            MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
            MonoSingletonUndyingPassive<InAppHelper>.CREATE();
            MonoSingletonUndyingPassive<PushNotifyManager>.CREATE();
            MonoSingletonUndyingPassive<AppConditionManager>.CREATE();
            MonoSingletonUndyingPassive<CrewBattleManager>.CREATE();
            MonoSingletonUndyingPassive<FacebookHelper>.CREATE();
            new GameObject("FXManager").AddComponent<FXManager>();
            Object.Instantiate(Resources.Load("Scenes/Lobby/ViewCar"));     // the Lobby scene's car on show, which the car info draws
            MonoSingletonUndyingPassive<RTPool>.CREATE();                   // as the launcher
            var fsm = new GameObject("FSM");
            fsm.AddComponent<RALNEZO.FSM.SendUserInfoPacket>();
            fsm.AddComponent<RALNEZO.FSM.IdleState>();
            RALNEZO.Content.Instance.Bag.GachaSeason.Inst.Clear();
            IFSM.ChangeTo(RALNEZO.FSM.SendUserInfoPacket.Inst);
            Assert.True(NetworkTests.Run(() => null != RALNEZO.Content.Instance.Bag.GachaSeason.Inst.Get(0) && RALNEZO.FSM.IdleState.Inst == IFSM.current, 2000));
            Tab("Gacha");
            return SubPanel.Current.GetComponent<GachaSeasonListRenewal>();
        }

        [Fact]
        public void GachaTabListsTheSeasonAndADrawAddsTheCarAndThePopupNamesIt()
        {
            // The season on show listed second (the next one first, its car another), and cash for a ten draw.
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), day = 86400000L;
            using (Process server = EnterShop("{\"info\":{\"diamond\":400},\"seasons\":[" + Season(2, now + day, now + 8 * day, "winner") + "," + Season(1, now - day, now + day, "falcon") + "]}"))
            {
                try
                {
                    var season = OpenGacha();
                    RALNEZO.Content.Flyweight.Vehicle falcon;
                    Assert.True(RALNEZO.Content.Flyweight.Vehicle.POOL.Get("falcon", out falcon));
                    // The stand-in's season: falcon and a turbo item for cash, at 30 cash a draw.
                    Assert.Equal(falcon.Name, season.cashGrid.transform.GetChild(0).GetComponent<GachaChild>().uiName.text);
                    Assert.Equal("30", season.gachaCash1.text);
                    // The season runs for a day more: its clock counts the hours as minutes.
                    Assert.True(int.Parse(season.refreshTimeUI.text.Split(':')[0]) > 23 * 60, season.refreshTimeUI.text);

                    // With 20 cash the draw shows not_enough_cash and asks nothing.
                    MyAccount.Inst.stock.cash = 20;
                    Assert.True(UICamera.Click(SubPanel.Current.transform.Find("CashButton").gameObject));
                    MessageBox box = Object.FindObjectOfType<MessageBox>();
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_cash").ToString(), box.lblContent.text);
                    Assert.True(UICamera.Click(box.noButton));     // its one button
                    Assert.False(SubPanel.Current.transform.Find("Guard").gameObject.activeSelf);
                    MyAccount.Inst.stock.cash = 100;
                    Assert.True(UICamera.Click(SubPanel.Current.transform.Find("CashButton").gameObject));
                    GachaPopupChild popup = SubPanel.Current.transform.Find("Popup/GachaPopUpPanel").GetComponent<GachaPopupChild>();
                    Assert.True(NetworkTests.Run(() => popup.gameObject.activeSelf, 2000));
                    Assert.Equal(falcon.Name, popup.oneName.text);
                    Assert.Contains(RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList, v => v.stock.flyweight.ID == "falcon");
                    Assert.True(NetworkTests.Run(() => 370 == MyAccount.Inst.stock.cash, 2000));
                    Assert.False(SubPanel.Current.transform.Find("Guard").gameObject.activeSelf);
                    // A level-81 car can be bragged about: the Facebook stand-in's login refuses and the helper is free again.
                    Assert.True(UICamera.Click(popup.facebookOne));
                    Assert.False(FacebookHelper.INST.Brag());
                    EngineLoop.Step(10);
                    Assert.True(FacebookHelper.INST.Brag());

                    // A tap on the falcon's slot shows its car info, named; its close hides it; the turbo's slot shows the item's.
                    Assert.True(UICamera.Click(season.cashGrid.transform.GetChild(0).gameObject));
                    Assert.True(season.gachaPopupInfo.activeSelf && season.carPopup.activeSelf && !season.itemPopup.activeSelf);
                    Assert.Equal(falcon.Name, season.carPopup.GetComponent<AbilityPage>().vehicle.vehicleName.text);
                    UITexture picture = season.carPopup.GetComponent<GachaCarInfo>().tex;
                    Assert.True(LoginTests.Drawn(picture));
                    Assert.True(UICamera.Click(season.gachaPopupInfo.transform.Find("Close").gameObject));
                    Assert.False(season.gachaPopupInfo.activeSelf);
                    // Its texture went back to the pool, which took it from the camera.
                    Assert.True(null == picture.mainTexture && null == RTCamera.Inst.camera.targetTexture);
                    Assert.True(UICamera.Click(season.cashGrid.transform.GetChild(1).gameObject));
                    Assert.True(season.gachaPopupInfo.activeSelf && season.itemPopup.activeSelf && !season.carPopup.activeSelf);
                    Assert.Equal(RALNEZO.Content.Flyweight.Item.POOL.Get("I_cs_turbo").Name, season.itemPopup.GetComponent<GachaItemInfo>().itemName.text);
                    Assert.Equal("I_cs_turbo", season.itemPopup.GetComponent<GachaItemInfo>().itemImg.spriteName);
                    Assert.True(UICamera.Click(SubPanel.Current.transform.Find("MitoButton").gameObject));
                    Assert.True(NetworkTests.Run(() => RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList.Any(v => v.stock.flyweight.ID == "winner"), 2000));
                    Assert.True(NetworkTests.Run(() => popup.oneName.text == RALNEZO.Content.Flyweight.Vehicle.POOL.Get("winner").Name, 200));
                    // The ten draw: its reveal uncovers eleven falcons, one a slot.
                    Assert.True(UICamera.Click(SubPanel.Current.transform.Find("Cash10Button").gameObject));
                    Assert.True(NetworkTests.Run(() => 12 == RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList.Count(v => v.stock.flyweight.ID == "falcon"), 2000));
                    Assert.True(NetworkTests.Run(() => 11 == popup.tenGrid.Cast<Transform>().Count(t => t.gameObject.activeSelf) && popup.okButton.activeSelf, 2000), string.Join("\n", EngineLoop.Exceptions));
                    Assert.True(popup.popupTenRoot.gameObject.activeSelf && popup.facebookTen.activeSelf);
                    Assert.True(NetworkTests.Run(() => 100 == MyAccount.Inst.stock.cash, 2000));

                    // The back key (read by the lobby scene's UserInterface) closes the topmost overlay a press: a slot's
                    // car info, then the draw's popup, then the shop, back to the lobby.
                    new GameObject("UserInterface").AddComponent<UserInterface>();
                    Assert.True(UICamera.Click(season.cashGrid.transform.GetChild(0).gameObject));
                    Assert.True(season.gachaPopupInfo.activeSelf && season.carPopup.activeSelf);
                    BackKey();
                    Assert.True(!season.gachaPopupInfo.activeSelf && popup.gameObject.activeSelf);
                    BackKey();
                    Assert.True(!popup.gameObject.activeSelf && null != DCPanel.Current);
                    BackKey();
                    Assert.True(EngineLoop.RunUntil(() => null == DCPanel.Current, 30));
                    Assert.Equal("00Title_Lobby", LobbyUIRoot.Inst.GetComponentInChildren<MainFrameUIManager>().panelNameImage.spriteName);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    IFSM.current = null;     // the login's run ends at IdleState, which holds no handlers
                    Leave(server);
                }
            }
        }

        [Fact]
        public void ASeasonEndingBeforeItsNextIsKnownKeepsItsListAtZero()
        {
            // The season on show ends in four seconds, and no next season is known (id 0).
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), end = now + 4000;
            using (Process server = EnterShop("{\"seasons\":[" + Season(1, now - 86400000L, end, "falcon") + "," + Season(0, 0, 0, "winner") + "]}"))
            {
                try
                {
                    var season = OpenGacha();
                    Assert.True(NetworkTests.Run(() => System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() > end + 1500, 200));
                    Assert.Equal("00:00", season.refreshTimeUI.text);
                    Assert.Equal(RALNEZO.Content.Flyweight.Vehicle.POOL.Get("falcon").Name, season.cashGrid.transform.GetChild(0).GetComponent<GachaChild>().uiName.text);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    IFSM.current = null;
                    Leave(server);
                }
            }
        }

        [Fact]
        public void AnAdImageFromTheCdnLandsInAdImagesAndFillsTheAdPanel()
        {
            string saved = System.IO.Path.Combine(Application.persistentDataPath, "AD_Images", "Popup", "ad_sale.png");
            if (System.IO.File.Exists(saved))
                System.IO.File.Delete(saved);
            using (var cdn = new SettingsTests.Cdn(StartTests.CdnFolder()))
            {
                try
                {
                    ADPopupPanel panel = LobbyWithAd(cdn.port, saved);
                    Assert.True(EngineLoop.RunUntil(() => null != panel.adImage.mainTexture, 30));
                    Assert.Equal(64, panel.adImage.mainTexture.width);
                    Assert.True(UICamera.Click(panel.adImage.gameObject));
                    Assert.Contains("http://www.game.example/sale", EngineLoop.OpenedUrls);
                    // "Don't show again", then its close: the ad is kept from the next lobby.
                    Assert.True(UICamera.Click(panel.checkBox));
                    Assert.True(UICamera.Click(panel.transform.Find("Close").gameObject));
                    Assert.False(panel.gameObject.activeSelf);
                    Assert.True(PlayerPrefs.HasKey("Popup/ad_sale.png"));

                    // The program quits, and at the next start the tick is still there: the ad stays away.
                    Application.Quit();
                    EngineLoop.Step();
                    EngineLoop.Reset();
                    Assert.Null(LobbyWithAd(cdn.port, saved));
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    EngineLoop.Reset();
                    PlayerPrefs.DeleteKey("Popup/ad_sale.png");
                    PlayerPrefs.Save();
                }
            }
        }

        /// <summary>
        /// The start's settings and the launcher's ad manager (the CDN stand-in's list names one popup ad,
        /// 64x32), then the lobby main as the lobby's loading puts it up, at the loading's end (Finished1);
        /// gives the ad panel that came up, if any.
        /// </summary>
        static ADPopupPanel LobbyWithAd(int port, string saved)
        {
            SettingsTests.RunSettingsStep(port);
            MonoSingletonUndyingPassive<ADManager>.CREATE();
            Assert.True(EngineLoop.RunUntil(() => System.IO.File.Exists(saved) && 0 < new System.IO.FileInfo(saved).Length, 30));
            TableTests.LoadTables();
            if (null == MyAccount.Inst)
                new MyAccount();
            MyAccount.Inst.AttendBook.IsAttendStreakRewarded = true;
            MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            LobbyUIRoot root = LoginTests.LobbyRootAlone();
            NGUITools.AddChild(root.gameObject, Resources.Load("UI/UILobby/00Lobby/LobbyMainPanel") as GameObject);
            root.OnLoadComplete(RALNEZO.Loading.Step.Finished1);
            return Object.FindObjectOfType<ADPopupPanel>();
        }

        /// <summary>
        /// The engine stand-in has no physics: each box the car has reached gets the trigger of the
        /// car's pivot, as Unity would send it on their meeting.
        /// </summary>
        static void MeetBoxes(PlayerStock stock)
        {
            Collider pivot = stock.transform.Find("Pivot").GetComponent<BoxCollider>();
            foreach (Component box in Object.FindObjectsOfType(typeof(RALNEZO.RandomBox)).Concat(Object.FindObjectsOfType(typeof(CoinBox))))
                if (box.gameObject.activeInHierarchy && Vector3.Dot(box.transform.position - stock.transform.position, stock.transform.forward) < 1f)
                    box.gameObject.SendMessage("OnTriggerEnter", pivot);
        }

        [Fact]
        public void CoinBoxesMetInARaceCountInGameRecordAndARandomBoxGivesItsItem()
        {
            MonoSingletonUndyingPassive<StageMoveState>.CREATE();     // as the launcher does; the pause menu reads it
            PlayerStock stock = RaceTests.PutUpRace();
            // The race scene's deployer of the boxes, as stubs/Player puts it up with the race's roots.
            Object.Instantiate(Resources.Load("Scenes/Ingame/RandomBoxManager"));
            System.Func<bool> item = () => new[] { RALNEZO.Ability.Type.BoosterCharge, RALNEZO.Ability.Type.Magnetic, RALNEZO.Ability.Type.Shield, RALNEZO.Ability.Type.SkidRush }.Any(PlayerAbilityWrapper.IsExist);
            stock.maxSpeed = Utility.KMH2MSec(216f);      // an upgraded car's speed stat, to reach the box past 800 m on a tank
            stock.drive = true;

            // A row of 15 coins past 300 m, and a random box past 800 m, each 80 m ahead of the car.
            Assert.True(EngineLoop.RunUntil(() => { MeetBoxes(stock); return 15 <= GameRecord.Inst.coin; }, 320));
            Assert.Equal(15, GameRecord.Inst.mito);
            Assert.False(item());
            // The random box's item (rb_itembox: a booster charge, magnet, shield or skid rush) goes to the car
            // (a booster charge is used up at once), and the race screen shows which.
            Assert.True(EngineLoop.RunUntil(() => { MeetBoxes(stock); return Object.FindObjectOfType<UIRandomBoxResult>().transform.Cast<Transform>().Any(t => t.gameObject.activeSelf); }, 600));
            Assert.Empty(EngineLoop.Exceptions);
        }

        class Counter : EventManager.IHandler
        {
            readonly System.Action<IEvent> seen;
            public Counter(System.Action seen) : this(e => seen()) { }
            public Counter(System.Action<IEvent> seen) { this.seen = seen; }
            public void OnEvent(IEvent iEvent) { seen(iEvent); }
        }
    }
}
