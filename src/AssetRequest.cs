using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

namespace RALNEZO
{
    /// <summary>
    /// Wraps one asynchronous asset load. Each Open raises requestCount and each finish raises
    /// receiveCount, so only the latest of several overlapping requests delivers its result.
    /// </summary>
    public class AssetRequest
    {
        /// <summary>
        /// The request is passed by ref so the callback receives the same instance that owns the
        /// asset.
        /// </summary>
        public delegate void OnAssetLoaded(ref AssetRequest request);

        string bundleName   = string.Empty;
        string path         = string.Empty;
        private OnAssetLoaded callback;
        int requestCount = 0;
        int receiveCount = 0;
        int cancelledCount = 0;

        AssetRequest()
        {
        }

        public static AssetRequest Create()
        {
            return new AssetRequest();
        }

        private UnityEngine.Object asset;
        public UnityEngine.Object Asset { get { return asset; } }

        public string Path { get { return path; } }
        public OnAssetLoaded Callback { get { return callback; } }
        public string BundleName { get { return bundleName; } }
        /// <summary>
        /// The bundle as an ABType, the index ABManager keeps its bundles by; ABType.Count when the
        /// name is none of them.
        /// </summary>
        public ABType Type
        {
            get
            {
                ABType type;
                return System.Enum.TryParse(bundleName, out type) ? type : ABType.Count;
            }
        }
        public object param;
        /// <summary>
        /// Opens the request and hands it to the Loader singleton, which starts a coroutine for it.
        /// </summary>
        public void AsyncLoadAsset(string _bundleName, string _path, OnAssetLoaded _callback)
        {
            Open(_bundleName, _path, _callback); 

            AssetRequest tmp = this;
            MonoSingletonUndying<Loader>.Inst.LoadAsync(ref tmp);
        }

        /// <summary>
        /// Every Open locks the bundle, so it must be matched by one OnLoadFinished or
        /// OnLoadAllFinished, which unlocks it.
        /// </summary>
        void Open(string _bundleName, string _path, OnAssetLoaded _callback)
        {
            bundleName  = _bundleName;
            path        = _path;
            callback    = _callback;

            requestCount++;
            Lock();
        }

        public void Close()
        {
            asset = null;
            path = string.Empty;
            callback = null;
        }

        /// <summary>
        /// Cancel only marks the requests opened so far as not to be delivered; it does not unlock
        /// the bundle, and the pending load still finishes and unlocks later.
        /// </summary>
        public void Cancel()
        {
            cancelledCount = requestCount;
        }

        /// <summary>
        /// Unlock runs on every finish, even a stale one, so the lock taken by each Open is
        /// released.
        /// </summary>
        public void OnLoadFinished(UnityEngine.Object _asset)
        {
            receiveCount++;

            Unlock();

            // With two Opens and one finish, the counts are 2 and 1, so the first result is
            // dropped and only the second is delivered.
            if(requestCount == receiveCount && receiveCount > cancelledCount)
            {
                this.asset = _asset;
                if(callback != null)
                {
                    // A throwing callback is logged so that Close still runs and the request can
                    // be reused.
                    try
                    {
                        AssetRequest tmp = this;
                        callback(ref tmp);
                    }
                    catch(System.Exception e)
                    {
                        Dev.Log.Error (e.ToString ());
                    }
                }

                // The asset is cleared after the callback, so a callback that wants to keep it
                // must copy the reference.
                asset = null;
                Close();


            }
        }

        /// <summary>
        /// Same counting rule as OnLoadFinished, but the callback runs once per asset, with Asset
        /// set to each one in turn.
        /// </summary>
        public void OnLoadAllFinished(UnityEngine.Object[] _assets)
        {
            receiveCount++;
            Unlock();

            Dev.Log.Error("Load All Finished ["+requestCount.ToString()+"] : "+ bundleName +", "+ path);

            if (requestCount == receiveCount && receiveCount > cancelledCount)
            {
                if (callback != null)
                {
                    // An exception stops delivery of the remaining assets in the array.
                    try
                    {
                        AssetRequest tmp = this;
                        foreach(UnityEngine.Object asset in _assets)
                        {
                            this.asset = asset;
                            callback(ref tmp);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Dev.Log.Error (e.ToString ());
                    }
                }

                Close();
            }
        }

        void Lock ()
		{
			if (null != AssetManager.INST) {
				AssetManager.INST.Lock (bundleName);
			}
		}

		void Unlock ()
		{
			if (null != AssetManager.INST) {
				AssetManager.INST.Unlock (bundleName);
			}
		}
    }
}
