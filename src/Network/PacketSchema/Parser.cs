/*
 * On Awake fills the shared packet schema pool, but only if it is empty, registering each name,
 * type id and schema that Utility.ParsePacketSchema reports through the callback.
 */
using UnityEngine;

using Newtonsoft.Json.Schema;

namespace RALNEZO.Network.PacketSchema
{
	public class Parser :  MonoBehaviour
	{
		public	void	Awake()
		{
			if( Pool.Inst.IsEmpty )
			{
				Utility.ParsePacketSchema( SchemaParserCallback, null );
			}
		}

		private void SchemaParserCallback( string packetName, int packetType, JsonSchema schema )
		{
            Pool.Inst.Register( packetName, packetType, schema );
		}
	}
}
