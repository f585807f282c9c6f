/*
 * Deactivates its game object when a GameOver event arrives, registering for GameOver on Start and
 * unregistering when destroyed.
 */
using UnityEngine;

namespace RALNEZO
{
	public class DisableOnGameOver : MonoBehaviour, EventManager.IHandler
	{
		private void Start()
		{
			GameOver.Register(this);
		}

		private void OnDestroy()
		{
			GameOver.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is GameOver)
			{
				Hide();
			}
		}

		private void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
