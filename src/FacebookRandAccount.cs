/*
 * Hands out fixed development Facebook ids in order. Each read of Get returns the next devID entry
 * and advances a shared counter, so after the three entries every read returns null. Rand64
 * returns a random value from min up to, but not including, max.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
	public static class FacebookRandAccount
	{
		static Int64 count = 0;
		static System.Random rand = new System.Random();
		public static string Get
		{
			get
			{
				string randFbID = null;
				if(FacebookRandAccount.DevAccountID.devID.Length > count)
				{
					randFbID = FacebookRandAccount.DevAccountID.devID[count];
				}
				++count;
				return randFbID;
			}
		}
		
		private static Int64 Rand64 (Int64 min, Int64 max)
		{
			byte[] buf = new byte[8];
			rand.NextBytes(buf);
			Int64 longRand = BitConverter.ToInt64(buf, 0);
			return (Math.Abs(longRand % (max - min)) + min);
		}
		
		public static class DevAccountID
		{
			public static string[] devID =
			{
				"100000000000001",
				"100000000000002",
				"100000000000003",
			};
		}
	}
}
