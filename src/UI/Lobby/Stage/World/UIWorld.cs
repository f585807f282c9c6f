using UnityEngine;

namespace RALNEZO.UI.Lobby.Stage.World
{
	/// <summary>
	/// The world screen of the stage panel, normal or event. CurrentWorldIsEvent tells the nation
	/// list (UINation) and the helper list (HelperNode) which world was opened last; it is false
	/// until an event world opens.
	/// </summary>
	public class UIWorld : MonoBehaviour, EventManager.IHandler
	{
		public static bool CurrentWorldIsEvent { get; private set; }

		void Awake()
		{
			StageButtonEvent.Register(this);
		}

		void OnDestroy()
		{
			StageButtonEvent.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			StageButtonEvent evt = iEvent as StageButtonEvent;
			if (null == evt)
			{
				return;
			}

			if (evt.action == Define.StageAction.OpenNormalWorld
			 || evt.action == Define.StageAction.OpenEventWorld)
			{
				CurrentWorldIsEvent = evt.action == Define.StageAction.OpenEventWorld;
			}
		}
	}
}
