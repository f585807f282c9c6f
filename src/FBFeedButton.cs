using UnityEngine;

namespace RALNEZO
{
	public class FBFeedButton : MonoBehaviour
	{
	#if UNITY_ANDROID
		public void OnClick()
		{
			FacebookEvent evt = FacebookEvent.Instance();
			evt.action = Define.FacebookAction.FeedDialog;
			evt.Execute();
		}
	#endif
	}
}
