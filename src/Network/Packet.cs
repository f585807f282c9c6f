using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RALNEZO.Network
{
	/** 패킷 구조
	 * class Packet
	 * {
	 * 	Type	: n
	 *  Body	: 
	 *            json
	 *              {
	 * 					...
	 *					key : value,
	 *					...
	 * 				}
	 * }
	 */

	public class Packet
	{
		/**
		 * public members
		 **/
		public int				type;
		/// <summary>
		/// The message body. Its layout is given by the schema registered for this type in Pool.
		/// </summary>
		public JObject			json;
		
		/**
		 * constructor
		 **/
		public Packet( int n, JObject newJson )
		{
			type	= n;
			json	= newJson;
		}
	}
	
} // namespace DC.Network
