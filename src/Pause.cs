/*
 * Pauses the game by setting Time.timeScale to 0 on a PauseGame(true) or GameOver event, and puts
 * back the saved scale when unpaused or destroyed; the instance that woke last is reachable
 * through Inst.
 */
using UnityEngine;

namespace RALNEZO
{
	public class Pause : MonoBehaviour, EventManager.IHandler
	{
		public static Pause Inst = null;

		bool paused = false;
		float prevTimeScale = 1.0f;

		void Awake()
		{
			Inst = this;
		}

		void OnEnable()
		{
			PauseGame.Register(this);
			GameOver.Register(this);
		}

		void OnDisable()
		{
			PauseGame.Unregister(this);
			GameOver.Unregister(this);
		}

		void OnDestroy()
		{
			DoPause(false);
			Inst = null;
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent.GetType() == typeof(PauseGame) )
			{
				PauseGame evt = (iEvent as PauseGame);
				DoPause(evt.pause);
			}
			else if (iEvent is GameOver)
			{
				DoPause(true);
			}
		}

		public bool IsPause
		{
			get { return paused; }
		}

		public void DoPause(bool pause)
		{
			// Repeated requests are ignored, so a second pause cannot save 0 as the scale to
			// restore.
			if (pause == paused)
			{
				return;
			}

			if (pause)
			{
				prevTimeScale = Time.timeScale;
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = prevTimeScale;
			}

			paused = pause;
		}
	}
}
