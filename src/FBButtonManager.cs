using UnityEngine;

namespace RALNEZO
{
	public class FBButtonManager : MonoBehaviour, EventManager.IHandler
	{
		public GameObject FBButtons;

		void Awake()
		{
		#if UNITY_ANDROID
			FacebookEvent.Register( this );
			FBButtons.SetActive(false);
		#elif UNITY_IPHONE
			Destroy(gameObject);
		#else
			Destroy(gameObject);
		#endif
		}

		void OnDestroy()
		{
		#if UNITY_ANDROID
			FacebookEvent.Unregister( this );
		#endif
		}

		public void OnEvent(IEvent iEvent)
		{
			System.Type type = iEvent.GetType();

			if ( type != typeof(FacebookEvent) )
			{
				return;
			}

			FacebookEvent evt = iEvent as FacebookEvent;

			switch( evt.action )
			{
			case Define.FacebookAction.LoginRes:
				FBButtons.SetActive(true);
				break;
			case Define.FacebookAction.Logout:
				FBButtons.SetActive(false);
				break;
			}
		}
	}
}
