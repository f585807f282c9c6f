using System;

namespace RALNEZO.Console
{
	/// <summary>
	/// Runs a developer cheat typed in the chat as "dcmd:command arg1 arg2 ...": the command and
	/// its arguments go out as a ConsoleEvent (CommandInput), which the objects that know the
	/// command act on. Launcher makes the instance; the chat calls Execute outside the release and
	/// business servers.
	/// </summary>
	public class DevCheat : Singleton<DevCheat>
	{
		public void Execute( string text )
		{
			int head = text.IndexOf( Consts.cheatChatHeader );
			if( head < 0 ) return;

			string line = text.Substring( head + Consts.cheatChatHeader.Length );
			string[] words = line.Split( new char[]{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
			if( 0 == words.Length ) return;

			string[] args = new string[ words.Length - 1 ];
			Array.Copy( words, 1, args, 0, args.Length );

			Dev.Log.Console( words[0], string.Join( " ", args ), "" );

			ConsoleEvent e	= ConsoleEvent.Instance();
			e.consoleType	= Define.ConsoleAction.CommandInput;
			e.command		= words[0];
			e.args			= args;
			e.Execute();
		}
	}
}
