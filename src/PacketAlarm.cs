/*
 * Single persistent handler that logs as an error every sent or received packet whose type name
 * contains one of the strings in DevSetup.Inst.packetAlarms. BinaryProperty fills that list from
 * keys starting with Packet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using RALNEZO;
using RALNEZO.Network.PacketSchema;

namespace RALNEZO
{
	public class PacketAlarm : MonoBehaviour, EventManager.IHandler
	{
		private static PacketAlarm Inst;
		
		protected virtual void Awake()
		{
			// A later copy destroys its own GameObject. Because Inst is not that copy, its
			// OnDestroy skips unregistering and leaves the first instance working.
			if( null != Inst )
			{
				Destroy( gameObject );
				return;
			}
			
			DontDestroyOnLoad( gameObject );
			Inst = this;
			
			RecvPacketEvent.Register( this );
			SendPacketEvent.Register( this );
		}
		
		protected virtual void OnDestroy()
		{
			if( Inst != this ) return;

			RecvPacketEvent.Unregister( this );
			SendPacketEvent.Unregister( this );
			
			Inst = null;
		}
		
		public void	OnEvent( IEvent iEvent )
		{
			if( iEvent is SendPacketEvent )
			{
				SendPacketEvent evt = iEvent as SendPacketEvent;
				Evaluation( evt.type, evt.json.ToString() );
			}
			else if( iEvent is RecvPacketEvent )
			{
				RecvPacketEvent evt = iEvent as RecvPacketEvent;
				Evaluation( evt.type, evt.json.ToString() );
			}
		}
		
		private void Evaluation(int packetType, string packet)
		{
			// Disconnect packets and packet types the schema pool does not know are never checked.
			if( packetType == Consts.PacketID.DisConnect ) return;
			
			Type packetTypeObj = Pool.Inst.GetType(packetType);
			if( null == packetTypeObj ) return;
			
			string packetName = packetTypeObj.ToString().ToLower();
			
			List<string> packets = DevSetup.Inst.packetAlarms;
			for( int i = 0; i < packets.Count; ++i )
			{
				// Case-insensitive substring match: an alarm entry login fires for any type whose
				// name contains Login. The loop stops at the first match, so each packet is logged
				// at most once.
				if( packetName.Contains(packets[i].ToLower()) )
				{
					RALNEZO.Dev.Log.Error( string.Concat("PacketAlarm [", packetTypeObj, "]", packet) );
					break;
				}
			}
		}
	}
}
