/*
 * On click, asks the shared Facebook helper to post a brag feed or a screenshot, as chosen by
 * state; None does nothing.
 */
using UnityEngine;

namespace RALNEZO
{
	public class FacebookFeedButton : MonoBehaviour
	{
		public enum State
		{
			None,
			Brag,
			ScreenShot,
		}
		public State			state;

		private void OnClick ()
		{
			switch(state)
			{
			case State.Brag:
				MonoSingletonUndyingPassive<FacebookHelper>.INST.Brag();
				break;
			case State.ScreenShot:
				MonoSingletonUndyingPassive<FacebookHelper>.INST.ScreenShot();
				break;
			}
		}
	}
}
