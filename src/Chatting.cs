using System.Collections.Generic;

namespace RALNEZO
{
	/// <summary>
	/// The chat of the session, made once by Launcher: it turns each ChatRes into a line for the
	/// lobby's chat window (LobbyChatting) and, when a window opens in the lobby, gives it the
	/// lines so far. The window does the sending and showing.
	/// </summary>
	public class Chatting : EventManager.IHandler
	{
		private List<string> textList = new List<string>();
		private List<string> crewTextList = new List<string>();

		public Chatting()
		{
			ChatRes.Register(this);
			LobbyChattingEvent.Register(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is ChatRes)
			{
				ChatRes res = iEvent as ChatRes;
				if (0 != res.errorcode)
					return;

				string line = string.Format("{0} : {1}", res.nickname, res.chattext);
				textList.Add(line);
				// Type 1 is crew chat, as LobbyChatting sends it.
				if (1 == res.chattype)
					crewTextList.Add(line);

				LobbyChattingEvent add = LobbyChattingEvent.Instance();
				add.action = Define.ChatAction.Add;
				add.chatType = (int)res.chattype;
				add.nickname = res.nickname;
				add.chatText = line;
				add.Execute();
			}
			else if (iEvent is LobbyChattingEvent && Define.ChatAction.InLobby == (iEvent as LobbyChattingEvent).action)
			{
				LobbyChattingEvent init = LobbyChattingEvent.Instance();
				init.action = Define.ChatAction.Init;
				init.textList.AddRange(textList);
				init.crewTextList.AddRange(crewTextList);
				init.Execute();
			}
		}
	}
}
