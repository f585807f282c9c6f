/*
 * Tests the lobby's crew, rank, crew-battle and PvP screens end to end over a real connection.
 * Each test hands a body to PressInTheLobby, which resets the engine loop and the account, starts
 * a local server process, builds the singletons, logs in and connects, waits for the account's car
 * and driver, brings up the lobby, starts recording outgoing requests in a Sent handler, taps one
 * lobby button and then runs the body. Bodies click UI objects with UICamera.Click and poll with
 * Run until the screen reaches the expected state, then check both the widgets and the recorded
 * requests. The helpers build on one another: MasterOfAlpha uses TypeCrewName, and BattlePage uses
 * MasterOfAlpha and Reopen. Most bodies end by requiring EngineLoop.Exceptions to be empty, so any
 * exception a frame throws fails the test even when every other check passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Network;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The crew and rank screens from the lobby's buttons, online behind a Proxy against the game-server
    /// stand-in: the panels come up through UIPrefabLoader as LobbyUIRoot registers them.
    /// </summary>
    [Collection("Engine")]
    public class CrewTests
    {
        /// <summary>
        /// Collects the names of rivals announced by RivalDropped events, in the order they drop.
        /// The PvP test reads names[0] as the first racer dropped and expects that racer in third
        /// place on the result panel.
        /// </summary>
        class Dropped : EventManager.IHandler
        {
            public readonly List<string> names = new List<string>();
            /// <summary>
            /// Strips the "Rival:" prefix so that a stock named "Rival:Ace" is recorded as "Ace",
            /// the form the result labels are compared against.
            /// </summary>
            public void OnEvent(IEvent iEvent) { names.Add((iEvent as RivalDropped).stock.name.Replace("Rival:", "")); }
        }

        /// <summary>
        /// Records every request the client sends. Tests search the list with Find, FindLast,
        /// OfType and IndexOf to check what went out, with which fields, and in what order.
        /// </summary>
        class Sent : EventManager.IHandler
        {
            public readonly List<IEvent> requests = new List<IEvent>();
            /// <summary>
            /// The request is taken from the event's trigger. Because entries are appended in
            /// sending order, FindLast gives the latest request of a kind and index comparisons
            /// show ordering.
            /// </summary>
            public void OnEvent(IEvent iEvent) { requests.Add((iEvent as SendPacketEvent).trigger); }
        }

        /// <summary>
        /// Wraps NetworkTests.Run with a default budget of 500 frames. The assertions treat its
        /// result as whether done held within the budget. Callers pass smaller budgets such as 5,
        /// 50 or 100 where the state should settle quickly, so a stalled screen fails sooner.
        /// </summary>
        static bool Run(Func<bool> done, int frames = 500)
        {
            return NetworkTests.Run(done, frames);
        }

        /// <summary>Logged in and connected, in the lobby; presses the lobby button (the crew button unless told) and runs body.</summary>
        static void PressInTheLobby(Action<Sent> body, Define.LobbyAction button = Define.LobbyAction.OpenCrew)
        {
            // Resets the loop first so that objects and recorded exceptions from an earlier test
            // in the Engine collection do not carry into this one.
            EngineLoop.Reset();
            // A fresh account as the launcher makes it (its bags and ability container), not one
            // that another test left.
            MyAccount.Inst = null;
            // AccountTests.Start only builds a new MyAccount when MyAccount.Inst is null. Clearing
            // it here, together with the item bag, is what gives each test a fresh account rather
            // than the one the previous test filled.
            RALNEZO.Content.Instance.Bag.Item.Inst = null;
            // Loads the tables, creates the analytics manager, the account, the packet receivers
            // and the network manager, and steps once so their Start registers them for their
            // packets.
            AccountTests.Start();
            NetworkTests.RegisterSchemas();
            int port;
            // The server is started with the nickname "Racer" and reports its port. The using
            // block disposes the process and the finally block kills it, so a failed assertion
            // does not leave it running.
            using (Process server = NetworkTests.StartServer("Racer", out port))
            {
                // Created before the try block so the finally block can always unregister it, even
                // when setup fails before registration.
                var sent = new Sent();
                try
                {
                    // Points the client at the local server's port; the Proxy created below
                    // connects to this address.
                    BinaryProperty.gameServer = "127.0.0.1:" + port;
                    // As the launcher's start, its CreateSingletones and the network proxy's Awake.
                    MonoSingletonUndyingPassive<RTPool>.CREATE();
                    MonoSingletonUndyingPassive<Allocator>.CREATE();
                    LoadingCon.CREATE();
                    MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
                    MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
                    MonoSingletonUndyingPassive<CrewBattleManager>.CREATE();
                    MonoSingletonUndyingPassive<IngameAttb>.CREATE();
                    MonoSingletonUndyingPassive<GameModeManager>.CREATE();
                    MonoSingletonUndyingPassive<StageMoveState>.CREATE();
                    MonoSingletonUndyingPassive<PVPManager>.CREATE();
                    MonoSingletonUndyingPassive<LeaderBoard>.CREATE();
                    MonoSingletonUndyingPassive<Proxy>.CREATE();
                    // One step lets the Start methods of all the singletons just created run
                    // before login answers arrive.
                    EngineLoop.Step();
                    // Feeds login, character, car, item answers straight to the receivers with
                    // nickname "Racer" and UserNo 1001, before any socket is open.
                    AccountTests.LogIn("Racer");
                    NetworkTests.Connect();
                    // The account of a player who has played (Play asks for a car and a driver), as the
                    // login's requests leave it (its GID the login's UserNo).
                    LoginTests.HasPlayed(port);
                    // These three requests go over the network. The false argument is passed as it
                    // stands to each Send call.
                    RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
                    RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance(), false);
                    RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
                    // Waits until the user info reply has set the account's GID to 1001, taken
                    // from the login's UserNo, and the car and driver replies have set a vehicle
                    // and a character.
                    Assert.True(Run(() => 1001 == MyAccount.Inst.stock.GID && null != MyAccount.Inst.vehicle && null != MyAccount.Inst.character));
                    LoginTests.LobbyRootAlone();
                    LoginTests.LobbyViews();
                    // Registered only now, after login and the lobby are up, so the recorded list
                    // begins with the requests that the button press causes and excludes the login
                    // traffic.
                    SendPacketEvent.Register(sent);
                    // The default is the crew button. The rank and PvP tests pass RankOpen and
                    // StageOpen instead.
                    LoginTests.Tap(button);
                    body(sent);
                }
                finally
                {
                    // Unregisters the handler, kills the server and resets the loop, in that
                    // order, whether or not the body threw.
                    SendPacketEvent.Unregister(sent);
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        /// <summary>
        /// FindObjectOfType returns null until the join panel exists, so callers test it for null
        /// before using it.
        /// </summary>
        static CrewJoinPanel JoinPanel()
        {
            return Object.FindObjectOfType<CrewJoinPanel>();
        }

        static List<CrewTeamNode> Rows()
        {
            // Keeps only active team rows whose crew-name label is not blank, so the count equals
            // the number of crews actually listed. Calling it before the panel exists would
            // dereference null; the conditions that use it check JoinPanel first through
            // short-circuit &&.
            return JoinPanel().GetComponentsInChildren<CrewTeamNode>(false)
                .Where(n => n.FindChild<UILabel>("LABEL.CrewName").text != "").ToList();
        }

        /// <summary>Each of the lobby's buttons in turn (the crew's first): its screen comes up, and its close brings back the lobby.</summary>
        [Fact]
        public void EachLobbyButtonOpensItsScreenAndItsCloseBringsBackTheLobby()
        {
            // The crew button has already been tapped by PressInTheLobby, so the loop begins with
            // the crew screen already opening.
            PressInTheLobby(sent =>
            {
                // The lobby frame's title sprite is read once here. After each close it must read
                // "00Title_Lobby" again.
                UISprite title = LobbyUIRoot.Inst.GetComponentInChildren<MainFrameUIManager>().panelNameImage;
                foreach (Define.LobbyAction action in new[] { Define.LobbyAction.OpenCrew, Define.LobbyAction.GarageOpen, Define.LobbyAction.InventoryOpen, Define.LobbyAction.ShopOpen,
                    Define.LobbyAction.FriendOpen, Define.LobbyAction.MessageOpen, Define.LobbyAction.ChattingOpen, Define.LobbyAction.RankOpen, Define.LobbyAction.AchieveOpen, Define.LobbyAction.OptionOpen })
                {
                    // The crew action is skipped here because its tap has already been made.
                    if (Define.LobbyAction.OpenCrew != action)
                        LoginTests.Tap(action);
                    // Each screen is identified by a key built from LobbyButtonEvent and the
                    // action's int. A screen counts as up when it is the current DCPanel with
                    // OpenDone set, or the current DCFloatingPanel while visible. The failure
                    // message names the action and lists any exceptions.
                    var key = new UIKey(typeof(LobbyButtonEvent), (int)action);
                    Assert.True(Run(() => DCPanel.CompareCurrent(key) && DCPanel.Current.OpenDone || DCFloatingPanel.CompareCurrent(key) && DCFloatingPanel.Current.IsVisible, 100), action + "\n" + string.Join("\n", EngineLoop.Exceptions));
                    // The crew screen asks the server, then puts up its join panel: it closes once that is up.
                    Assert.True(Define.LobbyAction.OpenCrew != action || Run(() => null != JoinPanel()));
                    // Takes whichever of the two current panels matched the key.
                    Component screen = DCPanel.CompareCurrent(key) ? (Component)DCPanel.Current : DCFloatingPanel.Current;
                    // The crew screen's close object is named "BT.Close", while every other screen
                    // names it "Close".
                    Assert.True(UICamera.Click(screen.transform.Find(Define.LobbyAction.OpenCrew == action ? "BT.Close" : "Close").gameObject));
                    // A destroyed Unity object compares equal to null, so this waits up to 50
                    // frames for the screen to be destroyed and the lobby title to come back.
                    Assert.True(Run(() => null == screen && "00Title_Lobby" == title.spriteName, 50), action.ToString());
                }
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void WithNoCrewTheCrewButtonOpensTheJoinPanelListingTheServersCrews()
        {
            PressInTheLobby(sent =>
            {
                // Waits for the join panel to list two crews, the number of crews the server
                // returns for a player without a crew.
                Assert.True(Run(() => null != JoinPanel() && Rows().Count == 2), string.Join("\n", EngineLoop.Exceptions));
                // Opening the screen sends both a crew-state request and a name search. The search
                // fills the join panel's rows.
                Assert.Contains(sent.requests, r => r is GetMyGuildStateReq);
                Assert.Contains(sent.requests, r => r is FindGuildByNameReq);
                // The names are sorted before comparison, so the order of the rows does not
                // matter.
                Assert.Equal(new[] { "Drifters", "Nightrun" }, Rows().Select(n => n.FindChild<UILabel>("LABEL.CrewName").text).OrderBy(s => s));
                // A crew ID of 0 means the account has no crew.
                Assert.Equal(0, MyAccount.Inst.crew.stock.ID);
                Assert.False(Object.FindObjectOfType<CrewUIManager>().transform.Find("WIDGET.Tabs").gameObject.activeSelf);     // no crew, no crew tabs

                // A name searched for: only the crew that has it.
                JoinPanel().GetComponentInChildren<CrewSearchWidget>().FindChild<UIInput>("INPUT.FindCrew").value = "drift";
                // Clicking the search button sends the typed text. The test expects the lowercase
                // query "drift" to leave only the row "Drifters".
                Assert.True(UICamera.Click(JoinPanel().GetComponentInChildren<CrewSearchWidget>().FindChild("BT.FindCrew")));
                Assert.True(Run(() => Rows().Count == 1 && "Drifters" == Rows()[0].FindChild<UILabel>("LABEL.CrewName").text), string.Join("\n", EngineLoop.Exceptions));
                // The latest name search carries the query exactly as typed.
                Assert.Equal("drift", sent.requests.OfType<FindGuildByNameReq>().Last().guildname);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    
        /// <summary>
        /// Waits for the join panel with its two rows, opens the create popup, types the name and
        /// presses create. It returns the popup, and callers then look for the message box or the
        /// sent request.
        /// </summary>
        static CrewCreatePopup TypeCrewName(string name)
        {
            Assert.True(Run(() => null != JoinPanel() && Rows().Count == 2), string.Join("\n", EngineLoop.Exceptions));
            Assert.True(UICamera.Click(JoinPanel().transform.Find("BT.OpenCreateCrew").gameObject));
            // The true argument includes inactive children, so the popup is found whether or not
            // it is shown yet. The next line then requires that it is active.
            CrewCreatePopup popup = JoinPanel().GetComponentsInChildren<CrewCreatePopup>(true)[0];
            Assert.True(popup.gameObject.activeSelf);
            popup.FindChild<UIInput>("INPUT.CrewNaming").value = name;
            Assert.True(UICamera.Click(popup.FindChild("BT.CreateCrew")));
            // One step lets the click's handling run, so callers can check the sent CreateGuildReq
            // or count message boxes immediately afterwards.
            EngineLoop.Step();
            return popup;
        }

        [Fact]
        public void CreatingAlphaShowsTheCrewWithThePlayerAsMaster()
        {
            PressInTheLobby(sent =>
            {
                MessageBox box = null;
                // No name, then another crew's: the server refuses each, its box tells why, and no crew is made.
                foreach (var refused in new[] { Tuple.Create("", 1, PacketResultConsts.RegisterFail), Tuple.Create("Drifters", 59, PacketResultConsts.GuildnameAlreadyInUse) })
                {
                    TypeCrewName(refused.Item1);
                    Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())), string.Join("\n", EngineLoop.Exceptions));
                    Assert.Equal(RALNEZO.Content.Flyweight.PacketResult.POOL.Create(refused.Item2, refused.Item3).ToString(), box.lblContent.text);
                    // Dismissing the box leaves the account with no crew, which the crew ID of 0
                    // confirms each time.
                    Assert.True(UICamera.Click(box.noButton));
                    Assert.True(Run(() => null == Object.FindObjectOfType<MessageBox>()));
                    Assert.Equal(0, MyAccount.Inst.crew.stock.ID);
                }
                TypeCrewName("Alpha");
                // The name sent with the latest create request is "Alpha".
                Assert.Equal("Alpha", (sent.requests.FindLast(r => r is CreateGuildReq) as CreateGuildReq).guildname);
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())), string.Join("\n", EngineLoop.Exceptions));
                Assert.True(UICamera.Click(box.noButton));   // its one button carries the OK
                CrewWidget crew = null;
                // Waits until the crew widget exists and is active in the hierarchy, which happens
                // after the creation's OK is dismissed.
                Assert.True(Run(() => null != (crew = Object.FindObjectOfType<CrewWidget>()) && crew.gameObject.activeInHierarchy), string.Join("\n", EngineLoop.Exceptions));
                Assert.True(Run(() => "Alpha" == crew.FindChild<UILabel>("LABEL.CrewName").text));
                // The creator's own permission is Master.
                Assert.Equal((long)Define.CrewGrade.Master, MyAccount.Inst.crewMyInfo.stock.permission);
                // The member list shows grades through localized text, so the expected label is
                // built from the "MASTER" key. On failure, the message lists every grade label
                // found.
                string master = RALNEZO.Content.Flyweight.Localize.POOL.Create("MASTER").ToString();
                Assert.True(Run(() => crew.GetComponentsInChildren<CrewMemberNode>(false).Any(n => master == n.FindChild<UILabel>("LABEL.Grade").text)),
                    string.Join(",", crew.GetComponentsInChildren<CrewMemberNode>(true).Select(n => n.FindChild<UILabel>("LABEL.Grade").text)) + string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal("Alpha", MyAccount.Inst.crew.stock.name);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void ACrewNameOverSixteenLettersShowsItsMessageAndSendsNothing()
        {
            PressInTheLobby(sent =>
            {
                // Counts boxes before and after. "Seventeen_letters" has 17 characters, one over
                // the limit of 16, and exactly one box must come up within the single step
                // TypeCrewName takes.
                int boxes = MessageBox.Count;
                TypeCrewName("Seventeen_letters");
                Assert.Equal(boxes + 1, MessageBox.Count);
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("The inserted text exceeded the maximum length(16) of this text field.").ToString(),
                    Object.FindObjectOfType<MessageBox>().lblContent.text);
                // The result is ignored. The call only lets 20 frames pass, so a create request
                // sent late would still be recorded before the next check.
                Run(() => false, 20);
                Assert.DoesNotContain(sent.requests, r => r is CreateGuildReq);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    
        [Fact]
        public void ApplyingToACrewShowsThePendingNoticeAndItsCancelListsTheCrewsToJoinAgain()
        {
            PressInTheLobby(sent =>
            {
                Assert.True(Run(() => null != JoinPanel() && Rows().Count == 2), string.Join("\n", EngineLoop.Exceptions));
                // Picks the "Drifters" row by its label, because the rows' order is not fixed.
                CrewTeamNode row = Rows().First(n => "Drifters" == n.FindChild<UILabel>("LABEL.CrewName").text);
                EngineLoop.Step();   // the rows' Start binds their buttons
                Assert.True(UICamera.Click(row.FindChild("BT.JoinCrew")));
                MessageBox box = null;
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                // Yes confirms the application.
                Assert.True(UICamera.Click(box.yesButton));
                // The player's permission becomes Pending once the server answers.
                Assert.True(Run(() => (long)Define.CrewGrade.Pending == MyAccount.Inst.crewMyInfo.stock.permission), string.Join("\n", EngineLoop.Exceptions));
                // While an application is pending, the list shrinks to the applied crew alone,
                // showing its cancel button.
                Assert.True(Run(() => Rows().Count == 1 && Rows()[0].FindChild("BT.CancelJoin").activeInHierarchy), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal("Drifters", Rows()[0].FindChild<UILabel>("LABEL.CrewName").text);
                Assert.True(Rows()[0].FindChild("LABEL.NoticeJoin").activeInHierarchy);
                // The search widget's notice of a pending application is shown as well.
                Assert.True(JoinPanel().transform.Find("WIDGET.SearchCrew/LABEL.NoticeJoinCrew").gameObject.activeInHierarchy);
                // The first ApplyGuildReq is the application, and the id it carried for the
                // Drifters row is expected to be 11.
                Assert.Equal(11, (sent.requests.Find(r => r is ApplyGuildReq) as ApplyGuildReq).guildid);

                // Its cancel: gone from the crew (state 0), the search lists both crews to join again.
                EngineLoop.Step();
                // The step before this click lets the changed row bind its cancel button.
                Assert.True(UICamera.Click(Rows()[0].FindChild("BT.CancelJoin")));
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                Assert.True(UICamera.Click(box.yesButton));
                Assert.True(Run(() => Rows().Count == 2 && Rows().All(n => n.FindChild("BT.JoinCrew").activeInHierarchy)), string.Join("\n", EngineLoop.Exceptions));
                // The cancel is also sent as an ApplyGuildReq, so FindLast picks it over the
                // earlier application. It carries leave 1 and the same guild id.
                ApplyGuildReq cancel = sent.requests.FindLast(r => r is ApplyGuildReq) as ApplyGuildReq;
                Assert.Equal(1, cancel.leave);
                Assert.Equal(11, cancel.guildid);
                // After the cancel the permission falls below Pending, the state the server gives
                // back as 0.
                Assert.True(MyAccount.Inst.crewMyInfo.stock.permission < (long)Define.CrewGrade.Pending);
                Assert.False(JoinPanel().transform.Find("WIDGET.SearchCrew/LABEL.NoticeJoinCrew").gameObject.activeInHierarchy);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    
        [Fact]
        public void TheRankPanelListsTheAnswersRowsOpensARowsCardAndItsCrewTabListsCrews()
        {
            PressInTheLobby(sent =>
            {
                Object.Instantiate(Resources.Load("Scenes/Lobby/ViewCar"));     // the Lobby scene's car on show, which a card draws too
                // The rank rewards, as the login's SendUserInfoPacket asks for them.
                MonoSingletonUndyingPassive<GMSettingListener>.CREATE().ReqRankReward();
                // Asks for the crew rank rewards as well. Their arrival is awaited later, before
                // the reward widget is opened.
                GMSettingListener.INST.ReqCrewRankReward();
                RankListControl list = null;
                // Waits until the rank list shows two rows with a non-blank nickname.
                Assert.True(Run(() => null != (list = Object.FindObjectOfType<RankListControl>()) && list.GetComponentsInChildren<AbilityRankNode>(false).Count(n => n.lbNickName.text != "") == 2),
                    string.Join("\n", EngineLoop.Exceptions));
                // Two players, two rows: no blank one; the overall tab and the score kind are on.
                Assert.Equal(2, list.GetComponentsInChildren<AbilityRankNode>(false).Length);
                Transform tabs = list.GetComponentInParent<RankUIManager>().transform.Find("Tabs");
                RankToggleButton toggles = tabs.GetComponent<RankToggleButton>();
                // When the panel opens, the overall tab and the normal score kind are on and the
                // score sub-toggles are shown.
                Assert.True(toggles.total.value && !toggles.friend.value && toggles.normalScore.value && toggles.subToggleRoot.activeSelf);
                // The panel's first ranking request asks for the overall list (total 1) of normal
                // scores.
                RankingReq req = sent.requests.Find(r => r is RankingReq) as RankingReq;
                Assert.Equal(1, req.total);
                Assert.Equal((long)Define.RankType.NormalScore, req.ranktype);
                Assert.Equal(new[] { "Ace", "Blaze" }, list.GetComponentsInChildren<AbilityRankNode>(false).Select(n => n.lbNickName.text).Where(t => t != "").OrderBy(t => t));
                Assert.Equal("Total server ranking", list.descLabel.text);

                // A row's tap opens that player's card (UserInfo2Req).
                AbilityRankNode ace = list.GetComponentsInChildren<AbilityRankNode>(false).Single(n => "Ace" == n.lbNickName.text);
                // Tapping a row opens that player's card.
                Assert.True(UICamera.Click(ace.gameObject));
                Assert.True(Run(() => null != UserInfoViewer.Inst && UserInfoViewer.Inst.gameObject.activeSelf
                    && "Ace" == UserInfoViewer.Inst.GetComponentInChildren<AbilityPage>().character.licence.accountName.text), string.Join("\n", EngineLoop.Exceptions));
                // The card request for Ace carries the user number 21.
                Assert.Equal(21, sent.requests.OfType<UserInfo2Req>().Last().infouserno);
                // Closed, then another row's card: the car of each shows.
                Assert.True(UICamera.Click(UserInfoViewer.Inst.transform.Find("Close").gameObject));
                // Closing destroys the viewer, and its Inst then compares equal to null.
                Assert.True(Run(() => null == UserInfoViewer.Inst));
                Assert.True(UICamera.Click(list.GetComponentsInChildren<AbilityRankNode>(false).Single(n => "Blaze" == n.lbNickName.text).gameObject));
                Assert.True(Run(() => null != UserInfoViewer.Inst && UserInfoViewer.Inst.gameObject.activeSelf
                    && "Blaze" == UserInfoViewer.Inst.GetComponentInChildren<AbilityPage>().character.licence.accountName.text), string.Join("\n", EngineLoop.Exceptions));
                Assert.True(UICamera.Click(UserInfoViewer.Inst.transform.Find("Close").gameObject));

                // The PvP tab (ranktype 6): the ranked players by their PvP score, Blaze first.
                Assert.True(UICamera.Click(list.GetComponentInParent<RankUIManager>().transform.Find("Tabs/Score/PvpScore").gameObject));
                // The PvP score kind asks again with ranktype PVPScore and total 1. The wait ends
                // once Blaze is shown at rank "1".
                Assert.True(Run(() => sent.requests.OfType<RankingReq>().Any(r => (long)Define.RankType.PVPScore == r.ranktype && 1 == r.total)
                    && list.GetComponentsInChildren<AbilityRankNode>(false).Any(n => "Blaze" == n.lbNickName.text && "1" == n.lbRank.text)), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal("2", list.GetComponentsInChildren<AbilityRankNode>(false).Single(n => "Ace" == n.lbNickName.text).lbRank.text);

                // The friends' tab: the friends' ranking (total 0), its rows the two friends.
                Assert.True(UICamera.Click(list.GetComponentInParent<RankUIManager>().transform.Find("Tabs/FriendRank").gameObject));
                // The friends' tab sends total 0. Its non-blank rows, sorted, must be exactly
                // Alice and Bob.
                Assert.True(Run(() => sent.requests.OfType<RankingReq>().Any(r => 0 == r.total) && new[] { "Alice", "Bob" }.SequenceEqual(
                    list.GetComponentsInChildren<AbilityRankNode>(false).Select(n => n.lbNickName.text).Where(t => t != "").OrderBy(t => t))), string.Join("\n", EngineLoop.Exceptions));
                Assert.True(toggles.friend.value && !toggles.total.value);
                // Its PvP kind: asked for (ranktype PVPScore), its toggle on, its answer in.
                Assert.True(UICamera.Click(tabs.Find("Score/PvpScore").gameObject));
                // Checked right after the click, so the PVPScore request is sent within the
                // click's handling.
                Assert.Equal((long)Define.RankType.PVPScore, sent.requests.OfType<RankingReq>().Last().ranktype);
                Assert.True(toggles.pvpScore.value && !toggles.normalScore.value);
                // Waits until the rank cache under key (0, PVPScore) has a positive updatableAt,
                // which shows that the friends' PvP answer has been stored.
                Assert.True(Run(() => 0 < RALNEZO.Content.Instance.Bag.Rank.Inst.GetServerRank(RALNEZO.Content.Instance.Bag.Rank.CacheKey(0L, (long)Define.RankType.PVPScore)).updatableAt));

                // The crew tab: the crews' ranking (ranktype 7, CREWLEVEL), its rows the answer's.
                Assert.True(UICamera.Click(list.GetComponentInParent<RankUIManager>().transform.Find("Tabs/CrewRank").gameObject));
                // The crew tab's description is the localized "Crew_Ranking_Label" text.
                string crews = RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Ranking_Label").ToString();
                Assert.True(Run(() => crews == list.descLabel.text), list.descLabel.text + string.Join("\n", EngineLoop.Exceptions));
                // The crew tab asks with the CREWLEVEL ranking type.
                Assert.Equal((long)Define.RANKINGTYPE.CREWLEVEL, sent.requests.OfType<RankingReq>().Last().ranktype);
                // The crew answer is cached under key (2, CREWLEVEL). Its crews are the same two
                // names the list shows.
                var cache = RALNEZO.Content.Instance.Bag.Rank.Inst.GetServerRank(RALNEZO.Content.Instance.Bag.Rank.CacheKey(2L, (long)Define.RANKINGTYPE.CREWLEVEL));
                Assert.Equal(new[] { "Drifters", "Nightrun" }, cache.crews.Select(c => c.stock.name).OrderBy(t => t));
                Assert.Equal(new[] { "Drifters", "Nightrun" }, list.GetComponentsInChildren<AbilityRankNode>(false).Select(n => n.lbNickName.text).Where(t => t != "").OrderBy(t => t));
                // The crew tab hides the score sub-toggles.
                Assert.True(toggles.crew.value && !toggles.subToggleRoot.activeSelf);

                // The reward button: the stand-in's rank rewards, a frame each (the third place has none); the crews' on the CREW page.
                GMSettingListener.GMValues reward;
                // Waits until the crew reward setting has arrived, the answer to the request sent
                // at the start of this body. The value read into reward is not used.
                Assert.True(Run(() => GMSettingListener.INST.Get("rank_reward_guildbattle_fix_1", out reward)));
                RankRewardWidget rewards = list.GetComponentInParent<RankUIManager>().rewardWidget.GetComponent<RankRewardWidget>();
                Assert.True(UICamera.Click(list.GetComponentInParent<RankUIManager>().rewardButton));
                Assert.True(rewards.gameObject.activeSelf, string.Join("\n", EngineLoop.Exceptions));
                // The reward page opens with Score in the centre, CREW on the left and PVP on the
                // right.
                Assert.Equal(new[] { "Score", "CREW", "PVP" }, new[] { rewards.centerType.text, rewards.leftType.text, rewards.rightType.text });
                // Only active frames count: a car "falcon" X1, Cash X100 and the turbo item X3.
                // The names come from the vehicle and item pools.
                Assert.Equal(new[] { RALNEZO.Content.Flyweight.Vehicle.POOL.Get("falcon").Name + " X1", "Cash X100", RALNEZO.Content.Flyweight.Item.POOL.Get("I_cs_turbo").Name + " X3" },
                    rewards.frames.Where(f => f.gameObject.activeSelf).Select(f => f.itemName.text + " " + f.value.text));
                // A car reward shows the vehicle image and hides the item image, while an item
                // reward shows the item image.
                Assert.True(rewards.frames[0].vehicleImage.enabled && !rewards.frames[0].itemImage.enabled && rewards.frames[1].itemImage.enabled);
                // The left button brings CREW to the centre. Its single reward is Mito X30000.
                Assert.True(UICamera.Click(rewards.leftButton));
                Assert.Equal("CREW", rewards.centerType.text);
                Assert.Equal(new[] { "Mito X30000" }, rewards.frames.Where(f => f.gameObject.activeSelf).Select(f => f.itemName.text + " " + f.value.text));
                // The close button hides the reward widget.
                Assert.True(UICamera.Click(rewards.closeButton));
                Assert.False(rewards.gameObject.activeSelf);
                Assert.Empty(EngineLoop.Exceptions);
            }, Define.LobbyAction.RankOpen);
        }
    
        /// <summary>Creates the crew "Alpha" from the join panel and waits for its crew page, the player its one member and master.</summary>
        static CrewWidget MasterOfAlpha()
        {
            // Uses TypeCrewName, so it must be called while the join panel is showing its two
            // crews.
            TypeCrewName("Alpha");
            MessageBox box = null;
            Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
            // The box after creation has one button, reached as noButton.
            Assert.True(UICamera.Click(box.noButton));
            CrewWidget crew = null;
            // A member count of "1/50" shows that the new crew's page has loaded with the player
            // as its only member.
            Assert.True(Run(() => null != (crew = Object.FindObjectOfType<CrewWidget>()) && "1/50" == crew.FindChild<UILabel>("LABEL.MemberCountOn").text), string.Join("\n", EngineLoop.Exceptions));
            // One more step lets the page's children run Start before callers click them.
            EngineLoop.Step();
            return crew;
        }

        [Fact]
        public void TheMasterAcceptingAnApplicantMakesTheMemberCountTwoAndPicksTheirGrade()
        {
            PressInTheLobby(sent =>
            {
                CrewWidget crew = MasterOfAlpha();
                MessageBox box = null;
                // Shows the list of players waiting to join.
                Assert.True(UICamera.Click(crew.FindChild("BT.ViewWaitJoin")));
                CrewMemberNode applicant = null;
                // Waits for the row of the applicant "Rookie" among the active member rows.
                Assert.True(Run(() => null != (applicant = crew.GetComponentsInChildren<CrewMemberNode>(false).FirstOrDefault(n => "Rookie" == n.FindChild<UILabel>("LABEL.UserName").text))), string.Join("\n", EngineLoop.Exceptions));
                // One step lets the row bind its buttons before it is clicked.
                EngineLoop.Step();
                // The applicant's card.
                Assert.True(UICamera.Click(applicant.gameObject));
                Assert.True(Run(() => null != UserInfoViewer.Inst && UserInfoViewer.Inst.gameObject.activeSelf
                    && "Rookie" == UserInfoViewer.Inst.GetComponentInChildren<AbilityPage>().character.licence.accountName.text), string.Join("\n", EngineLoop.Exceptions));
                // The card is closed before the accept button is clicked.
                Assert.True(UICamera.Click(UserInfoViewer.Inst.transform.Find("Close").gameObject));
                // The button's name "BT.Aceppt" is used as it stands in the prefab.
                Assert.True(UICamera.Click(applicant.FindChild("BT.Aceppt")));
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                Assert.True(UICamera.Click(box.yesButton));
                // After the yes in the confirmation box and the server's answer, the count reads
                // "2/50".
                Assert.True(Run(() => "2/50" == crew.FindChild<UILabel>("LABEL.MemberCountOn").text), crew.FindChild<UILabel>("LABEL.MemberCountOn").text + string.Join("\n", EngineLoop.Exceptions));
                // Accepting sends a position grant of Driver for the new member.
                Assert.Equal((long)Define.CrewGrade.Driver, (sent.requests.Find(r => r is GrantGuildMemberPositionReq) as GrantGuildMemberPositionReq).position);

                // On the new member's card the master picks MANAGER from the grade list.
                Assert.True(UICamera.Click(crew.FindChild("BT.ViewMember")));
                CrewMemberNode member = null;
                // The member list is shown again and searched for "Rookie".
                Assert.True(Run(() => null != (member = crew.GetComponentsInChildren<CrewMemberNode>(false).FirstOrDefault(n => "Rookie" == n.FindChild<UILabel>("LABEL.UserName").text))), string.Join("\n", EngineLoop.Exceptions));
                Assert.True(UICamera.Click(member.gameObject));
                // On a member's card opened by the master, the grade picker is active.
                Assert.True(Run(() => null != UserInfoViewer.Inst && UserInfoViewer.Inst.memberPos.Active), string.Join("\n", EngineLoop.Exceptions));
                UIPopupList grade = UserInfoViewer.Inst.memberPos.popupList;
                Assert.True(UICamera.Click(grade.gameObject));
                // The drop-down's entries are named by their localized text, so the MANAGER entry
                // is found by that string.
                Assert.True(UICamera.Click(grade.transform.parent.Find("Drop-down List/" + RALNEZO.Content.Flyweight.Localize.POOL.Create("MANAGER")).gameObject));
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                Assert.True(UICamera.Click(box.yesButton));
                // Waits until a grant request with the Manager position has been recorded.
                Assert.True(Run(() => sent.requests.OfType<GrantGuildMemberPositionReq>().Any(r => (long)Define.CrewGrade.Manager == r.position)), string.Join("\n", EngineLoop.Exceptions));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void SettingBattleTypeFifteenShowsTheFifteenVsFifteenRule()
        {
            PressInTheLobby(sent =>
            {
                // The battle info is found under the crew widget's parent, where it sits beside
                // the crew page.
                CrewBattleInfo info = MasterOfAlpha().transform.parent.GetComponentInChildren<CrewBattleInfo>();
                Assert.True(UICamera.Click(info.FindChild("BT.PlayerSetting")));
                // The true argument finds the popup even while it is inactive. The next line
                // requires it to be shown after the click.
                CrewSetPlayerPopup popup = info.GetComponentsInChildren<CrewSetPlayerPopup>(true)[0];
                Assert.True(popup.gameObject.activeSelf);
                // One step lets the popup bind its buttons.
                EngineLoop.Step();
                Assert.True(UICamera.Click(popup.FindChild("BT.VS15")));
                Assert.True(UICamera.Click(popup.FindChild("BT.SettingOK")));
                MessageBox box = null;
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())), string.Join("\n", EngineLoop.Exceptions));
                // The server's answer brings up this exact confirmation text.
                Assert.Equal("15 vs 15 Rule set.", box.lblContent.text);
                // The request carries battle type 15.
                Assert.Equal(15, (sent.requests.Find(r => r is SetGuildBattleTypeReq) as SetGuildBattleTypeReq).battletype);
                // One step lets the battle info refresh its set-count label.
                EngineLoop.Step();
                Assert.Equal("15 vs 15", info.FindChild<UILabel>("LABEL.SetCount").text);
                Assert.True(UICamera.Click(box.noButton));
                // Dismissing the box closes the popup within five frames.
                Assert.True(Run(() => !popup.gameObject.activeSelf, 5));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void TheMastersLeaveShowsItsNoticeAndDisbandingSendsGuildDestroyAndClosesTheCrewScreen()
        {
            PressInTheLobby(sent =>
            {
                MasterOfAlpha();
                // A notice typed in: the crew screen opened again reads it back from the server.
                UIInput notice = Object.FindObjectOfType<CrewNoticeWidget>().FindChild<UIInput>("BT.EditNotice");
                notice.value = "Meet at nine";
                notice.Submit();
                RALNEZO.Content.Instance.Bag.Crew.Inst.Clear();     // as the next login finds it: no crew known yet
                // Opening the screen again must load the notice from the server, because the crew
                // bag was just cleared.
                Reopen();
                // The null-conditional covers frames in which the notice widget does not exist
                // yet.
                Assert.True(Run(() => "Meet at nine" == Object.FindObjectOfType<CrewNoticeWidget>()?.FindChild<UILabel>("LABEL.CrewNotice").text, 50));
                CrewWidget crew = null;
                Assert.True(Run(() => null != (crew = Object.FindObjectOfType<CrewWidget>()), 50));
                // The master's leave only shows the "Crew_Master_Leave" notice. After dismissing
                // it, no ApplyGuildReq has been sent.
                Assert.True(UICamera.Click(crew.FindChild("BT.LeaveCrew")));
                MessageBox box = null;
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Master_Leave").ToString(), box.lblContent.text);
                Assert.True(UICamera.Click(box.noButton));
                // Waits for the dismissed box to be destroyed.
                Assert.True(Run(() => null == box, 5));
                Assert.DoesNotContain(sent.requests, r => r is ApplyGuildReq);

                // Disbanding asks for confirmation with the "Crew_Disperse" text. Answering yes
                // sends the command.
                Assert.True(UICamera.Click(crew.FindChild("BT.DisperseCrew")));
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Disperse").ToString(), box.lblContent.text);
                Assert.True(UICamera.Click(box.yesButton));
                // Waits until the crew screen is gone and a UserInfoReq has been sent after the
                // first GeneralCmdReq. If no command had been recorded, FindIndex would give -1
                // and any user-info request would pass; the next assertion then requires that a
                // command was sent.
                Assert.True(Run(() => null == Object.FindObjectOfType<CrewUIManager>() && sent.requests.Any(r => r is UserInfoReq && sent.requests.IndexOf(r) > sent.requests.FindIndex(g => g is GeneralCmdReq))),
                    string.Join("\n", EngineLoop.Exceptions));
                // The command text for disbanding is "/guild destroy".
                Assert.Equal("/guild destroy", sent.requests.OfType<GeneralCmdReq>().Last().cmd);
                // Opened again: no crew, the crews to join.
                LoginTests.Tap(Define.LobbyAction.OpenCrew);
                // With the crew gone, the button shows the join panel with both crews again.
                Assert.True(Run(() => null != JoinPanel() && Rows().Count == 2), string.Join("\n", EngineLoop.Exceptions));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>The crew screen's close, then the lobby's crew button again.</summary>
        static void Reopen()
        {
            // Closes the crew screen and waits up to five frames for its destruction before
            // tapping the lobby's crew button.
            CrewUIManager screen = Object.FindObjectOfType<CrewUIManager>();
            Assert.True(UICamera.Click(screen.transform.Find("BT.Close").gameObject));
            Assert.True(Run(() => null == screen, 5));
            LoginTests.Tap(Define.LobbyAction.OpenCrew);
        }

        /// <summary>
        /// The master of Alpha, in today's battle against Nightrun, closes the crew screen, opens it again (its battle
        /// widget reads the battle as it opens) and opens the battle page from it.
        /// </summary>
        static CrewBattleMonitor BattlePage()
        {
            // MasterOfAlpha must run first, and the wait afterwards requires CrewBattleManager to
            // report a battle within 50 frames.
            MasterOfAlpha();
            Assert.True(Run(() => CrewBattleManager.INST.IsBattle, 50), string.Join("\n", EngineLoop.Exceptions));
            // The screen is closed and opened again so that the battle widget is built while a
            // battle is known.
            Reopen();
            CrewBattleInfo info = null;
            Assert.True(Run(() => null != (info = Object.FindObjectOfType<CrewBattleInfo>()), 50), string.Join("\n", EngineLoop.Exceptions));
            // The battle start button may come up a few frames after the widget exists, so this
            // waits for it separately.
            Assert.True(Run(() => info.FindChild("BT.BattleStart").activeInHierarchy, 50), string.Join("\n", EngineLoop.Exceptions));
            Assert.True(UICamera.Click(info.FindChild("BT.BattleStart")));
            CrewBattleMonitor page = null;
            Assert.True(Run(() => null != (page = Object.FindObjectOfType<CrewBattleMonitor>()), 50), string.Join("\n", EngineLoop.Exceptions));
            // One step lets the battle page's rows bind their buttons.
            EngineLoop.Step();
            return page;
        }

        [Fact]
        public void AHistoryWithOneWonBattleShowsOneWin()
        {
            PressInTheLobby(sent =>
            {
                CrewBattleMonitor page = BattlePage();
                // Opens the history tab. After one step, its rows with a non-blank day are read.
                Assert.True(UICamera.Click(page.transform.Find("BT.HistoryBattle").gameObject));
                EngineLoop.Step();
                string win = RALNEZO.Content.Flyweight.Localize.POOL.Create("WIN").ToString();
                CrewHistoryNode[] rows = page.GetComponentsInChildren<CrewHistoryNode>(false).Where(n => n.FindChild<UILabel>("LABEL.BattleDay").text != "").ToArray();
                // Exactly one battle is listed: a win against Nightrun.
                Assert.Single(rows);
                Assert.Equal(win, rows[0].FindChild<UILabel>("LABEL.ResultText").text);
                Assert.Equal("Nightrun", rows[0].FindChild<UILabel>("LABEL.RivalName").text);
                // The weekly score counts that one win.
                Assert.Equal(1, CrewBattleManager.INST.WeeklyScore.win);
                Assert.Contains(sent.requests, r => r is GetGuildBattleHistoryReq);

                // The crew tabs follow the page on show (the battle page, opened from the crew page); the crew tab brings back the crew page.
                CrewToggleButton tabs = Object.FindObjectOfType<CrewToggleButton>();
                // On the battle page the battle tab is on and the crew tab is off.
                Assert.True(tabs.FindChild<UIToggle>("TOGGLE.CrewBattle").value && !tabs.FindChild<UIToggle>("TOGGLE.Crew").value);
                Assert.True(UICamera.Click(tabs.FindChild("TOGGLE.Crew")));
                // The crew tab replaces the battle page with the crew page within 50 frames.
                Assert.True(Run(() => null != Object.FindObjectOfType<CrewWidget>() && null == Object.FindObjectOfType<CrewBattleMonitor>(), 50), string.Join("\n", EngineLoop.Exceptions));
                Assert.False(tabs.FindChild<UIToggle>("TOGGLE.CrewBattle").value);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void PlayingABattleSlotRunsARaceInCrewBattleModeWhoseEndSendsEndGuildBattleSlotReq()
        {
            PressInTheLobby(sent =>
            {
                // Picks the row whose round label reads "2". Playing it sends slot 1, as the
                // assertion after the race start shows.
                CrewBattleNode row = BattlePage().GetComponentsInChildren<CrewBattleNode>(false).First(n => "2" == n.FindChild<UILabel>("LABEL.Round").text);
                Assert.True(UICamera.Click(row.FindChild("BT.Play")));
                MessageBox box = null;
                Assert.True(Run(() => null != (box = Object.FindObjectOfType<MessageBox>())));
                global::Player.Scenes.PutUp("ABDestroyer");   // from here on each scene the code loads comes up with its roots
                // The start time bounds the logged exceptions that RaceJobTests.LoggedExceptions
                // checks at the end.
                float start = Time.realtimeSinceStartup;
                Assert.True(UICamera.Click(box.yesButton));
                PlayerStock car = null;
                // Loading the stage and its car can take many frames, so this waits up to 600 for
                // a PlayerStock and a ready race.
                Assert.True(Run(() => null != (car = Object.FindObjectOfType<PlayerStock>()) && Utility.IsIngameReadyFast(), 600), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal(1, (sent.requests.Find(r => r is EnterGuildBattleSlotReq) as EnterGuildBattleSlotReq).slot);
                // The battle runs on stage "stage_003" in CrewBattleMode, with a Distance mission.
                Assert.Equal("stage_003", RALNEZO.Content.Helper.StageHelper.ID(IngameAttb.INST.IStageInst));
                var mode = Assert.IsType<RALNEZO.GameMode.CrewBattleMode>(IngameAttb.INST.CurrentMode);
                Assert.Equal(Define.Quest.Distance, mode.MissionMode);

                EndGuildBattleSlotReq end = null;
                // The mito before the race. The slot's reward must add 500 to it.
                long mito = MyAccount.Inst.stock.mito;
                // The countdown and some 20 s driven; the stage's checkpoints may lie within the car's reach, so the
                // rest is not driven: the tank is let down to its last unit (as the mission test does), the run ends on fuel.
                EngineLoop.Step(900);
                // Leaves the car one unit of fuel, so the run ends without driving the stage to
                // its end.
                car.CurMainFuel = 1f;
                // Runs up to 900 more frames for the race to end and send its result.
                Assert.True(EngineLoop.RunUntil(() => null != (end = sent.requests.Find(r => r is EndGuildBattleSlotReq) as EndGuildBattleSlotReq), 900), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal(1, end.slot);
                // The sent result point is the distance score the game record computes for the
                // run.
                Assert.Equal(GameRecord.Inst.GetResultScore(Define.Quest.Distance), end.resultpoint);
                // The stand-in's answer: the slot won, 10 points, and 500 mito in the box.
                Assert.True(Run(() => 10 == MyAccount.Inst.crewMyInfo.battleSlot.battlePoint, 100), string.Join("\n", EngineLoop.Exceptions));
                // The result's boards run to the reward's cards; a card tapped, the chain ends at Close.
                Assert.True(EngineLoop.RunUntil(() => GameResultPanel.Inst.reward.gameObject.activeInHierarchy, 600), string.Join("\n", EngineLoop.Exceptions));
                // Tapping the first cover of the reward board lets the result chain go on to its
                // close button.
                Assert.True(UICamera.Click((GameResultPanel.Inst.reward as RewardBoard).cover[0]));
                Assert.True(EngineLoop.RunUntil(() => GameResultPanel.Inst.closeButton.activeInHierarchy, 600), string.Join("\n", EngineLoop.Exceptions));
                // The box's mito is the account's: the user info asked for after the answer (long since back) keeps it.
                Assert.Contains(sent.requests, r => r is UserInfoReq);
                // Requires the 500 mito from the slot's reward to survive the user info refresh
                // sent afterwards.
                Assert.Equal(mito + 500, MyAccount.Inst.stock.mito);
                Assert.Empty(EngineLoop.Exceptions);
                // No exceptions may have been logged since the race was started.
                Assert.Empty(RaceJobTests.LoggedExceptions(start));
            });
        }

        [Fact]
        public void APvpRaceRunsInPVPModeWithItsRivalsAndItsEndShowsTheResultWithThePlayersName()
        {
            // The settings file of the CDN stand-in holds the PvP room size and drop times.
            bool bundles = GameStartingInfo.useAssetBundle;
            // The CDN server runs only for the settings step and is disposed once the step is
            // done.
            using (var cdn = new SettingsTests.Cdn(StartTests.CdnFolder()))
                SettingsTests.RunSettingsStep(cdn.port);
            GameStartingInfo.useAssetBundle = bundles;
            // The room size of 3 and the first drop time of 3 s come from the settings file that
            // was just read.
            Assert.Equal(3, BinaryProperty.GetInt("PVP.RoomSize"));
            Assert.Equal(3f, BinaryProperty.GetFloat("PVP.FirstDropSec"));

            PressInTheLobby(sent =>
            {
                // The stage panel's PvP button.
                DCPanel stages = null;
                // The stage panel opened by the StageOpen button must contain the "World/PVP"
                // object.
                Assert.True(Run(() => null != (stages = DCPanel.Current) && null != stages.transform.Find("World/PVP"), 100), string.Join("\n", EngineLoop.Exceptions));
                global::Player.Scenes.PutUp("ABDestroyer");
                float start = Time.realtimeSinceStartup;
                Assert.True(UICamera.Click(stages.transform.Find("World/PVP").gameObject));
                PlayerStock car = null;
                Assert.True(Run(() => null != (car = Object.FindObjectOfType<PlayerStock>()) && Utility.IsIngameReadyFast(), 600), string.Join("\n", EngineLoop.Exceptions));
                // The players request carries the room size and check interval, both 3 here,
                // matching the values read from the settings.
                PvpGetPlayersReq players = sent.requests.Find(r => r is PvpGetPlayersReq) as PvpGetPlayersReq;
                Assert.Equal(3, players.roomsize);
                Assert.Equal(3, players.checktimeinterval);
                Assert.Contains(sent.requests, r => r is PvpStartReq);
                var mode = Assert.IsType<RALNEZO.GameMode.PVPMode>(IngameAttb.INST.CurrentMode);
                // The mode's rivals include the player's own nickname, "Racer". On the leader
                // board the player's car is named "Player" instead.
                Assert.Equal(new[] { "Ace", "Blaze", "Racer" }, mode.Rivals.Select(a => a.nickName).OrderBy(n => n));
                // The race loads the map that the players request named.
                Assert.Equal(players.mapid, RALNEZO.Content.Helper.StageHelper.ID(IngameAttb.INST.IStageInst));

                // Its two rivals and the player's car race on the leader board.
                Assert.True(Run(() => 3 == LeaderBoard.INST.Racers.Count, 100), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal(new[] { "Ace", "Blaze", "Player" }, LeaderBoard.INST.Racers.Select(r => r.racerName).OrderBy(n => n));
                // Each rival's body carries its car's model.
                Assert.True(Run(() => 2 == Object.FindObjectsOfType(typeof(Rival)).Count(r => 1 == ((Rival)r).transform.Find("Geometry/Body").childCount), 100));
                // Over each rival's car its marker on the race screen, with its name.
                Func<UIIngameRivalIcon[]> icons = () => Object.FindObjectsOfType(typeof(UIIngameRivalIcon)).Cast<UIIngameRivalIcon>().ToArray();
                Assert.True(Run(() => 2 == icons().Length, 100), string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal(new[] { "Ace", "Blaze" }, icons().Select(i => i.label.text).OrderBy(n => n));
                var dropped = new Dropped();
                RivalDropped.Register(dropped);
                // The countdown after the opening shot starts the engines; the last racer drops every 3 s.
                // The player boosts at the start and leaves the others behind.
                Assert.True(EngineLoop.RunUntil(() => LeaderBoard.INST.NextDropAt < float.MaxValue, 900), string.Join("\n", EngineLoop.Exceptions));
                // Each rival's car carries its booster effect (FXFactory's PlayerBooster) on its booster dummy.
                Assert.Equal(new[] { 1, 1 }, Object.FindObjectsOfType(typeof(Rival)).Select(r => (r as Rival).Boosters.Count));
                // Boosting at the start puts the player ahead of both rivals before the drops
                // begin.
                Assert.True(UICamera.Click(Object.FindObjectOfType<BoosterButton>().gameObject));
                // Up to 1500 frames for the race to end. On failure, the message shows the
                // checkpoint count.
                Assert.True(EngineLoop.RunUntil(() => sent.requests.Any(r => r is PvpEndReq), 1500), LeaderBoard.INST.NumCheckPoint + string.Join("\n", EngineLoop.Exceptions));
                RivalDropped.Unregister(dropped);
                // At least two checkpoint requests must have been sent during the race.
                Assert.True(sent.requests.OfType<PvpCheckpointReq>().Count() >= 2);
                Assert.True(Run(() => null != PvpResultPanel.Inst && PvpResultPanel.Inst.gameObject.activeSelf, 100), string.Join("\n", EngineLoop.Exceptions));
                // Each racer at its car's speed; each name at its place (the winner first, the first dropped third).
                Func<string, float> speed = n => LeaderBoard.INST.Racers.First(r => r.racerName == n).stock.maxSpeed;
                Assert.True(speed("Blaze") < speed("Ace"));     // Ace's car and driver are of higher levels
                // The player's car matches Ace's top speed.
                Assert.Equal(speed("Ace"), car.maxSpeed);       // the player's, as its own car and driver give it
                Assert.Equal("Player", LeaderBoard.INST.Winner.racerName);
                // First place is the player's nickname in colour markup. Second place is the rival
                // dropped second, and third place is the rival dropped first.
                Assert.Equal(new[] { "[ffff00]Racer[-]", dropped.names[1], dropped.names[0] },
                    new[] { "Rank1", "Rank2", "Rank3" }.Select(n => PvpResultPanel.Inst.transform.Find(n).GetComponent<UILabel>().text));
                Assert.Empty(RaceJobTests.LoggedExceptions(start));
                // Its button back to the lobby.
                Assert.True(UICamera.Click(PvpResultPanel.Inst.transform.Find("Main").gameObject));
                // The result panel's Main button loads the Lobby scene and destroys the panel
                // within 600 frames.
                Assert.True(Run(() => "Lobby" == Application.loadedLevelName && !PvpResultPanel.Inst, 600), string.Join("\n", EngineLoop.Exceptions));
                Assert.Empty(EngineLoop.Exceptions);
            }, Define.LobbyAction.StageOpen);
        }
    }
}
