/*
 * Runs the lobby chat box. It keeps two backlogs, one with every received line and one with crew
 * lines only, and rebuilds the visible text list from one of them when the crew-only toggle flips.
 * A LobbyChattingEvent either appends one line (Add) or replaces the backlogs with a full history
 * (Init), and a NotifyEventRes updates the shown channel name. Submitted input is stripped and
 * checked against the slang filter, then sent to the cheat console, to the server as a ChatReq, or
 * raised locally as a ChatRes when offline. Leaving and joining a channel go to the server as text
 * commands through GeneralCmdReq.
 */
namespace RALNEZO
{
    using Content.Flyweight;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 로비 채팅 처리
    /// </summary>
    public class LobbyChatting : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// 채팅 내용을 보여주기 위한 TextList 인스턴스 주입
        /// </summary>
        public UITextList textList = null;

        /// <summary>
        /// 채팅 입력을 위한 Input 인스턴스 주입
        /// </summary>
        public UIInput input = null;

        public UILabel messageTo = null;

        public UIPopupList messageToBtn = null;

        public GameObject crewCheckBox = null;

        public GameObject crewCheck = null;

        public GameObject outChannelBtn = null;

        public UILabel channelName = null;

        /// <summary>
        /// When true, the view shows only crew lines; it is flipped by OnClickCrewOnly and checked
        /// whenever a channel line arrives.
        /// </summary>
        private bool isCrewOnly = false;

        /// <summary>
        /// Every received line, channel and crew alike, in arrival order; replayed into the view
        /// when crew-only mode is turned off.
        /// </summary>
        private LinkedList<string> allTextList;

        /// <summary>
        /// Crew lines only, in arrival order; replayed into the view when crew-only mode is turned
        /// on.
        /// </summary>
        private LinkedList<string> crewTextList;

        /// <summary>
        /// Names matched by substring against the channel label in CheckPrivateChannelSetActive.
        /// </summary>
        private List<string> normalChannelList;

        /// <summary>
        /// 버튼 동작 처리
        /// </summary>
        void Awake()
        {
            LobbyChattingEvent.Register(this);
            NotifyEventRes.Register(this);

            Evaluation.ASSERT(textList);
            Evaluation.ASSERT(input);

            // crewCheckBox must be assigned, because UIEventListener.Get is called on it here and
            // again in OnDestroy.
            UIEventListener.Get(crewCheckBox).onClick += OnClickCrewOnly;
            
            allTextList = new LinkedList<string>();
            crewTextList = new LinkedList<string>();
            normalChannelList = new List<string>();

            input.label.maxLineCount = 1;

            normalChannelList.Add("Moonpalace");
            normalChannelList.Add("Koinonia");
            normalChannelList.Add("Cras");
            normalChannelList.Add("Oros");
            normalChannelList.Add("MitroCity");

            // 하드 코딩 (로컬라이징 적용)
            for (int i = 0; i < messageToBtn.items.Count; ++i )
            {
                // Each popup entry starts as a localization key and is replaced in place by its
                // localized text. OnSubmit later compares the selected label with the localized
                // ALL text, so the entries and that lookup must use the same keys.
                messageToBtn.items[i] = Content.Flyweight.Localize.POOL.Create(messageToBtn.items[i]).ToString();
            }
        }

        void Start()
        {
            // Raises a LobbyChattingEvent with the InLobby action; this class's own OnEvent
            // handles only Add and Init, so it ignores this action.
            LobbyChattingEvent loadChat = LobbyChattingEvent.Instance();
            loadChat.action = Define.ChatAction.InLobby;
            loadChat.Execute();

            Content.Instance.MyAccount.Stock accountStock = Content.Instance.MyAccount.Inst.stock;
            channelName.text = accountStock.channel;

            CheckPrivateChannelSetActive();
        }

        void OnDestroy()
        {
            LobbyChattingEvent.Unregister(this);
            NotifyEventRes.Unregister(this);

            UIEventListener.Get(crewCheckBox).onClick -= OnClickCrewOnly;

            // The null checks keep teardown from throwing if a list was never created or has
            // already been dropped.
            if(allTextList != null)
            {
                allTextList.Clear();
                allTextList = null;
            }

            if(crewTextList != null)
            {
                crewTextList.Clear();
                crewTextList = null;
            }

            if(normalChannelList != null)
            {
                normalChannelList.Clear();
                normalChannelList = null;
            }

            textList.Clear();
            textList = null;
        }

        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is LobbyChattingEvent)
            {
                LobbyChattingEvent castEvent = iEvent as LobbyChattingEvent;

                switch(castEvent.action)
                {
                    // 채팅 내용을 업데이트
                    case Define.ChatAction.Add:
                        {
                            // A channel line is shown only outside crew-only mode. A crew line is
                            // shown in either mode and is also kept in the crew backlog. A line of
                            // any other type is not shown, but like every line it still goes to
                            // allTextList.
                            if(!isCrewOnly && castEvent.chatType == Consts.chatTypeChannel)
                            {
                                textList.Add(castEvent.chatText);
                            }
                            else if( castEvent.chatType == Consts.chatTypeCrew)
                            {
                                crewTextList.AddLast(castEvent.chatText);

                                textList.Add(castEvent.chatText);
                            }

                            allTextList.AddLast(castEvent.chatText);

                        }

                        break;

                    case Define.ChatAction.Init:
                        {
                            // Init replaces both backlogs with the supplied history. The visible
                            // list is appended to rather than cleared, and it receives every line
                            // of textList whatever the crew-only setting.
                            allTextList.Clear();
                            crewTextList.Clear();

                            foreach (var text in castEvent.textList)
                            {
                                textList.Add(text);
                                allTextList.AddLast(text);
                            }

                            // Crew history is only stored here; it appears in the view once
                            // crew-only mode is switched on.
                            foreach (var crewText in castEvent.crewTextList)
                            {
                                crewTextList.AddLast(crewText);
                            }
                        }
                        break;
                }
            }
            else if(iEvent is NotifyEventRes)
            {
                NotifyEventRes castEvent = iEvent as NotifyEventRes;
                if((int)castEvent.eventtype == 8) // NOTE: 채널 변경 notify 
                {
                    // The label takes the event's string parameter, and the leave button is
                    // re-evaluated against the new name.
                    channelName.text = castEvent.sparam;
                    CheckPrivateChannelSetActive();
                }
            }
        }

        /// <summary>
        /// 크루 전용을 누를 경우...
        /// </summary>
        public void OnClickCrewOnly(GameObject go)
        {
            // Toggling clears the view and replays the matching backlog. For example, with 5 lines
            // in allTextList and 2 in crewTextList, turning crew-only on shows 2 lines and turning
            // it off again shows all 5.
            isCrewOnly = !isCrewOnly;
            crewCheck.SetActive(isCrewOnly);

            textList.Clear();

            if (isCrewOnly)
            {
                foreach (var text in crewTextList)
                {
                    textList.Add(text);
                }
            }
            else
            {
                foreach (var text in allTextList)
                {
                    textList.Add(text);
                }
            }
        }

        public void OnClickOutChannel()
        {
            GeneralCmdReq pacSend = GeneralCmdReq.Instance();
            // Leaving is sent as a plain text command to the server.
            pacSend.cmd = "/leave";
            RALNEZO.Network.Proxy.Send(pacSend);
         }

        public void OnClickChannelPopup()
        {
            // OnOk runs only when the channel popup is confirmed.
            DCPopup.Create(Define.Contents.Channel, OnOk);
        }

        private void OnOk()
        {
            GeneralCmdReq pacSend = GeneralCmdReq.Instance();
            // The join target is whatever DCPopup.Inst.Get holds at confirm time; a value of Oros,
            // for example, gives the command "/join Oros".
            pacSend.cmd = string.Format("/join {0}", DCPopup.Inst.Get);
            RALNEZO.Network.Proxy.Send(pacSend);
        }

        public void OnSubmit()
        {
            if (textList != null)
            {
                // Symbols are stripped first, so the slang filter and every later branch see the
                // stripped text.
                string text = NGUIText.StripSymbols(input.value);

                // 나쁜말 필터링
                var badword = TableLoaderSingle<SlangFilterPool>.INST.GetBadword(text);
                
                // A non-null result is the offending word. It is placed into the localized message
                // at the <Etc> placeholder, nothing is sent, and the input keeps what was typed.
                if ( badword != null )
                {
                    Content.Instance.Localize title = Localize.POOL.Create("DC_Mobile");
                    Content.Instance.Localize message = Localize.POOL.Create("Cannot_use_badword");
                    message.Set("<Etc>", badword);
                    MessageBox.Open(title.ToString()
                        , message.ToString()
                        , MessageBox.Type.Message);
                    return;
                }

                Content.Instance.MyAccount account = Content.Instance.MyAccount.Inst;

                // Input that is empty after stripping does nothing and is left in place.
                if(string.IsNullOrEmpty(text) == false)
                {
                    string strAll = Content.Flyweight.Localize.POOL.Create("ALL").ToString();

                    // 운영자, 개발자 치트(GM 툴 대체)
                    if (text.Contains("dcmd:"))
                    {
                        // On Release and Business servers the command is not executed; it is
                        // raised locally as a crew-type ChatRes with error code 0 and the nickname
                        // Cheat, so it shows up as a chat line. On other servers it goes to the
                        // developer console.
                        if( BinaryProperty.currentServer == BinaryProperty.ServerType.Release ||
                            BinaryProperty.currentServer == BinaryProperty.ServerType.Business )
                        {
                            ChatRes endEvent = new ChatRes();
                            endEvent.errorcode = 0;
                            endEvent.chattype = Consts.chatTypeCrew;
                            endEvent.nickname = "Cheat";
                            endEvent.chattext = text;
                            endEvent.Execute();
                        }
                        else
                        {
                            Console.DevCheat.INST().Execute(text);
                        }
                    }
                    else
                    {
                        // Online, the message goes to the server as a ChatReq. Offline, an
                        // equivalent ChatRes is raised locally so the message still appears.
                        if (BinaryProperty.isOnline)
                        {
                            ChatReq pacSend = ChatReq.Instance();
                            pacSend.chattext = text;
                            // Type 0 is used only when the recipient label text equals the
                            // localized ALL text; any other label gives 1.
                            pacSend.chattype = messageTo.text == strAll ? 0 : 1; // 0:전체 1:크루
                            pacSend.nickname = account.stock.nickName;
                            RALNEZO.Network.Proxy.Send(pacSend);
                        }
                        else
                        {
                            ChatRes ptRes = ChatRes.Instance();
                            ptRes.chattext = text;
                            ptRes.chattype = messageTo.text == strAll ? 0 : 1; // 0:전체 1:크루
                            ptRes.nickname = account.stock.nickName;
                            ptRes.Execute();
                        }
                    }

                    // After any handled non-empty submission, the input is cleared, focus is
                    // dropped and the scroll bar is set to 1.
                    input.value = string.Empty;
                    input.isSelected = false;
                    textList.scrollBar.value = 1f;
                }
            }
        }

        private void CheckPrivateChannelSetActive()
        {
            bool isNormalChannel = true;
            // The label is checked by substring, so a label such as "Oros 2" also matches "Oros".
            foreach (var channel in normalChannelList)
            {
                if (channelName.text.Contains(channel))
                {
                    isNormalChannel = false;
                }
            }

            // The leave button is active only when the label contains none of the listed names.
            // For example, "Koinonia" hides it, while a name that matches none of them shows it.
            outChannelBtn.SetActive(isNormalChannel);
        }
    }
}
