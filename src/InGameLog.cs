using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The in-game error collector: made first of the global objects (unless the settings file
	/// says DisableInGameLog) so that it catches the errors of everything made after it. It keeps
	/// the latest errors, exceptions and failed asserts with their stack traces.
	/// </summary>
	public class InGameLog : MonoSingletonUndyingPassive<InGameLog>
	{
		public const int MaxEntries = 100;

		public class Entry
		{
			public LogType	type;
			public string	message;
			public string	stackTrace;
			public float	time;
		}

		public List<Entry> entries = new List<Entry>();

		void Awake()
		{
			Application.RegisterLogCallback( OnLog );
		}

		void OnDestroy()
		{
			Application.RegisterLogCallback( null );
		}

		void OnLog( string condition, string stackTrace, LogType type )
		{
			if( LogType.Log == type || LogType.Warning == type ) return;

			Entry e			= new Entry();
			e.type			= type;
			e.message		= condition;
			e.stackTrace	= stackTrace;
			e.time			= Time.realtimeSinceStartup;
			entries.Add( e );

			if( MaxEntries < entries.Count )
			{
				entries.RemoveAt( 0 );
			}
		}
	}
}
