/*
 * Runs the patch as one coroutine. It waits for AssetManager and the cache, reads the bundle list,
 * registers each bundle in AssetManager, then downloads the bundles in list order. If any bundle
 * is not cached yet, it sends NeedDownload once and waits until an AssetBundleDownloadState with
 * Start arrives through OnEvent, which sets canStart. Each download reports its progress as
 * Downloading events. Any failure shows a Quit message box and ends the coroutine with PatchDone
 * still false.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The patch step (the Patch scene's object): reads the list of this asset version's bundles
	/// from the asset server (one "name version" a line), asks the player before downloading what
	/// the cache does not hold, downloads every bundle into AssetManager and then sets PatchDone.
	/// Progress and the question go out as AssetBundleDownloadState; the progress screen answers
	/// Start.
	/// </summary>
	public class BundleDownloader : MonoBehaviour, EventManager.IHandler
	{
		public enum State { None, NeedDownload, Start, Downloading, };

		public static BundleDownloader INST = null;

		public bool PatchDone = false;
		bool canStart = false;

		void Awake()
		{
			INST = this;
			// Registering in Awake, before Start runs, means the screen's Start answer cannot be
			// missed. This object also receives its own NeedDownload and Downloading events, which
			// OnEvent ignores.
			AssetBundleDownloadState.Register( this );
		}

		void OnDestroy()
		{
			AssetBundleDownloadState.Unregister( this );
			if( this == INST ) INST = null;
		}

		public void OnEvent( IEvent iEvent )
		{
			AssetBundleDownloadState es = iEvent as AssetBundleDownloadState;
			if( null != es && State.Start == es.action )
			{
				canStart = true;
			}
		}

		IEnumerator Start()
		{
			// AssetManager.INST is set in its Awake, and Caching must be ready before
			// IsVersionCached and LoadFromCacheOrDownload are called.
			while( null == AssetManager.INST || false == Caching.ready )
				yield return null;

			AssetManager manager = AssetManager.INST;

			string listUrl = AssetManager.ServerPath() + Consts.assetVersionFile;
			Dev.Log.Normal( "asset version list : [" + listUrl + "]" );

			string list;
			using( WWW www = new WWW( listUrl ) )
			{
				while( false == www.isDone ) yield return null;

				if( false == string.IsNullOrEmpty( www.error ) )
				{
					Failed( "asset version list download failed : " + www.error );
					yield break;
				}
				list = www.text;
			}

			// A line "name 12" adds that bundle at version 12. A name on its own, or an unparsable
			// version, leaves version 0, and a repeated name replaces the earlier entry.
			foreach( string raw in list.Split( new char[]{ '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries ) )
			{
				string line = raw.Trim();
				if( 0 == line.Length || line.StartsWith( "//" ) ) continue;

				string[] parts = line.Split( new char[]{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
				int version = 0;
				if( 2 <= parts.Length ) int.TryParse( parts[1], out version );

				manager.Add( parts[0], version );
			}

			string[] names = new string[ manager.Names.Count ];
			manager.Names.CopyTo( names, 0 );

			// Asks once when anything is not in the cache yet.
			foreach( string name in names )
			{
				// Only the first uncached bundle raises the question; after the answer the loop
				// breaks, so the player is asked at most once.
				if( Caching.IsVersionCached( AssetManager.BundleUrl( name ), manager.GetVersion( name ) ) ) continue;

				AssetBundleDownloadState ask = AssetBundleDownloadState.Instance();
				ask.action = State.NeedDownload;
				ask.Execute();

				while( false == canStart ) yield return null;
				break;
			}

			for( int i = 0; i < names.Length; ++i )
			{
				using( WWW www = WWW.LoadFromCacheOrDownload( AssetManager.BundleUrl( names[i] ), manager.GetVersion( names[i] ) ) )
				{
					while( false == www.isDone )
					{
						Progress( names.Length, i, www.progress, www.bytes.Length );
						yield return null;
					}
					Progress( names.Length, i, www.progress, www.bytes.Length );

					// A failed bundle stops the whole patch: later bundles are not downloaded, and
					// PatchDone stays false.
					if( null != www.error )
					{
						Failed( "asset bundle download failed : " + names[i] + " " + www.error );
						yield break;
					}

					manager.SetBundle( names[i], www.assetBundle );
				}
			}

			PatchDone = true;
		}

		void Progress( int total, int cur, float progress, int bytes )
		{
			AssetBundleDownloadState es = AssetBundleDownloadState.Instance();
			es.action		= State.Downloading;
			es.totalCount	= total;
			es.curCount		= cur;
			es.curProgress	= progress;
			es.curBytes		= bytes;
			es.Execute();
		}

		void Failed( string why )
		{
			Dev.Log.Error( "[RALNEZO] " + why );

			Content.Instance.Localize sys_err	= Content.Flyweight.Localize.POOL.Create( "SYS_ERR" );
			Content.Instance.Localize locale	= Content.Flyweight.Localize.POOL.Create( "Cannot_download_asset_bundles" );
			Content.Instance.Localize quit		= Content.Flyweight.Localize.POOL.Create( "Quit" );
			MessageBox.Open( sys_err.ToString(), locale.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message );
		}
	}
}
