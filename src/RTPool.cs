/*
 * Pools RenderTextures by size, depth and format. Capture rounds the requested size up to powers
 * of two, reuses the first matching texture in the recycle bin or creates a new one, and records
 * it in usingRt by instance ID with the time and user. Release detaches the texture from RTCamera,
 * frees its contents and appends it back to the bin.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

using Debug = Dev.Log;

namespace RALNEZO
{
	public class RTPool :  MonoSingletonUndyingPassive<RTPool>
	{
		private class Info
		{
			public RenderTexture rt;
			public float at;
			public string user = string.Empty;
		}

		/// <summary>
		/// Released textures are searched front to back, so the oldest match is reused first.
		/// </summary>
		LinkedList<Info> recycleBin = new LinkedList<Info>();
		Dictionary<int, Info> usingRt = new Dictionary<int, Info>();

		public RenderTexture Capture( int widthNPOT, int heightNPOT, int depth, string user, RenderTextureFormat format = RenderTextureFormat.ARGB32 )
		{
			if( RenderTextureFormat.Default == format )
			{
				Dev.Log.Error( "Dont use RenderTextureFormat.Default. cannot pool this type of rendertexture." );
				format = RenderTextureFormat.ARGB32;
			}
            
			// For example, 300 by 200 becomes 512 by 256, and 256 stays 256.
			int width = POT( widthNPOT );
			int height = POT( heightNPOT );
			
			LinkedListNode<Info> itor = recycleBin.First;
			for( ; null != itor; itor = itor.Next ) // : O(n)
			{
				Info info = itor.Value;
				RenderTexture rt = info.rt;
				if( rt.width == width &&
				   	rt.height == height && 
					rt.depth == depth && 
					rt.format == format )
				{
					break;
				}
			}
			RenderTexture retValue = null;
			if( null != itor )
			{
				Info info = itor.Value;
				retValue = info.rt;
				recycleBin.Remove( itor );
			}
			else
			{
				retValue = new RenderTexture( POT( width ), POT( height ), depth, format );
			}
			
			Info info2 = new Info();
			info2.rt = retValue;
			info2.at = Time.time;
			info2.user = user;

			// Add throws if this instance ID is already recorded as in use.
			usingRt.Add( retValue.GetInstanceID(), info2 );
			return retValue;
		}
		
		public void Release( RenderTexture rt )
		{
			if( null == rt )
			{
				return;
			}
            
			if( null != RTCamera.Inst && rt == RTCamera.Inst.camera.targetTexture )
			{
				RTCamera.Inst.camera.targetTexture = null;
			}

			Info findInfo;
			// An unknown texture is still pooled, recorded with user "Unknown".
			if( usingRt.TryGetValue( rt.GetInstanceID(), out findInfo ) == false )
			{
				Dev.Log.Error( "Cannot find RenterTexture : " + rt.GetInstanceID() );
			}
			else
			{
				usingRt.Remove( rt.GetInstanceID() );
			}

			// Frees GPU memory while keeping the object, so a reused texture is recreated when it
			// is next rendered to.
			rt.Release();
			rt.DiscardContents();


			Info info = new Info();
			info.rt = rt;
			info.user = null != findInfo ? findInfo.user : "Unknown";
			info.at = Time.time;

			recycleBin.AddLast( info );
		}

		public void Validate()
		{
			string trace = string.Format( "Using RT : {0}  RecycleBin : {1}  ", usingRt.Count, recycleBin.Count );
			// The trace is flagged as an error while any texture is still in use.
			if( 0 != usingRt.Count )
			{
				Trace( trace, true );
			}
			else
			{
				Trace( trace );
			}
		}
		
		int POT( int value )
		{
			if( Mathf.IsPowerOfTwo( value ) )
			{
				return value;
			}
			return Mathf.NextPowerOfTwo( value );
		}
		
		void Trace( string title, bool error = false )
		{
		}
	}
}
