/*
 * Starts asset bundle loading on open, then polls once per frame in a coroutine until the patch
 * and all assets are done, and only then reports the step and moves to TableLoad.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO.FSM
{
	public class LoadABScene : IFSM
	{
		public static LoadABScene Inst = null;
		
		public LoadABScene() { }

		void Awake()
		{
			Inst = this;
		}
		
		protected override void Open()
		{
			base.Open();
			
			LoadingCon.Inst.LoadAB();

			StartCoroutine( WaitAB() );
		}
		
		protected override void Close()
		{
			base.Close();
		}

		IEnumerator WaitAB()
		{
			// Both singletons must exist before the next loops read their flags.
			while (null == BundleDownloader.INST || null == AssetManager.INST)
				yield return null;

			while(false == BundleDownloader.INST.PatchDone)
				yield return null;
			
			while (false == AssetManager.INST.IsAllLoaded)
				yield return null;
			
			GoToNext();
		}

		void GoToNext()
		{
			AppInstallReporter.ReportAppStep("PatchDownloadedAllFiles");
			IFSM.ChangeTo(TableLoad.Inst);
		}
	} // class LoadABScene

} // namespace DC.FSM
