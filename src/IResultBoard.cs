/*
 * Base class for result boards linked through next. A board plays, calls WaitAndPlayNextBoard when
 * it is done, and a 1.0 timer then calls PlayNextBoard. PlayNextBoard hides this board and plays
 * the first later board whose IsPlayable is true. If no later board is playable, it calls
 * GameResultPanel.Inst.OnFinished.
 */
using UnityEngine;

namespace RALNEZO {
	public class IResultBoard : MonoBehaviour {	
		public IResultBoard next = null;
		public bool finished = false;
		/// <summary>
		/// Holds the id of the pending timer, or 0 when no timer is pending.
		/// </summary>
		int timerID = 0;

		public virtual void Play()
		{
		}

		public virtual void OnClickScreen()
		{
			// While this board is inactive, the click is passed down the chain, so it reaches
			// whichever board is showing.
			if( false == gameObject.activeInHierarchy ) {
				if( null != next ) {
					next.OnClickScreen();
				}
				return;
			}
			
			gameObject.AddComponent<TweenForceEnd>();
		}

		public virtual bool IsPlayable()
		{
			return true;
		}

		protected void WaitAndPlayNextBoard()
		{
			finished = true;

			// A nonzero id means a timer is already waiting, so repeated calls do not register a
			// second one.
			if( 0 != timerID ) {
				// in progress. plz wait
				return;
			}

			timerID = Timer.Register(1.0f, PlayNextBoard, true);
		}

		protected void PlayNextBoard()
		{
			finished = true;

			Timer.Unregister(timerID);
			timerID = 0;

			IResultBoard board = next;
			// Skips boards that are not playable. For example, with the chain A to B to C and B
			// not playable, A plays C.
			while( null != board ) {
				if( board.IsPlayable() ) {
					break;
				}
				
				board = board.next;
			}

			if( null != board ) {
				gameObject.SetActive(false);
				board.Play();
				return;
			}

			GameResultPanel.Inst.OnFinished();
		}
	}
}
