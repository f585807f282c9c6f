/*
 * End-to-end tests that drive the lobby's friend, chat, mail, reward, invite and friend-helper
 * screens inside the engine, against a server process started on a local port. Every test except
 * the race one runs its body through WithLobby, which starts the server, builds the lobby as login
 * leaves it, runs the body and then kills the server and resets the loop. The body clicks controls
 * with UICamera.Click and steps frames with Run until a condition holds. It then checks both the
 * widgets and shared singletons such as Bag.Friend.Inst and MyAccount.Inst, and the requests it
 * caught through SendPacketEvent. Sharing the "Engine" collection keeps xUnit from running these
 * tests in parallel with each other.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;
using UnityEngine;
using RALNEZO.UI.Lobby.Stage.Equipment;
using Xunit;

namespace Game.Tests
{
    /// <summary>The friend screen, from the lobby's button, against the game-server stand-in.</summary>
    [Collection("Engine")]
    public class SocialTests
    {
        /// <summary>
        /// Steps the engine through NetworkTests.Run for at most frames frames; callers that pass a
        /// condition of false only want frames to pass and ignore the result.
        /// </summary>
        static bool Run(Func<bool> done, int frames = 400)
        {
            return NetworkTests.Run(done, frames);
        }

        /// <summary>
        /// The lobby as the code leaves it after login: tables, account, the proxy with its receivers
        /// connected to the stand-in, the loaders and LobbyUIRoot; then what SendUserInfoPacket asks
        /// for at login (the account and the friend list).
        /// </summary>
        static void Lobby(int port)
        {
            TableTests.LoadTables();
            new GameObject("Parser").AddComponent<RALNEZO.Network.PacketSchema.Parser>();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            // The friend bag is a singleton that outlives one test, so it is emptied here;
            // otherwise the count of four checked below could include rows from an earlier test.
            Bag.Friend.Inst.Clear();
            // Points the game-server address at the local port, before the proxy below is created
            // and connects.
            BinaryProperty.gameServer = "127.0.0.1:" + port;
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            LoginTests.LobbyRootAlone();
            LoginTests.LobbyViews();
            Singleton<Chatting>.INST();
            MonoSingletonUndyingPassive<FacebookHelper>.CREATE();
            // One engine step runs before connecting, so the components created above get a frame
            // first.
            EngineLoop.Step();
            NetworkTests.Connect();

            RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(ListFriendReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
            // Waits for all four answers: a capacity of 15, a character and vehicle on the
            // account, and four friend rows in all, e.g. two friends + one sent request + one
            // received request = 4.
            Assert.True(Run(() => 15 == Bag.Friend.Inst.Capacity && null != MyAccount.Inst.character && null != MyAccount.Inst.vehicle && 4 == Bag.Friend.Inst.BothFriendList.Count + Bag.Friend.Inst.SendReqsFriendList.Count + Bag.Friend.Inst.RecvReqsFriendList.Count));
        }

        internal static void Press(Define.LobbyAction action)
        {
            LoginTests.Tap(action);
        }

        static void Tab(string name)
        {
            // Looks the tab up by its child name under the current friend screen; Find returns
            // null for a wrong name, so the test fails there with an exception rather than an
            // assertion.
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find(name).gameObject));
        }

        static string[] Rows<T>(SubPanel panel) where T : FriendWidget
        {
            // Inactive children are included and then filtered by activeSelf and by a non-empty
            // name, and the names are sorted, so assertions compare sets of visible names whatever
            // order the list shows them in.
            return panel.GetComponentsInChildren<T>(true).Where(w => w.gameObject.activeSelf && w.accountName.text != "").Select(w => w.accountName.text).OrderBy(n => n).ToArray();
        }

        static string Text(string key)
        {
            // The localized text for a key, used to compare a message box with what the game would
            // show.
            return RALNEZO.Content.Flyweight.Localize.POOL.Create(key).ToString();
        }

        static MessageBox Box()
        {
            // The last message box found, or null when none is open.
            return UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)).Cast<MessageBox>().LastOrDefault();
        }

        static T Row<T>(string nickname) where T : FriendWidget
        {
            // The first visible row of type T on the current sub-panel whose name matches exactly,
            // or null.
            return SubPanel.Current.GetComponentsInChildren<T>(true).FirstOrDefault(w => w.gameObject.activeSelf && w.accountName.text == nickname);
        }

        /// <summary>Types a nickname into the search tab's own input and presses its search button.</summary>
        static void Search(string nickname)
        {
            var panel = (AddPlayerPanel)SubPanel.Current;
            // The text goes into the UIInput on the label's parent, which is what the search
            // button reads.
            panel.inputLabel.transform.parent.GetComponent<UIInput>().value = nickname;
            Assert.True(UICamera.Click(panel.searchButton));
        }

        static void Yes()
        {
            MessageBox box = null;
            // Waits up to 50 frames for a confirmation box to open.
            Assert.True(Run(() => null != (box = Box()), 50));
            Assert.True(UICamera.Click(box.yesButton));
            // Lets five frames pass after the click, so the work the confirmation starts runs
            // while the caller is still inside, e.g. inside a Sending block that collects the
            // request.
            Run(() => false, 5);
        }

        static void OpenFriends()
        {
            Press(Define.LobbyAction.FriendOpen);
            // Opening counts as done only once the list panel is current and shows at least one
            // row, i.e. the friend list has arrived.
            Assert.True(Run(() => SubPanel.Current is FriendListPanel && Rows<FriendNode>(SubPanel.Current).Length > 0));
            Assert.IsType<FriendUIManager>(DCPanel.Current);
        }

        /// <summary>The lobby against the stand-in; with settings, after the program's settings step read the CDN stand-in's file.</summary>
        internal static void WithLobby(Action test, bool settings = false)
        {
            // Reset comes first, so the loop starts empty even when an earlier test stopped
            // midway.
            EngineLoop.Reset();
            int port;
            using (var cdn = settings ? new SettingsTests.Cdn(StartTests.CdnFolder()) : null)
            using (Process server = NetworkTests.StartServer("Tester", out port))
            {
                try
                {
                    // The settings step runs before login only when asked for, against the CDN
                    // folder served on its own port.
                    if (null != cdn)
                        SettingsTests.RunSettingsStep(cdn.port);
                    LoginTests.HasPlayed(port);
                    Lobby(port);
                    test();
                }
                finally
                {
                    // The finally block kills the server and resets the loop even when an
                    // assertion in test fails, so the next test in the collection starts clean.
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        [Fact]
        public void FriendOpenListsFriendsAndSentRequestsAgainstCapacity()
        {
            WithLobby(() =>
            {
                // The received request marks the friend button as new, until the button is tapped.
                UISprite fresh = LobbyUIRoot.Inst.transform.Find("MainFrame.prefab/Friend/New").GetComponent<UISprite>();
                Assert.True(fresh.enabled);
                OpenFriends();
                Assert.False(fresh.enabled);
                // "3 / 15" below is two friends plus one sent request, over a capacity of 15.
                var panel = (FriendListPanel)SubPanel.Current;
                // Two friends and one sent request; the received one is not on this tab.
                Assert.Equal("3 / 15", panel.friendCountLabel.text);
                Assert.Equal(new[] { "Alice", "Bob", "Carol" }, Rows<FriendNode>(panel));
                FriendNode alice = panel.GetComponentsInChildren<FriendNode>(true).First(n => n.accountName.text == "Alice");
                Assert.Equal("Lv. 12", alice.level.text);
                Assert.True(alice.mitronButton.activeSelf);
                // Carol is the sent request, so her row shows the requesting mark instead of being
                // a plain friend.
                Assert.True(panel.GetComponentsInChildren<FriendNode>(true).First(n => n.accountName.text == "Carol").requesting.activeSelf);
            });
        }

        [Fact]
        public void SearchingAKnownNicknameAndRequestingListsASentRequest()
        {
            WithLobby(() =>
            {
                OpenFriends();
                Tab("SuggestUser");
                Assert.True(Run(() => SubPanel.Current is AddPlayerPanel && null != Row<AddPlayerNode>("Erin")));
                // The suggestions: the other players but the friends and the requests sent and received.
                Assert.Equal(new[] { "Erin", "Frank" }, Rows<AddPlayerNode>(SubPanel.Current));
                Search("Erin");
                // The search's answer fills Bag.Stranger.Inst.searched; the list then narrows to
                // that one player.
                Assert.True(Run(() => null != Bag.Stranger.Inst.searched && "Erin" == Bag.Stranger.Inst.searched.stock.nickName));
                Assert.True(Run(() => Rows<AddPlayerNode>(SubPanel.Current).SequenceEqual(new[] { "Erin" })));
                Assert.True(UICamera.Click(Row<AddPlayerNode>("Erin").requestButton));
                Yes();
                // The request's answer adds a row under number 15 to the friend bag; the test
                // expects its stock state to be 2.
                Assert.True(Run(() => null != Bag.Friend.Inst.Get(15)));
                Assert.Equal(2, Bag.Friend.Inst.Get(15).stock.state);

                Tab("FriendList");
                Assert.True(Run(() => SubPanel.Current is FriendListPanel && Rows<FriendNode>(SubPanel.Current).Contains("Erin")));
                // Erin's sent request raises the count from 3 to 4: two friends plus two sent
                // requests.
                Assert.Equal("4 / 15", ((FriendListPanel)SubPanel.Current).friendCountLabel.text);
                Assert.True(Row<FriendNode>("Erin").requesting.activeSelf);
            });
        }

        [Fact]
        public void SearchingAnUnknownNicknameShowsNotFoundAndAddsNoOne()
        {
            WithLobby(() =>
            {
                OpenFriends();
                Tab("SuggestUser");
                Assert.True(Run(() => SubPanel.Current is AddPlayerPanel && null != Row<AddPlayerNode>("Erin")));
                Search("Nobody");
                Assert.True(Run(() => null != Box() && Text("not_found") == Box().lblContent.text));
                // A failed search leaves no searched player and the total of four friend rows
                // unchanged.
                Assert.Null(Bag.Stranger.Inst.searched);
                Assert.Equal(4, Bag.Friend.Inst.BothFriendList.Count + Bag.Friend.Inst.SendReqsFriendList.Count + Bag.Friend.Inst.RecvReqsFriendList.Count);
            });
        }

        [Fact]
        public void AcceptingAReceivedRequestMakesAFriend()
        {
            WithLobby(() =>
            {
                OpenFriends();
                Tab("AcceptFriend");
                Assert.True(Run(() => SubPanel.Current is RequestFriendPanel && null != Row<RequestFriendNode>("Dave")));
                Assert.True(UICamera.Click(Row<RequestFriendNode>("Dave").acceptButton));
                Yes();
                Assert.True(Run(() => Bag.Friend.Inst.BothFriendList.Any(f => f.stock.nickName == "Dave")));
                // Accepting Dave moves him from received requests to friends, leaving the received
                // list empty.
                Assert.Empty(Bag.Friend.Inst.RecvReqsFriendList);

                Tab("FriendList");
                Assert.True(Run(() => SubPanel.Current is FriendListPanel && Rows<FriendNode>(SubPanel.Current).Contains("Dave")));
                // Three friends and one sent request now give "4 / 15".
                Assert.Equal("4 / 15", ((FriendListPanel)SubPanel.Current).friendCountLabel.text);
                Assert.True(Row<FriendNode>("Dave").mitronButton.activeSelf);
            });
        }

        /// <summary>
        /// Collects the trigger request of every send event while registered.
        /// </summary>
        class Sent : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<IEvent> requests = new System.Collections.Generic.List<IEvent>();
            public void OnEvent(IEvent iEvent) { requests.Add((iEvent as SendPacketEvent).trigger); }
        }

        /// <summary>The requests sent while act runs.</summary>
        static Sent Sending(Action act)
        {
            var sent = new Sent();
            // The handler is unregistered in finally, so a failed assertion inside act does not
            // leave it collecting for later tests.
            SendPacketEvent.Register(sent);
            try
            {
                act();
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }
            return sent;
        }

        /// <summary>The lobby's chat button, then a line typed into the window's own input and submitted.</summary>
        static LobbyChatting Chat(string line, Sent sent)
        {
            Press(Define.LobbyAction.ChattingOpen);
            LobbyChatting chat = null;
            Assert.True(Run(() => null != (chat = UnityEngine.Object.FindObjectOfType<LobbyChatting>())));
            // Three frames pass before typing so the window has run its first updates.
            Run(() => false, 3);
            // Only the submit is watched, so requests sent while the window opened are not
            // collected.
            SendPacketEvent.Register(sent);
            try
            {
                chat.input.value = line;
                chat.input.Submit();
                Run(() => false, 3);
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }
            return chat;
        }

        [Fact]
        public void ASubmittedChatLineAppears()
        {
            WithLobby(() =>
            {
                var sent = new Sent();
                TweenRotation fresh = LobbyUIRoot.Inst.transform.Find("MainFrame.prefab/Chatting").GetComponent<TweenRotation>();
                // The chat button's rotation tween is off before any line arrives.
                Assert.False(fresh.enabled);
                LobbyChatting chat = Chat("Hello racers", sent);
                // The to-whom popup starts at ALL: all-chat (0); its CREW entry sends crew chat (1).
                Assert.Equal(0, sent.requests.OfType<ChatReq>().Single().chattype);
                // The line shows, and the lobby's chat button turns to tell of it.
                Assert.True(Run(() => chat.textList.textLabel.text.Contains("Tester : Hello racers") && fresh.enabled));
                // Within ten frames the tween has turned the button away from a zero angle.
                Assert.True(Run(() => 0 != fresh.transform.localEulerAngles.z, 10));
                Assert.True(UICamera.Click(chat.messageToBtn.gameObject));
                // Picks the popup's second entry by its name under "Drop-down List", which closes
                // the popup.
                Assert.True(UICamera.Click(chat.messageToBtn.transform.parent.Find("Drop-down List/" + chat.messageToBtn.items[1]).gameObject));
                Assert.False(chat.messageToBtn.isOpen);
                // Single with a predicate throws unless exactly one ChatReq has chat type 1, so
                // this line is itself the check.
                Sending(() => { chat.input.value = "Crew only"; chat.input.Submit(); }).requests.OfType<ChatReq>().Single(r => 1 == r.chattype);
            });
        }

        [Fact]
        public void AChatLineWithASlangWordShowsCannotUseBadwordAndSendsNothing()
        {
            WithLobby(() =>
            {
                var sent = new Sent();
                LobbyChatting chat = Chat("what a slangword", sent);
                RALNEZO.Content.Instance.Localize message = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_use_badword");
                // The expected message is the localized text with its placeholder replaced by the
                // rejected word.
                message.Set("<Etc>", "slangword");
                Assert.NotNull(Box());
                Assert.Equal(message.ToString(), Box().lblContent.text);
                // A rejected line sends no ChatReq and never reaches the chat text.
                Assert.Empty(sent.requests.OfType<ChatReq>());
                Assert.DoesNotContain("slangword", chat.textList.textLabel.text);
            });
        }

        [Fact]
        public void TakingACashMessageRemovesItAndRaisesCash()
        {
            WithLobby(() =>
            {
                Press(Define.LobbyAction.MessageOpen);
                MessageNode alice = null;
                Assert.True(Run(() => null != (alice = UnityEngine.Object.FindObjectsOfType(typeof(MessageNode)).Cast<MessageNode>()
                    .FirstOrDefault(n => n.gameObject.activeInHierarchy && "Alice" == n.senderName.text))));
                // Each mail's text has no placeholder left, and is dated today.
                foreach (MessageNode node in UnityEngine.Object.FindObjectsOfType(typeof(MessageNode)).Cast<MessageNode>().Where(n => n.gameObject.activeInHierarchy))
                {
                    Assert.DoesNotContain("<Etc>", node.messageLabel.text);
                    Assert.Equal(DateTime.Today.ToShortDateString(), node.dateLabel.text);
                }
                // Cash is read before the click so the rise can be checked: after taking Alice's
                // mail it must be 30 higher.
                long cash = MyAccount.Inst.stock.cash;
                Assert.True(UICamera.Click(alice.takeItButton));
                Assert.True(Run(() => cash + 30 == MyAccount.Inst.stock.cash));
                Assert.True(Run(() => !UnityEngine.Object.FindObjectsOfType(typeof(MessageNode)).Cast<MessageNode>()
                    .Any(n => n.gameObject.activeInHierarchy && "Alice" == n.senderName.text)));
                // After taking, the message stored under number 2 has msgState 3.
                Assert.Equal(3, Bag.Message.Inst.Get(2).stock.msgState);

                // Opened again: the server's list has it no more.
                var mailbox = DCFloatingPanel.Current;
                Assert.True(UICamera.Click(mailbox.transform.Find("Close").gameObject));
                // A destroyed Unity object compares equal to null, so this waits until the mailbox
                // panel is closed.
                Assert.True(Run(() => null == mailbox));
                Press(Define.LobbyAction.MessageOpen);
                // Reopening asks the server again: message 1 is still listed and message 2 is
                // gone.
                Assert.True(Run(() => null != Bag.Message.Inst.Get(1) && null == Bag.Message.Inst.Get(2)));
            });
        }

        [Fact]
        public void RemovingAFriendDropsIt()
        {
            WithLobby(() =>
            {
                OpenFriends();
                Assert.True(UICamera.Click(Row<FriendNode>("Bob").delButton));
                Yes();
                // Bob's row is stored under number 12; deleting him removes it from the bag.
                Assert.True(Run(() => null == Bag.Friend.Inst.Get(12)));
                Assert.True(Run(() => !Rows<FriendNode>(SubPanel.Current).Contains("Bob")));
                // With Bob gone, one friend and one sent request give "2 / 15".
                Assert.Equal("2 / 15", ((FriendListPanel)SubPanel.Current).friendCountLabel.text);
            });
        }

        [Fact]
        public void AConfirmedGiftSendsSendMessageboxReqAndGreysTheButton()
        {
            WithLobby(() =>
            {
                OpenFriends();
                FriendNode alice = Row<FriendNode>("Alice");
                UISprite gift = alice.mitronButton.GetComponent<UISprite>();
                Assert.StartsWith("Logged in ", alice.lbLastDate.text);
                Assert.Equal(Color.white, gift.color);
                Sent sent = Sending(() =>
                {
                    Assert.True(UICamera.Click(alice.mitronButton));
                    Yes();
                });
                // The gift goes to Alice, whom the request names as user 11.
                Assert.Equal(11, sent.requests.OfType<SendMessageboxReq>().Single().FriendUserNo);
                // After the send, the button turns to its second colour, which is not white.
                Assert.True(Run(() => alice.button2ndCollor == gift.color));
                Assert.NotEqual(Color.white, gift.color);
                // No exception was recorded while the gift ran.
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    
        [Fact]
        public void AFriendRowsClickOpensThePopupWithThatNickname()
        {
            WithLobby(() =>
            {
                // The Lobby scene's car on show, which draws the players' cars, and its render textures.
                UnityEngine.Object.Instantiate(Resources.Load("Scenes/Lobby/ViewCar"));
                // The render-texture pool is created here, as the launcher would, since the viewer
                // draws the car into one.
                MonoSingletonUndyingPassive<RTPool>.CREATE();     // as the launcher
                OpenFriends();
                Sent sent = Sending(() =>
                {
                    Assert.True(UICamera.Click(Row<FriendNode>("Bob").gameObject));
                    // Loaded, hidden at its start, then shown on the answer.
                    Assert.True(Run(() => null != UserInfoViewer.Inst && UserInfoViewer.Inst.gameObject.activeSelf
                        && "Bob" == UserInfoViewer.Inst.GetComponentInChildren<AbilityPage>().character.licence.accountName.text));
                });
                // Bob's car, once its model is up.
                Assert.True(Run(() => UserInfoViewer.Inst.renderTex.gameObject.activeSelf && null != ViewCar.Inst.transform.Find("Vivace(Clone)")));
                // The viewer asks for Bob's details with a UserInfo2Req naming user 12.
                Assert.Equal(12, sent.requests.OfType<UserInfo2Req>().Single().infouserno);
                // The viewer panel comes up at depth 100.
                Assert.Equal(100, UserInfoViewer.Inst.Panel.depth);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>The friend screen's tab of reward tiers, once its count label shows the stand-in's answer.</summary>
        static T CountTab<T>(string tab, Func<T, UILabel> count) where T : SubPanel
        {
            OpenFriends();
            Tab(tab);
            T panel = null;
            // The tab is ready only when it is the current sub-panel and its count label is
            // active, which happens once the server's answer is shown.
            Assert.True(Run(() => null != (panel = SubPanel.Current as T) && count(panel).gameObject.activeSelf));
            return panel;
        }

        [Fact]
        public void ClaimingAReachedRecommendTierHidesItsButtonAndTheRewardArrivesByMail()
        {
            WithLobby(() =>
            {
                var panel = CountTab<RecommenderPanel>("Recommander", p => p.recommendCount);
                // Three recommended: tier 1 claimed, tier 3 reached, tier 5 not yet.
                Assert.Equal("3", panel.recommendCount.text);
                // Tier 1 is already claimed, so its button is hidden.
                Assert.False(panel.reward1.btnGetButton.activeSelf);
                // A reached tier has its collider enabled, so it can be clicked; tier 3's reward
                // is cash.
                Assert.True(panel.reward2.btnGetButton.GetComponent<BoxCollider>().enabled);
                // An unreached tier keeps its button visible but its collider off, so clicks do
                // nothing.
                Assert.False(panel.reward3.btnGetButton.GetComponent<BoxCollider>().enabled);
                Assert.Equal(RALNEZO.Define.Contents.Cash, panel.reward2.gift.content);

                Assert.True(UICamera.Click(panel.reward2.btnGetButton));
                Assert.True(Run(() => !panel.reward2.btnGetButton.activeSelf));
                Assert.True(panel.reward3.btnGetButton.activeSelf);
                // The claimed reward arrives as mail from "recommend" with a gift value of 30.
                Assert.True(Run(() => Bag.Message.Inst.MessageList.Any(m => "recommend" == m.stock.senderName && 30 == m.stock.gift.value)));
            }, true);
        }

        [Fact]
        public void InviteTakesTheFailedFacebookLoginAndSendsNoFacebookInviteReq()
        {
            WithLobby(() =>
            {
                var panel = CountTab<InviteFriendPanel>("InviteFriend", p => p.invitedCount);
                Assert.Equal("0", panel.invitedCount.text);
                Sent sent = Sending(() =>
                {
                    Assert.True(UICamera.Click(panel.transform.Find("Invite").gameObject));
                    // The login runs: the helper refuses other Facebook work meanwhile.
                    Assert.False(FacebookHelper.INST.Brag());
                    Run(() => false, 10);
                });
                // The login failed and aborted: nothing sent, no count asked again, the helper free.
                Assert.Empty(sent.requests);
                // The invited count still reads 0, since it is not asked for again after the
                // failed login.
                Assert.Equal("0", panel.invitedCount.text);
                Assert.False(FB.IsLoggedIn);
                // InviteFriend returns true once more, so the helper accepts new work after the
                // aborted login.
                Assert.True(FacebookHelper.INST.InviteFriend());
            }, true);
        }

        [Fact]
        public void TakingAllMessagesRemovesThemAndRaisesCash()
        {
            WithLobby(() =>
            {
                Press(Define.LobbyAction.MessageOpen);
                MessageUIManager box = null;
                // Waits for the mail panel and for both messages to be in the bag.
                Assert.True(Run(() => null != (box = UnityEngine.Object.FindObjectOfType<MessageUIManager>()) && 2 == Bag.Message.Inst.MessageList.Count()));
                long cash = MyAccount.Inst.stock.cash;
                Assert.True(UICamera.Click(box.takeAllButton));
                Assert.True(Run(() => Bag.Message.Inst.MessageList.All(m => 3 == m.stock.msgState)));
                // Taking all raises cash by 30 in total, with every message at msgState 3.
                Assert.Equal(cash + 30, MyAccount.Inst.stock.cash);
                // Only blank rows may stay active after taking all.
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(MessageNode)).Cast<MessageNode>(), n => n.gameObject.activeInHierarchy && "" != n.senderName.text);
            });
        }

        [Fact]
        public void ARaceBegunWithAFriendAsHelperAsksForThatFriendAndTheCallButtonBringsTheCarIn()
        {
            // This test runs in RaceJobTests.InTheLobby instead of WithLobby, and asks for the
            // friend list itself so Alice (user 11) is in the bag before the equipment screen
            // lists helpers.
            RaceJobTests.InTheLobby(server =>
            {
                RALNEZO.Network.Proxy.Send(ListFriendReq.Instance(), false);
                Assert.True(Run(() => null != Bag.Friend.Inst.Get(11)));
                UIEquipment screen = RaceJobTests.OpenEquipment();
                HelperNode alice = screen.GetComponentsInChildren<HelperNode>(true).First(n => n.gameObject.activeSelf && "Alice" == n.nameLB.text);
                Assert.True(alice.IsHelp);
                Assert.True(UICamera.Click(alice.gameObject));
                // Clicking a helper who can help shows that row's check box.
                Assert.True(alice.checkBox.activeSelf);

                // Start, the stand-in's StartStageRes, the Ingame scene; there the buddy's car asks who its driver is.
                Sent sent = Sending(() =>
                {
                    Assert.True(UICamera.Click(screen.startButton));
                    // The wait allows up to 600 frames, covering the start answer and the Ingame
                    // scene load, until the friend's car has an account.
                    Assert.True(Run(() => null != RALNEZO.Friend.Inst && null != RALNEZO.Friend.Inst.FriendAccount, 600));
                });
                // Both the start request and the friend car's info request name Alice as user 11.
                Assert.Equal(11, sent.requests.OfType<StartStageReq>().Single().friendhelp);
                Assert.Equal(11, sent.requests.OfType<UserInfo2Req>().Single().infouserno);
                Assert.Equal("Alice", ((OtherAccount)RALNEZO.Friend.Inst.FriendAccount).stock.nickName);
                // Once used as a helper, Alice can no longer help at the current time.
                Assert.False(Bag.Friend.Inst.Get(11).CanIHelp(DateTime.Now));

                // The car waits hidden until the call button's press brings it beside the player; the countdown's
                // EngineStart (the accelerator goes down) brings the button into view.
                Assert.False(RALNEZO.Friend.Inst.gameObject.activeSelf);
                // Waits up to 900 frames for the countdown to reach driving, when the call button
                // becomes usable.
                Assert.True(EngineLoop.RunUntil(() => PlayerStock.Inst.drive, 900));
                Assert.True(UICamera.Click(UnityEngine.Object.FindObjectOfType<UICallFriend>().gameObject));
                Assert.True(RALNEZO.Friend.Inst.gameObject.activeSelf);
                // On its body, the model of Alice's car.
                Assert.NotNull(RALNEZO.Friend.Inst.transform.Find("Geometry/Body/Vivace(Clone)/dm/items/HeadLight"));
                Assert.NotNull(RALNEZO.Friend.Inst.stock.cell);
                // The called car is placed in the same cell as the player's car.
                Assert.Same(PlayerStock.Inst.cell, RALNEZO.Friend.Inst.stock.cell);
                // Its marker on the race screen comes up with the buddy's character picture.
                UIIngameFriendIcon icon = UnityEngine.Object.FindObjectOfType<IngameUIRoot>().GetComponentsInChildren<UIIngameFriendIcon>(true).Single();
                Assert.True(EngineLoop.RunUntil(() => icon.gameObject.activeSelf, 10));
                // The icon's texture is named after the image of the friend account's character.
                Assert.Equal(RALNEZO.Content.Flyweight.Character.Extract(RALNEZO.Friend.Inst.FriendAccount).Image, icon.charIcon.mainTexture.name);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    }
}
