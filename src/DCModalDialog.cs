/*
 * Modal variant in which clicks only record the choice. A coroutine started by Open polls each
 * frame until a choice exists, then runs the matching handler, hides, and calls _OnUserChoiced.
 */
using System;
using System.Collections;
using UnityEngine;

// 유저가 막을 수 없는 다이얼로그
namespace RALNEZO
{
	public class DCModalDialog : DCDialog 
	{
		private bool isLock = false;
		protected bool IsLock{ get { return isLock; } }

		public override void Open(Action yes, Action no )
		{
			base.Open(yes, no );

			StartCoroutine(Lock());
		}
		
		private IEnumerator Lock()
		{
			while(true)
			{
				if( Action == Define.PopupAction.YES )
				{
					// The handler stored by Open; the shorter overloads fill it with Nothing.
					yesHandle();
					break;
				}else if( Action == Define.PopupAction.NO )
				{
					noHandle();
					break;
				}
				
				// Stays true while no choice has been made.
				isLock = true;
				yield return null;
			}
			
			Hide();
			_OnUserChoiced();
		}
		
		protected override void OnClickYes(GameObject go )
		{
			popupAction = Define.PopupAction.YES;
			
			isLock = false;
		}
		
		protected override void OnClickNo(GameObject go )
		{
			popupAction = Define.PopupAction.NO;

			isLock = false;
		}
		
		protected override void Close()
		{
			base.Close();
			isLock = false;
		}
	}

}
