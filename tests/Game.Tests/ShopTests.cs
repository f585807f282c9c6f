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
        static Process EnterShop()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            TableTests.LoadTables();
            NetworkTests.RegisterSchemas();
            int port;
            Process server = NetworkTests.StartServer("Shopper", out port);
            BinaryProperty.gameServer = "127.0.0.1:" + port;

            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            new MyAccount();
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = true;
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
            Assert.True(NetworkTests.Run(() => 10000 == MyAccount.Inst.stock.mito, 300));

            new GameObject("LobbyUIRoot").AddComponent<LobbyUIRoot>();
            var shopButton = new GameObject("ShopButton");
            shopButton.AddComponent<LobbyButton>().action = Define.LobbyAction.ShopOpen;
            Assert.True(UICamera.Click(shopButton));
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && DCPanel.Current.OpenDone, 30));
            return server;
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
                    Assert.True(NetworkTests.Run(() => 9700 == MyAccount.Inst.stock.mito, 300));
                    Assert.Equal(before + 1, Stack("I_cs_turbo"));
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    server.Kill();
                    EngineLoop.Reset();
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
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        class Counter : EventManager.IHandler
        {
            readonly System.Action seen;
            public Counter(System.Action seen) { this.seen = seen; }
            public void OnEvent(IEvent iEvent) { seen(); }
        }
    }
}
