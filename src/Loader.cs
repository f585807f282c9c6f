/*
 * Loads assets either from asset bundles through AssetManager or from Resources, choosing per call
 * with AssetManager.IsAssetBundle on the bundle name. The synchronous methods return the result
 * directly. LoadAsync and LoadAllAsync start coroutines on this MonoBehaviour that first wait for
 * AssetManager's async bundle load, then read the asset and hand it to the request's
 * OnLoadFinished or OnLoadAllFinished. AssetRequest.AsyncLoadAsset is the caller that reaches
 * LoadAsync.
 */
using UnityEngine;
using System.Collections;


namespace RALNEZO {
    public class Loader : MonoSingletonUndying<Loader>
    {
        /// <summary>
        /// Only forwards to Resource&lt;T&gt;.
        /// </summary>
        public T GetLoadedResource<T>(string bundleName, string path) where T : UnityEngine.Object
        {
            return Resource<T>(bundleName, path);
        }

		public T Resource<T>(string bundleName, string path) where T : UnityEngine.Object
		{
			AssetManager assetManager = AssetManager.INST;

			if (AssetManager.IsAssetBundle(bundleName)) 
			{
				// Bundle entries are looked up by the file name taken from the path, not by the
				// full path.
				string fileName = Utility.GetAssetFileName (path);
				Object asset = assetManager.Load (bundleName, fileName);
				// An asset that is found but has another type comes back as null from the as-cast.
				return asset as T;
			} 
			else 
			{
				// Resources.Load takes a path without an extension, hence the trim.
				T asset = Resources.Load<T>(Utility.TrimFileExt(path));
				return asset;
			}
		}

        public T[] ResourceAll<T>(string bundleName, string path) where T : UnityEngine.Object
        {
            AssetManager assetManager = AssetManager.INST;
            if (AssetManager.IsAssetBundle(bundleName)) 
            {
                // In the bundle case the path is ignored and every entry of type T in the bundle
                // is returned.
                Object[] asset = assetManager.LoadAll<T> (bundleName);
                T[] result = new T[asset.Length];
                for(int i = 0; i < asset.Length; i++)
                {
                    // The as-cast leaves null in any slot whose entry is not a T.
                    result[i] = asset[i] as T;
                }
                asset = null;
                return result;
            }
            else 
            {
                T[] asset = Resources.LoadAll<T>(Utility.TrimFileExt(path));
                return asset;
            }
        }

        /// <summary>
        /// Always reports true; the loaded asset arrives later through request.OnLoadFinished, not
        /// through this return value.
        /// </summary>
        public bool LoadAsync(ref AssetRequest request)
        {
            StartCoroutine (AsyncLoadAsset (request));
            return true;
        }

        /// <summary>
        /// After a bundle load, the asset taken from the bundle reaches the request; otherwise the
        /// Resources.Load result on the path, which may be null, is what reaches the request.
        /// </summary>
        IEnumerator AsyncLoadAsset(AssetRequest request)
        {
			AssetManager manager = AssetManager.INST;
			Object asset = null;

			if (AssetManager.IsAssetBundle(request.BundleName)) 
			{
				// Waits for AssetManager's coroutine for this request to finish before reading the
				// asset synchronously from the loaded bundle.
				yield return StartCoroutine( manager.LoadAsync (request) ) ;
				asset = manager.Load (request.BundleName, Utility.GetAssetFileName (request.Path));
			} 
			else
			{
				asset = Resources.Load (Utility.TrimFileExt (request.Path));
			}

			// In both branches one more frame passes before delivery.
			yield return null;

			request.OnLoadFinished (asset);
		}

        /// <summary>
        /// Same flow as LoadAsync, but the request receives every asset through OnLoadAllFinished.
        /// </summary>
        public void LoadAllAsync(ref AssetRequest request)
        {
            StartCoroutine(AsyncLoadAllAsset(request));
        }

        /// <summary>
        /// As in AsyncLoadAsset, the bundle contents are delivered after a bundle load; otherwise
        /// the Resources.LoadAll result is what is delivered.
        /// </summary>
        IEnumerator AsyncLoadAllAsset(AssetRequest request)
        {
            Object[] asset;
            if (AssetManager.IsAssetBundle(request.BundleName))
            {
                yield return StartCoroutine(AssetManager.INST.LoadAllAsync(request));
                asset = AssetManager.INST.LoadAll<Object>(request.BundleName);
            }
            else
            {
                asset = Resources.LoadAll<Object>(Utility.TrimFileExt(request.Path));
            }
            yield return null;

            request.OnLoadAllFinished(asset);
        }
    }
}
