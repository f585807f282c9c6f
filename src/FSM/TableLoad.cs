/*
 * Starts the table load by firing a Loading event with a completion callback. When the callback
 * reports Finished0, a coroutine waits for the loading controller to go idle and then one more
 * frame, and goes to StartNet when online or to OpenFirstGameScene otherwise.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO.FSM
{
	public class TableLoad : IFSM
	{
		public static TableLoad Inst = null;
		
		public TableLoad() { }

		void Awake()
		{
			Inst = this;
		}
		
		protected override void Open()
		{
			base.Open();

			
			Loading ev		= Loading.Instance();
			ev.cat			= Loading.Cat.Table;
			ev.step			= Loading.Step.DoStart;
			ev.count		= 0;
			ev.loader 		= null;
			ev.onComplete	= OnTableCompleted;
			ev.progressBar	= true;
			ev.Execute();
		}
		
		protected override void Close()
		{
			base.Close();
			
			StopAllCoroutines();
		}
		
		public void OnTableCompleted(Loading.Step step)
		{
			// Any other step reported to the callback is ignored.
			if (Loading.Step.Finished0 != step)
				return;

			StartCoroutine( WaitAndGotoNext() );
		}

		private IEnumerator WaitAndGotoNext()
		{
			while (true == LoadingCon.isBusy)
				yield return null;
			
			yield return null;

			if (BinaryProperty.isOnline)
			{
				IFSM.ChangeTo(StartNet.Inst);
			}
			else
			{
				IFSM.ChangeTo(OpenFirstGameScene.Inst);
			}
		}
	} // class TableLoad
	
} // namespace DC.FSM
