using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Calls an action after a delay in real time (it runs on while the game is paused, as the
	/// game-over banner and the result boards need), once or again every interval. Register gives an
	/// id (never 0, so 0 can mean "none") that Unregister takes. Launcher makes the instance.
	/// </summary>
	public class Timer : MonoSingletonUndyingPassive<Timer>
	{
		class Entry
		{
			public int		id;
			public float	interval;
			public float	remain;
			public Action	action;
			public bool		repeat;
		}

		static int lastID = 0;
		List<Entry> entries = new List<Entry>();

		public static int Register( float interval, Action action, bool repeat )
		{
			Timer timer = INST;
			if( null == timer ) timer = CREATE();

			Entry e		= new Entry();
			e.id		= ++lastID;
			e.interval	= interval;
			e.remain	= interval;
			e.action	= action;
			e.repeat	= repeat;
			timer.entries.Add( e );

			return e.id;
		}

		public static void Unregister( int id )
		{
			if( null == INST ) return;

			INST.entries.RemoveAll( e => e.id == id );
		}

		void Update()
		{
			foreach( Entry e in entries.ToArray() )
			{
				// An action may unregister this or another entry.
				if( false == entries.Contains( e ) ) continue;

				e.remain -= RealTime.deltaTime;
				if( 0f < e.remain ) continue;

				if( e.repeat )
				{
					e.remain += e.interval;
				}
				else
				{
					entries.Remove( e );
				}

				try
				{
					e.action();
				}
				catch( Exception ex )
				{
					Dev.Log.Error( ex.ToString() );
				}
			}
		}
	}
}
