namespace RALNEZO
{
	/// <summary>
	/// The chat service's global holder, made once by Launcher; the lobby's chat window
	/// (LobbyChatting) does the sending and showing.
	/// </summary>
	public class Chatting
	{
	}
}
