using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Holds the asset bundles of this asset version, by name: the list that BundleDownloader reads
	/// from the asset server names them, and the bundles it downloads are kept here for the whole
	/// run. A name that the list does not hold is no bundle, and Loader reads it from Resources.
	/// Lock and Unlock count the requests under way on a bundle; a locked bundle is busy.
	/// </summary>
	public class AssetManager : MonoBehaviour
	{
		public static AssetManager INST = null;

		class Bundle
		{
			public string		name;
			public int			version;
			public AssetBundle	assetBundle;
			public int			referenceCnt;
			public bool			isLoading;
		}

		Dictionary<string, Bundle> bundles = new Dictionary<string, Bundle>();
		bool reloading = false;

		void Awake()
		{
			INST = this;
			DontDestroyOnLoad( gameObject );
		}

		void OnDestroy()
		{
			if( this == INST ) INST = null;
		}

		//-------------------------------------------------------------------------------------
		/// <summary>
		/// The asset server's folder of this asset version and platform.
		/// </summary>
		public static string ServerPath()
		{
			return Utility.EnsureFullpath( BinaryProperty.assetServerUrl ) + BinaryProperty.assetBundleVersion + "/" + Utility.GetPlatformAlias() + "/";
		}

		public static string BundleUrl( string bundleName )
		{
			return ServerPath() + bundleName + ".unity3d";
		}

		public static bool IsAssetBundle( string bundleName )
		{
			if( false == GameStartingInfo.useAssetBundle ) return false;
			if( null == INST || string.IsNullOrEmpty( bundleName ) ) return false;

			return INST.bundles.ContainsKey( bundleName );
		}

		//-------------------------------------------------------------------------------------
		public void Add( string bundleName, int version )
		{
			Bundle b	= new Bundle();
			b.name		= bundleName;
			b.version	= version;
			bundles[bundleName] = b;
		}

		public void SetBundle( string bundleName, AssetBundle assetBundle )
		{
			bundles[bundleName].assetBundle = assetBundle;
		}

		public int GetVersion( string bundleName )
		{
			Bundle b;
			return bundles.TryGetValue( bundleName, out b ) ? b.version : 0;
		}

		public ICollection<string> Names
		{
			get { return bundles.Keys; }
		}

		//-------------------------------------------------------------------------------------
		public bool IsAllLoaded
		{
			get
			{
				if( reloading ) return false;

				foreach( Bundle b in bundles.Values )
				{
					if( null == b.assetBundle ) return false;
				}
				return true;
			}
		}

		public bool IsBusy
		{
			get
			{
				foreach( Bundle b in bundles.Values )
				{
					if( 0 < b.referenceCnt || b.isLoading ) return true;
				}
				return false;
			}
		}

		/// <summary>
		/// For the log only: which bundles are busy and why.
		/// </summary>
		public string WhyBusy
		{
			get
			{
				string busy = string.Empty;
				foreach( Bundle b in bundles.Values )
				{
					if( 0 < b.referenceCnt )	busy += "[" + b.name + " referenceCnt:" + b.referenceCnt + "] ";
					if( b.isLoading )			busy += "[" + b.name + " isLoading] ";
				}
				return busy;
			}
		}

		public void Lock( string bundleName )
		{
			Bundle b;
			if( bundles.TryGetValue( bundleName, out b ) ) b.referenceCnt++;
		}

		/// <summary>
		/// Never goes below zero.
		/// </summary>
		public void Unlock( string bundleName )
		{
			Bundle b;
			if( bundles.TryGetValue( bundleName, out b ) && 0 < b.referenceCnt ) b.referenceCnt--;
		}

		//-------------------------------------------------------------------------------------
		public Object Load( string bundleName, string fileName )
		{
			Bundle b = bundles[bundleName];
			if( null == b.assetBundle )
			{
				Dev.Log.Error( "[RALNEZO] bundle not loaded : " + bundleName );
				return null;
			}
			return b.assetBundle.Load( fileName, typeof(Object) );
		}

		public Object[] LoadAll<T>( string bundleName )
		{
			Bundle b = bundles[bundleName];
			if( null == b.assetBundle )
			{
				Dev.Log.Error( "[RALNEZO] bundle not loaded : " + bundleName );
				return new Object[0];
			}
			return b.assetBundle.LoadAll( typeof(T) );
		}

		/// <summary>
		/// Loads the request's asset from its bundle; Loader then hands the request its asset.
		/// </summary>
		public IEnumerator LoadAsync( AssetRequest request )
		{
			Bundle b = bundles[request.BundleName];
			while( null == b.assetBundle ) yield return null;

			b.isLoading = true;
			b.assetBundle.Load( Utility.GetAssetFileName( request.Path ), typeof(Object) );
			yield return null;
			b.isLoading = false;
		}

		public IEnumerator LoadAllAsync( AssetRequest request )
		{
			Bundle b = bundles[request.BundleName];
			while( null == b.assetBundle ) yield return null;

			b.isLoading = true;
			b.assetBundle.LoadAll();
			yield return null;
			b.isLoading = false;
		}

		//-------------------------------------------------------------------------------------
		/// <summary>
		/// Unloads every bundle with what was loaded from it, then downloads them again (from the
		/// cache where they are), so the memory they held is freed. IsAllLoaded is false meanwhile.
		/// </summary>
		public void DestroyAllABAndReload()
		{
			if( BinaryProperty.Has( "DontCleanupAB" ) ) return;
			if( reloading ) return;

			reloading = true;
			StartCoroutine( destroyAllABAndReload() );
		}

		IEnumerator destroyAllABAndReload()
		{
			while( IsBusy ) yield return null;

			foreach( Bundle b in bundles.Values )
			{
				if( null == b.assetBundle ) continue;

				b.assetBundle.Unload( true );
				b.assetBundle = null;
			}

			AsyncOperation unload = Resources.UnloadUnusedAssets();
			while( false == unload.isDone ) yield return null;

			foreach( Bundle b in bundles.Values )
			{
				using( WWW www = WWW.LoadFromCacheOrDownload( BundleUrl( b.name ), b.version ) )
				{
					while( false == www.isDone ) yield return null;

					if( null != www.error )
					{
						Dev.Log.Error( "[RALNEZO] asset bundle download failed : " + www.error );
						continue;
					}
					b.assetBundle = www.assetBundle;
				}
			}

			reloading = false;
		}
	}
}
