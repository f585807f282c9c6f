using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Downloads asset bundles by name from the asset server (through the cache), one WWW per
	/// name, kept until DisposeWWW. GetWWW gives the WWW once it is done, null before.
	/// </summary>
	public class DownloadManager
	{
		static DownloadManager instance = null;

		public static DownloadManager Instance
		{
			get
			{
				if( null == instance ) instance = new DownloadManager();
				return instance;
			}
		}

		Dictionary<string, WWW> wwws = new Dictionary<string, WWW>();

		public void StartDownload( string bundleName )
		{
			if( wwws.ContainsKey( bundleName ) ) return;

			int version = ( null == AssetManager.INST ) ? 0 : AssetManager.INST.GetVersion( bundleName );
			wwws.Add( bundleName, WWW.LoadFromCacheOrDownload( AssetManager.BundleUrl( bundleName ), version ) );
		}

		public WWW GetWWW( string bundleName )
		{
			WWW www;
			if( wwws.TryGetValue( bundleName, out www ) && www.isDone ) return www;

			return null;
		}

		public void DisposeWWW( string bundleName )
		{
			WWW www;
			if( false == wwws.TryGetValue( bundleName, out www ) ) return;

			www.Dispose();
			wwws.Remove( bundleName );
		}
	}
}
