/*
 * Converts between server timestamps, counted from midnight 1970-01-01 with no time kind attached,
 * and local DateTime values. It uses one offset measured when Init is called. Conversions before
 * Init use a zero offset. Example: if the server sends 1000 s while the local clock reads
 * epoch+1060 s, deltaSpan is 60 s, ServerSec2Local(2000) gives epoch+2060 s, and
 * Time2ServerMilisec of that value gives 2000000.
 */
using UnityEngine;
using System;

namespace RALNEZO {
	public class DCTime : Singleton<DCTime> {
		private DateTime initialServerTime;
		private TimeSpan deltaSpan;
		
	    public void Init(long serverSec){
	        initialServerTime = Create().AddSeconds(serverSec);
			deltaSpan = DateTime.Now - initialServerTime;
			Dev.Log.Normal( "DCTime INIT SERVER TIME : " + initialServerTime.ToString() );
			Dev.Log.Normal( "DCTime INIT LOCAL  TIME : " + DateTime.Now.ToString() );
			Dev.Log.Normal( "DCTime INIT TIME DIFF   : " + deltaSpan.ToString() );
		}

		public TimeSpan	DeltaServerTimeSpan( DateTime endTime )
		{
			// Subtracting the offset from local now estimates the server's current time, so the
			// result is the time left on the server clock.
			return endTime - ( DateTime.Now - deltaSpan );
		}

		public TimeSpan	DeltaLocalTimeSpan( DateTime endTime )
		{
			return endTime - DateTime.Now;
		}

		public DateTime	ServerSec2Local( long serverSec )
		{
			DateTime ret = Create().AddSeconds( serverSec );
			return ( Server2Local( ret ) );
		}

		public DateTime	ServerMilisec2Local( long serverMSec )
		{
			DateTime ret = Create().AddMilliseconds( serverMSec );
			return ( Server2Local( ret ) );
		}
		
		public DateTime	Server2Local( DateTime serverTime )
		{
			return ( serverTime + deltaSpan );
		}
		
		public long	Time2ServerMilisec( DateTime time )
		{
			return Convert.ToInt64( ( time - deltaSpan - Create() ).TotalMilliseconds );
		}


		public string LastDate2String( long serverMSec )
		{
			DateTime	lastTime	= ServerMilisec2Local(serverMSec);
			TimeSpan	tspan		= DateTime.Now - lastTime;

			RALNEZO.Content.Instance.Localize ret = RALNEZO.Content.Flyweight.Localize.POOL.Create( "Loged_in_day_ago" );

			// The largest unit that fits is chosen, with integer division: 45 days shows 1 month,
			// 10 days shows 1 week, and 3 days shows 3 days.
			if( 30 <= tspan.Days ) {
				ret.Set( "<num>" , (tspan.Days / 30).ToString() );
				ret.Set( "<days>", RALNEZO.Content.Flyweight.Localize.POOL.Create( "MONTH" ).ToString() );
				return ret.ToString();
			} else if ( 7 <= tspan.Days ){
				ret.Set( "<num>" , (tspan.Days / 7).ToString() );
				ret.Set( "<days>", RALNEZO.Content.Flyweight.Localize.POOL.Create( "WEEK" ).ToString() );
				return ret.ToString();
			} else if (1 <= tspan.Days ) {
				ret.Set( "<num>", ( tspan.Days ).ToString() );
				ret.Set( "<days>", RALNEZO.Content.Flyweight.Localize.POOL.Create( "DAY" ).ToString() );
				return ret.ToString();
			} else if (1 <= tspan.Hours) {
				ret.Set( "<num>", tspan.Hours.ToString() );
				ret.Set( "<days>", RALNEZO.Content.Flyweight.Localize.POOL.Create( "HOUR" ).ToString() );
				return ret.ToString();
			} else {
				ret.Set( "<num>", tspan.Minutes.ToString() );
				ret.Set( "<days>", RALNEZO.Content.Flyweight.Localize.POOL.Create( "MINUTE" ).ToString() );
				return ret.ToString();
			}
		}
		
		private DateTime Create()
		{
			return new DateTime( 1970, 1, 1 );
		}

	}
}
