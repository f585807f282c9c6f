namespace RALNEZO.Console
{
	/// <summary>
	/// The answer side of the developer console: an object that carried out a command reports it
	/// here, and the result goes out as a ConsoleEvent (CommandOutput) with the result as its one
	/// argument.
	/// </summary>
	public static class ConsoleManager
	{
		public static void OnSucceed( string command, string result )
		{
			Dev.Log.Console( command, result, "succeed" );

			ConsoleEvent e	= ConsoleEvent.Instance();
			e.consoleType	= Define.ConsoleAction.CommandOutput;
			e.command		= command;
			e.args			= new string[]{ result };
			e.Execute();
		}
	}
}
