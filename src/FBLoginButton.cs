using UnityEngine;

namespace RALNEZO
{
	public class FBLoginButton : MonoBehaviour
	{
	#if UNITY_ANDROID
		public void OnClick()
		{
			FacebookEvent evt = FacebookEvent.Instance();
			evt.action = Define.FacebookAction.Login;
			evt.Execute();
		}
	#endif
	}
}
