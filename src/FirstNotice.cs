/*
 * Shows a blocking notice before the game goes on. It waits for BinaryProperty to be ready, skips
 * everything when DisableFirstNotice is set, and otherwise downloads the notice text. Any
 * non-empty text opens a Quit box and throws, so isDone is never set. A download error or empty
 * text sets isDone, which other code can poll.
 */
using UnityEngine;
using System;
using System.Collections;

namespace RALNEZO {
	public class FirstNotice : MonoBehaviour
	{
		/// <summary>
		/// Set on every path that lets the game continue; stays false when a notice is shown.
		/// </summary>
		public bool	isDone;
		
		IEnumerator Start()
		{
			Evaluation.ASSERT( BinaryProperty.isReady, "FirstNotice : false == BinaryProperty.isReady" );

			while( false == BinaryProperty.isReady )
			{
				yield return null;	
			}
			
			if( BinaryProperty.Has("DisableFirstNotice") )
			{
				isDone = true;
				yield break;	
			}

			using ( WWW www = new WWW( BinaryProperty.firstNoticeUrl ) )
			{
				// Wait until the download is done
				while ( www.isDone == false )
				{
					yield return null;
				}
				
				if ( null != www.error )
				{
					isDone = true;
					yield break;
				}
				else 
				{
					string	msg	= www.text.Trim();

					if( string.IsNullOrEmpty( msg ) == false )
					{
						RALNEZO.Content.Instance.Localize title		= RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
						RALNEZO.Content.Instance.Localize confirm	= RALNEZO.Content.Flyweight.Localize.POOL.Create("Quit");

						MessageBox.Open( title.ToString(), msg, confirm.ToString(), Utility.Quit, MessageBox.Type.Message );
						throw new System.Exception( "[DC] Under Maintenance.." );
					}
				}
			}

			isDone = true;
		}
	}
}
