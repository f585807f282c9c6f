using UnityEngine;

namespace RALNEZO
{
	public class FBFriendButton : MonoBehaviour
	{
	#if UNITY_ANDROID
		public void OnClick()
		{
			FacebookEvent evt = FacebookEvent.Instance();
			evt.action = Define.FacebookAction.AppRequestFriendList;
			evt.Execute();
		}
	#endif
	}
}
