/*
 * Keeps one AssetBundleInfo per ABType, downloads bundles through Unity's WWW cache, loads assets
 * out of them and unloads them again. Init builds the table with one URL per type. prepareBundles
 * fetches every missing usable bundle in order, while LoadAssetAsync and LoadAllAsync download on
 * demand and then load. An info's flags (isDownloading, isLoading, and referenceCnt through Lock
 * and Unlock) make it busy, and the async loaders wait on those flags before starting. Each load
 * sets isDirty, which UnloadRepeating checks before it unloads bundles and runs
 * Resources.UnloadUnusedAssets. DestroyAllAssetsAndReload sets destroying, and while it is set
 * isAllCached and isAllLoaded report false.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dev;
using RALNEZO;

namespace RALNEZO{
	//------------------------------------------------------------------------
	public class AssetBundleInfo{
		public ABType type;
		public int version;
		/// <summary>
		/// Built by Init from the server path, the type name and ".unity3d". It is paired with
		/// version as the key for Unity's download cache.
		/// </summary>
		public string remoteUrl = string.Empty;
		/// <summary>
		/// Set once a download hands back a bundle. isAllCached reads it, and DestroyAllBundles
		/// leaves it set.
		/// </summary>
		public bool cached;
		public AssetBundle assetBundle;
		
		/// <summary>
		/// Set around the on-demand downloads. LoadAssetAsync waits while it is true, and
		/// LoadAllAsync also waits while isLoading is true.
		/// </summary>
		public bool isDownloading;
		public bool isLoading;
		
		/// <summary>
		/// Counts references taken by Lock. Unlock never lets it go below zero.
		/// </summary>
		public int referenceCnt;
		public List<string> loadingList = new List<string>();
		
		/// <summary>
		/// Any held reference, download or load makes the bundle busy, and a busy bundle holds off
		/// UnloadRepeating.
		/// </summary>
		public bool isBusy{
			get{
				if(0 < referenceCnt || isDownloading || isLoading)
					return true;
				
				return false;
			}
		}
		
		/// <summary>
		/// For example, referenceCnt 2 with isLoading gives "[&lt;type&gt; is referenceCnt:2
		/// isLoading:True] ". The trailing space lets several of these be concatenated.
		/// </summary>
		public string whyBusy{
			get{
				if(false == isBusy)
					return string.Empty;
				
				string busy = "[" + type.ToString() + " is";
				
				if(0 < referenceCnt)
					busy += " referenceCnt:" + referenceCnt;
				
				if(isDownloading)
					busy += " isDownloading:" + isDownloading;
				
				if(isLoading)
					busy += " isLoading:" + isLoading;
				
				busy += "] ";
				
				return busy;
			}
		}
		
		/// <summary>
		/// Fills one slot per ABType, giving slot i the type (ABType)i, so other methods can index
		/// the array by (int)type. This relies on the enum values running from 0 without gaps. It
		/// always returns true.
		/// </summary>
		public static bool Init(string type, string ver, string platform, out AssetBundleInfo[] assetBundles){
			// The array has one slot per ABType, filled by the loop below.
			assetBundles = new AssetBundleInfo[Enum.GetNames(typeof(ABType)).Length];
			
			string serverPath = Utility.EnsureFullpath(BinaryProperty.assetServerUrl + type + "/" + ver + "/" + platform);
			
			for(int i=0; i<(int)assetBundles.Length; ++i){
				AssetBundleInfo assetBundle = new AssetBundleInfo();
				assetBundle.type = (ABType)i;
				assetBundle.remoteUrl = serverPath + "/" + assetBundle.type.ToString() + ".unity3d";
				
				assetBundles[i] = assetBundle;
			}
			
			return true;
		}
	}
	//------------------------------------------------------------------------
	public class ABManager:MonoBehaviour, EventManager.IHandler{
		public enum State{ None, NeedDownload, Start, Downloading, };
		//------------------------------------------------------------------------
		public bool clearCache = false;
		public static ABManager INST = null;
		AssetBundleInfo[] assetBundles = null;
		/// <summary>
		/// Set by every load, and cleared by UnloadRepeating after it has unloaded.
		/// </summary>
		bool isDirty = false;
		bool canProceed = false;
		//------------------------------------------------------------------------
		public static bool IsUsable(ABType type){
			return false;
		}
		
		/// <summary>
		/// True sends LoadAssetAsync through DownloadManager, and makes prepareBundles skip the
		/// type after yielding one frame.
		/// </summary>
		public static bool IsBundleManager(ABType type){
			return false;
		}
		
		/// <summary>
		/// Reports false while destroying. Otherwise it is true unless some usable slot is not
		/// cached, so with no usable types it is true.
		/// </summary>
		public bool isAllCached{
			get{
				if(destroying)
					return false;
				
				foreach(AssetBundleInfo assetBundle in assetBundles){
					if(IsUsable(assetBundle.type) == false)
						continue;
					
					if(null == assetBundle || false == assetBundle.cached)
						return false;
				}
				
				return true;
			}
		}
		
		public bool isAllLoaded{
			get{
				if(destroying)
					return false;
				
				foreach(AssetBundleInfo assetBundle in assetBundles){
					if(IsUsable(assetBundle.type) == false)
						continue;
					
					if(null == assetBundle || null == assetBundle.assetBundle){
						return false;
					}
				}
				
				return true;
			}
		}
		
		/// <summary>
		/// Only usable types whose bundle is loaded are counted. A bundle still on its first
		/// download, whose assetBundle is null, does not make the manager busy.
		/// </summary>
		public bool isBusy{
			get{
				bool isBusy = false;
				foreach(AssetBundleInfo assetBundle in assetBundles){
					if(IsUsable(assetBundle.type) == false)
						continue;
					
					if(null == assetBundle.assetBundle)
						continue;
					
					if(assetBundle.isBusy){
						isBusy = true;
					}
				}
				
				return isBusy;
			}
		}
		
		public string whyBusy{
			get{
				string busyStr = string.Empty;
				foreach(AssetBundleInfo assetBundle in assetBundles){
					if(IsUsable(assetBundle.type) == false)
						continue;
					
					if(null == assetBundle.assetBundle)
						continue;
					
					busyStr += assetBundle.whyBusy;
				}
				
				return busyStr;
			}
		}
		
		/// <summary>
		/// The DontCleanupAB debug key turns this into a no-op. destroying is set before the
		/// coroutine starts, so isAllCached and isAllLoaded report false at once.
		/// </summary>
		public void DestroyAllAssetsAndReload(){
			if(BinaryProperty.debugVars.ContainsKey("DontCleanupAB")){
				return;
			}
			
			destroying = true;
			StartCoroutine(destroyAllAssetsAndReload());
		}
		
		/// <summary>
		/// Bundles are first prepared so that every usable slot holds one. Then all of them are
		/// unloaded together with their assets, unused assets are released, and the bundles are
		/// prepared again before destroying is cleared.
		/// </summary>
		IEnumerator destroyAllAssetsAndReload(){
			yield return StartCoroutine(prepareBundles());
			
			DestroyAllBundles();
			
			yield return StartCoroutine(unloadUnusedAssets());
			
			yield return StartCoroutine(prepareBundles());
			
			destroying = false;
		}
		
		void OnApplicationQuit()
		{
			DestroyImmediate (gameObject);
		}
		
		void OnDestroy(){
			INST = null;
		}
		
		void Update(){
			TraceFontTexture();
		}
		
		public static void TraceFontTexture(){
		}
		
		/// <summary>
		/// Runs only when no unused-asset unload is in progress, LoadingCon is not busy, and
		/// something was loaded since the last pass.
		/// </summary>
		void UnloadRepeating(){
			if(unloadingUnusedAssets || null == assetBundles)
				return;
			
			if(LoadingCon.isBusy)
				return;
			
			if(false == isDirty)
				return;
			
			// One busy usable bundle postpones the whole pass. isDirty stays set, so a later call
			// tries again.
			bool hasBusy = false;
			
			foreach(AssetBundleInfo assetBundle in assetBundles){
				if(null == assetBundle && null == assetBundle.assetBundle){
					continue;
				}
				
				if(IsUsable(assetBundle.type) == false)
					continue;
				
				if(assetBundle.isBusy){
					hasBusy = true;
					break;
				}
			}
			
			if(hasBusy)
				return;
			
			foreach(AssetBundleInfo assetBundle in assetBundles){
				if(null == assetBundle.assetBundle)
					continue;
				
				if(IsUsable(assetBundle.type) == false)
					continue;
				
				// Unload(false) frees the bundle's own data but keeps the assets already loaded
				// from it.
				assetBundle.assetBundle.Unload(false);
				
				Log.Normal("assetBundle Unloaded : " + assetBundle.type);
			}
			
			UnloadUnusedAssets();
			
			isDirty = false;
		}
		
		/// <summary>
		/// Unload(true) also destroys every asset loaded from the bundle. referenceCnt, isLoading
		/// and loadingList are reset, while cached and isDownloading are left as they are.
		/// </summary>
		void DestroyAllBundles(){
			if(null == assetBundles)
				return;
			
			Log.Normal("AssetBundle Clean up");
			
			foreach(AssetBundleInfo assetBundle in assetBundles){
				if(null == assetBundle || null == assetBundle.assetBundle)
					continue;
				
				if(IsUsable(assetBundle.type) == false)
					continue;
				
				{
					Log.Normal("[RALNEZO] Clean up [" + assetBundle.type + "]");
					
					assetBundle.assetBundle.Unload(true);
					assetBundle.assetBundle = null;
					
					assetBundle.referenceCnt = 0;
					assetBundle.isLoading = false;
					assetBundle.loadingList.Clear();
				}
			}
		}
		
		/// <summary>
		/// Waits for Unity's cache, then fetches each usable slot that has no bundle yet, one at a
		/// time, showing progress every frame. The localized strings are made once, up front, for
		/// the error boxes.
		/// </summary>
		IEnumerator prepareBundles(){
			while(Caching.ready == false)
				yield return null;
			
			Content.Instance.Localize sys_err = Content.Flyweight.Localize.POOL.Create("SYS_ERR");
			Content.Instance.Localize quit = Content.Flyweight.Localize.POOL.Create("Quit");
			
			foreach(AssetBundleInfo abi in assetBundles){
				if(null != abi.assetBundle)
					continue;
				
				if(IsUsable(abi.type) == false)
					continue;
				
				if(IsBundleManager(abi.type)){
					yield return null;
					continue;
				}
				
				// stuckedSec counts the seconds in which progress did not rise, and any rise
				// resets it. Because prevProgress starts at 0, a download stuck at 0 also counts.
				float prevProgress = 0;
				float stuckedSec = 0;
				
				using(WWW www = WWW.LoadFromCacheOrDownload(abi.remoteUrl, abi.version)){
					while(false == www.isDone){
						if(prevProgress < www.progress){
							stuckedSec = 0;
							prevProgress = www.progress;
						}
						else{
							stuckedSec += Time.deltaTime;
						}
						
						// For example, progress held at 0.4 for just over 60 seconds opens a
						// message box whose button quits, and preparation stops.
						if(60 < stuckedSec){
							Content.Instance.Localize locale = Content.Flyweight.Localize.POOL.Create("Disconnected_Try_again_later");
							MessageBox.Open(sys_err.ToString(), locale.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
							Log.Error("[RALNEZO] asset download stucked.");
							yield break;
						}
						
						ShowProgress(abi.type, www.progress);
						yield return null;
					}
					
					ShowProgress(abi.type, www.progress);
					
					// A failed download shows the quit box, and break leaves the foreach, so later
					// slots are not fetched in this pass.
					if(www.error != null) {
						Content.Instance.Localize locale = Content.Flyweight.Localize.POOL.Create("Cannot_download_asset_bundles");
						MessageBox.Open(sys_err.ToString(), locale.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
						
						Log.Error("[RALNEZO] asset download failed : " + www.error);
						break;
					}
					
					Evaluation.ASSERT(null == abi.assetBundle);
					abi.assetBundle = www.assetBundle;
					abi.cached = true;
					
					yield return null;
				}
			}
		}
		
		//------------------------------------------------------------------------
		public IEnumerator LoadAssetAsync(AssetRequest request){
			while(Caching.ready == false)
				yield return null;

			AssetBundleInfo ab = assetBundles[(int)(request.Type)];
			
			// Waits out a download of the same type started by another coroutine, so the bundle is
			// not fetched twice.
			while(ab.isDownloading)
				yield return null;
			
			string bundleName = string.Empty;
			if(null == ab.assetBundle){
				Log.Normal("down again : " + ab.type);

				ab.isDownloading = true;
				
				if(IsBundleManager(ab.type)){
					DownloadManager.Instance.DisposeWWW(bundleName);

					DownloadManager.Instance.StartDownload(bundleName);
					
					while(DownloadManager.Instance.GetWWW(bundleName) == null){
						yield return null;
					}
				
					ab.assetBundle = DownloadManager.Instance.GetWWW(bundleName).assetBundle;
					ab.cached = true;
				}
				else{
					TraceFontTexture();
					using(WWW www = WWW.LoadFromCacheOrDownload(ab.remoteUrl, ab.version)){
						TraceFontTexture();
						yield return www;
						
						if(www.error != null){
							Log.Error("[RALNEZO] asset bundle download failed : " + www.error);
						}
						else{
							ab.assetBundle = www.assetBundle;
							ab.cached = true;
						}
					}
				}
				
				ab.isDownloading = false;
			}
			
			if(null == ab.assetBundle)
				yield break;
			
			ab.isLoading = true;
			
			string path = request.Path;
			
			// request.Path must contain a dot, or Remove(-1) throws. For example, "ui/icon.png"
			// becomes "ui/icon".
			path = path.Remove(path.LastIndexOf('.'));
			
			ab.loadingList.Add(path);
			
			TraceFontTexture();
			Log.Normal("assetBundle.LoadAsync start.. " + path);
			// Load is synchronous, and the yield gives one frame before the callback runs.
			UnityEngine.Object asset = ab.assetBundle.Load(path, typeof(UnityEngine.Object));
			yield return null;
			// A throwing callback is caught and logged, so isLoading and loadingList are still
			// reset below.
			try{
				TraceFontTexture();
				request.OnLoadFinished(asset);
			}
			catch(System.Exception e){
				Log.Error("[RALNEZO] " + path);
				Log.Error(e.ToString());
			}

			TraceFontTexture();
			ab.isLoading = false;
			
			ab.loadingList.Remove(path);
			
			isDirty = true;
			
			if(string.IsNullOrEmpty(bundleName) == false){
				DownloadManager.Instance.DisposeWWW(bundleName);
			}
			
			Log.Normal("assetBundle.LoadAsync finished.. " + path);
		}
		
		/// <summary>
		/// Works like LoadAssetAsync but loads every asset in the bundle. It waits on both
		/// isDownloading and isLoading, and never uses DownloadManager.
		/// </summary>
		public IEnumerator LoadAllAsync(AssetRequest request){
			while(Caching.ready == false)
				yield return null;
			
			TraceFontTexture();
			AssetBundleInfo ab = assetBundles[(int)(request.Type)];
			
			while(ab.isDownloading || ab.isLoading)
				yield return null;
			
			if(null == ab.assetBundle){
				ab.isDownloading = true;
				
				using(WWW www = WWW.LoadFromCacheOrDownload(ab.remoteUrl, ab.version)){
					TraceFontTexture();
					yield return www;
					TraceFontTexture();
					if(www.error != null){
						Log.Error("[RALNEZO] asset bundle download failed : " + www.error);
					}
					else{
						ab.assetBundle = www.assetBundle;
						ab.cached = true;
					}
				}
				
				ab.isDownloading = false;
			}
			
			if(null == ab.assetBundle)
				yield break;
			
			TraceFontTexture();
			ab.isLoading = true;
			
			ab.loadingList.Remove(request.Type.ToString() + " All");
			
			Log.Normal("assetBundle.Load .. " + request.Type);
			// If the download failed, the coroutine has already ended above.
			UnityEngine.Object[] assets = ab.assetBundle.LoadAll();
			request.OnLoadAllFinished(assets);
			
			ab.isLoading = false;

			ab.loadingList.Remove(request.Type.ToString() + " All");
			
			isDirty = true;
			TraceFontTexture();
		}
		//------------------------------------------------------------------------
		public void Lock(ABType type){
			AssetBundleInfo ai = assetBundles[(int)type];
			Evaluation.ASSERT(null != ai);
			
			ai.referenceCnt++;
		}
		
		public void Unlock(ABType type){
			AssetBundleInfo ai = assetBundles[(int)type];
			Evaluation.ASSERT(null != ai);
			
			ai.referenceCnt--;
			
			// For example, two Locks followed by three Unlocks leave referenceCnt at 0, not -1.
			if(ai.referenceCnt < 0){
				ai.referenceCnt = 0;
			}
		}
		//------------------------------------------------------------------------
		public void OnEvent(IEvent iEvent){
			if(iEvent is AssetBundleDownloadState){
				AssetBundleDownloadState es = iEvent as AssetBundleDownloadState;
				if(es.action == BundleDownloader.State.Start)
					canProceed = true;
			}
		}
		//------------------------------------------------------------------------
		
		private void UnloadUnusedAssets(){
			if(unloadingUnusedAssets){
				Log.Warning("[RALNEZO] already unloading unused assets..");
			}
			
			TraceFontTexture();
			
			prevMem = (long)(GC.GetTotalMemory(true) / 1024);
			
			unloadingUnusedAssets = true;
			StartCoroutine(unloadUnusedAssets());
			
			TraceFontTexture();
		}
		
		/// <summary>
		/// Yields one frame, then waits on Resources.UnloadUnusedAssets. It logs the managed heap
		/// in KB before and after, as in "20000kb -&gt; 15000kb".
		/// </summary>
		private IEnumerator unloadUnusedAssets(){
			Log.Normal("UnloadUnusedAssets Start");
			
			yield return null;
			
			AsyncOperation request = Resources.UnloadUnusedAssets();
			
			while(request.isDone == false){
				yield return null;
			}
			
			unloadingUnusedAssets = false;

			string mem = ((long)(GC.GetTotalMemory(true) / 1024)).Thousand();
			Log.Normal((string.Format("UnloadUnusedAssets Finished : {0}kb -> {1}kb", prevMem.Thousand(), mem)));
		}
		
		private bool unloadingUnusedAssets = false;
		private long prevMem = 0;
		//------------------------------------------------------------------------
		private void ShowProgress(ABType type, float progress){
			AssetBundleDownloadState es = AssetBundleDownloadState.Instance();
			es.action = BundleDownloader.State.Downloading;
			es.totalCount = 0;
			es.curCount = (int)type;
			es.curProgress = progress;
			es.curBytes = 0;
			
			es.Execute();
			
			TraceFontTexture();
		}
		
		public bool TEST = false;
		
		private void Trace(){
			foreach(AssetBundleInfo assetBundle in assetBundles){
				if(IsUsable(assetBundle.type) == false)
					continue;
				
				Log.Normal("Assetbundle - " + assetBundle.type + " : " + assetBundle.version + " : " + assetBundle.remoteUrl + " : " + assetBundle.cached);
			}
		}
		
		public bool destroying = false;
		/// <summary>
		/// Returns true as soon as one usable slot's URL and version are missing from Unity's
		/// cache. It returns false if all of them are cached or no type is usable.
		/// </summary>
		private bool CheckNeedDownload(){
			foreach(AssetBundleInfo assetBundle in assetBundles){
				if(IsUsable(assetBundle.type) == false)
					continue;
				
				if(false == Caching.IsVersionCached(assetBundle.remoteUrl, assetBundle.version)){
					TraceFontTexture();
					return true;
				}
				
				TraceFontTexture();
			}
			
			return false;
		}
		//------------------------------------------------------------------------
		public UnityEngine.Object LoadAsset(ABType type, string path)
		{
			AssetBundleInfo ai = assetBundles[(int)type];
			Evaluation.ASSERT(null != ai);
			
			if(null != ai.assetBundle){
				path = path.Remove(path.LastIndexOf('.'));			
				
				Log.Normal("assetBundle.Load .. " + path);
				isDirty = true;
				UnityEngine.Object obj = ai.assetBundle.Load(path);
				
				TraceFontTexture();
				
				return obj;
			}
			else{
				Log.Error("[RALNEZO] 초기화 과정 외에는 Async로 호출하세요.");
				return null;
			}
		}
		
		/// <summary>
		/// Loads every asset of type T from a loaded bundle. It returns null and logs an error when
		/// the bundle is not loaded.
		/// </summary>
		public UnityEngine.Object[] LoadAssetAll<T>(ABType type){
			AssetBundleInfo ai = assetBundles[(int)type];
			Evaluation.ASSERT(null != ai);

			if(null != ai.assetBundle){
				Log.Normal("assetBundle.LoadAll .. " + type);
				isDirty = true;
				UnityEngine.Object[] objs = ai.assetBundle.LoadAll(typeof(T));
				TraceFontTexture();
				return objs;
			}
			else{
				Log.Error("[RALNEZO] 초기화 과정 외에는 Async로 호출하세요.");
				return null;
			}
		}
	}
	//------------------------------------------------------------------------
}
