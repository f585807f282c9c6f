using System.Diagnostics;

namespace RALNEZO
{
	/// <summary>
	/// Writes the caller's call stack to the dev log, to see who opened a screen or a load.
	/// </summary>
	public static class StackViewer
	{
		public static void Trace()
		{
			Dev.Log.Normal( "[Stack]\n" + new StackTrace( 1, true ).ToString() );
		}
	}
}
