using UnityEngine;

namespace RALNEZO
{
	public class FBLogoutButton : MonoBehaviour
	{
	#if UNITY_ANDROID
		public void OnClick()
		{
			FacebookEvent evt = FacebookEvent.Instance();
			evt.action = Define.FacebookAction.Logout;
			evt.Execute();
		}
	#endif
	}
}
