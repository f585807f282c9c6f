using System.Collections.Generic;
using RALNEZO;
using RALNEZO.Content.Instance;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The server's answers at login, handed to the program's own receivers as Proxy hands them
    /// (Execute on the packet, its request as trigger), with the receivers registered as the
    /// program registers them (created as the network proxy creates them, their Start registers
    /// them).
    /// </summary>
    [Collection("Engine")]
    public class AccountTests
    {
        class Watcher : EventManager.IHandler
        {
            public readonly List<Define.Contents> seen = new List<Define.Contents>();

            public void OnEvent(IEvent iEvent)
            {
                seen.Add((iEvent as ContentChanged).contents);
            }
        }

        internal static void Start()
        {
            TableTests.LoadTables();

            // As Launcher.CreateSingletones: the analytics manager and the account; then as the
            // network proxy's Awake: the receivers these answers go to, and the network manager.
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Account>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Character>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Item>.CREATE();
            MonoSingletonUndyingPassive<RALNEZO.Network.Receiver.Vehicle>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.CREATE();
            // Their Start registers them for their packets.
            EngineLoop.Step();
        }

        internal static void Answer(IEvent packet, IEvent request)
        {
            packet.trigger = request;
            packet.Execute();
        }

        /// <summary>
        /// Login, then the lists SendUserInfoPacket asks for, then the user info.
        /// </summary>
        internal static void LogIn(string nickname)
        {
            LoginRes login = LoginRes.Instance();
            login.UserNo = 1001;
            login.nickname = nickname;
            login.nation = "TW";
            Answer(login, LoginReq.Instance());

            ListCharacterRes characters = ListCharacterRes.Instance();
            characters.character.Add(new ListCharacterRes.Character { id = "Miki", level = 2, exp = 150 });
            Answer(characters, ListCharacterReq.Instance());

            ListCarRes cars = ListCarRes.Instance();
            cars.car.Add(new ListCarRes.Car { gid = 501, id = "vivace", level = 3 });
            cars.car.Add(new ListCarRes.Car { gid = 502, id = "winner", level = 21 });
            Answer(cars, ListCarReq.Instance());

            UserItemRes items = UserItemRes.Instance();
            items.item.Add(new UserItemRes.Item { gid = 9001, id = "item_parts_speed_vivace", stack = 1, upgrade = 2, cargid = 502, carslot = 0 });
            items.item.Add(new UserItemRes.Item { gid = 9002, id = "I_cs_turbo", stack = 5 });
            Answer(items, UserItemReq.Instance());
        }

        internal static UserInfoRes UserInfo(long errorcode)
        {
            UserInfoRes info = UserInfoRes.Instance();
            info.errorcode = errorcode;
            info.time = 1765670400;
            info.info.gold = 12000;
            info.info.diamond = 35;
            info.info.stamina = 8;
            info.info.staminagen = 1765670100;
            info.info.curcar = 502;
            info.info.curcharacter = "Miki";
            info.info.inven_size_add_cash = 10;
            info.info.inven_size_add_mito = 5;
            info.info.garage_size_add_mito = 2;
            info.info.viplevel = 1;
            info.info.nation = "TW";
            return info;
        }

        [Fact]
        public void UserInfoAnswerFillsMyAccount()
        {
            Start();
            LogIn("Drifter");

            Watcher watcher = new Watcher();
            ContentChanged.Register(watcher);
            try
            {
                Answer(UserInfo(0), UserInfoReq.Instance());
            }
            finally
            {
                ContentChanged.Unregister(watcher);
            }

            // The nickname came with the login answer, the user number through the network
            // manager, the money with the user info.
            MyAccount my = MyAccount.Inst;
            Assert.Equal("Drifter", my.nickName);
            Assert.Equal(1001, my.GID);
            Assert.Equal(12000, my.stock.mito);
            Assert.Equal(35, my.stock.cash);
            Assert.Equal(new[] { Define.Contents.MainCharacter, Define.Contents.MainVehicle, Define.Contents.MyAccount }, watcher.seen);

            // The cars: the garage the car list filled, the one in use picked by curcar, with the
            // part the item list fitted to it.
            Assert.Equal(new long[] { 501, 502 }, RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList.ConvertAll(v => v.stock.GID));
            Assert.Equal(502, my.vehicle.stock.GID);
            Assert.Equal("winner", my.vehicle.stock.flyweight.ID);
            Assert.Equal(21, my.vehicle.stock.level);
            Assert.Equal(9001, my.vehicle.GetParts(0).stock.GID);
            Assert.Equal(22, RALNEZO.Content.Instance.Bag.Vehicle.Inst.Capacity);

            // The items, and the room the user info gives them (20 + 10 + 5).
            Assert.Equal(new long[] { 9001, 9002 }, RALNEZO.Content.Instance.Bag.Item.Inst.ItemList.ConvertAll(i => i.stock.GID));
            Assert.Equal(5, RALNEZO.Content.Instance.Bag.Item.Inst.GetExtraItem("I_cs_turbo").stock.stack);
            Assert.Equal(35, RALNEZO.Content.Instance.Bag.Item.Inst.Capacity);
            Assert.Equal(34, RALNEZO.Content.Instance.Bag.Item.Inst.CalcEmptySpace);

            // The driver in use, with its exp within its level (level 2 runs from 100 to 400).
            Assert.Equal("Miki", my.character.stock.ID);
            Assert.Equal(2, my.character.stock.level);
            Assert.Equal(50, my.character.stock.localExp);
            Assert.Equal(300, my.character.stock.localExpCap);
        }

        [Fact]
        public void AFailedUserInfoAnswerChangesNothing()
        {
            Start();
            LogIn("Drifter");
            Answer(UserInfo(0), UserInfoReq.Instance());

            long mitoBefore = MyAccount.Inst.stock.mito;
            RALNEZO.Content.Instance.Vehicle vehicleBefore = MyAccount.Inst.vehicle;

            UserInfoRes failed = UserInfo(-1);
            failed.info.gold = 1;
            failed.info.curcar = 501;
            failed.info.inven_size_add_cash = 90;

            Watcher watcher = new Watcher();
            ContentChanged.Register(watcher);
            try
            {
                Answer(failed, UserInfoReq.Instance());
            }
            finally
            {
                ContentChanged.Unregister(watcher);
            }

            // The receiver drops an answer with an error code: no change and nothing announced
            // (the error dialog is Proxy's, before it hands the packet on).
            Assert.Empty(watcher.seen);
            Assert.Equal(mitoBefore, MyAccount.Inst.stock.mito);
            Assert.Same(vehicleBefore, MyAccount.Inst.vehicle);
            Assert.Equal(35, RALNEZO.Content.Instance.Bag.Item.Inst.Capacity);
        }
    }
}
