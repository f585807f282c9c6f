using UnityEngine;

namespace RALNEZO
{
	public class FBScreenButton : MonoBehaviour
	{
	#if UNITY_ANDROID
		public void OnClick()
		{
			FacebookEvent evt = FacebookEvent.Instance();
			evt.action = Define.FacebookAction.ScreenShot;
			evt.Execute();
		}
	#endif
	}
}
