/*
 * Turns left and right wheel presses into SteeringWheel events each fixed step, and hides itself
 * while the game is paused. Each side stores the time it was pressed, or -1 once released. The
 * dirty flag stops events from being sent once the input has settled to Straight.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Wheel control.
	/// </summary>
	[System.ObsoleteAttribute("Deprecated. use instead DriveInput")]
	public class WheelControl : MonoBehaviour, EventManager.IHandler
	{
		void Awake()
		{
			PauseGame.Register(this);
		}
		
		void OnDestroy()
		{
			PauseGame.Unregister(this);
		}
			
		public void OnEvent(IEvent iEvent)
		{
			var type = iEvent.GetType();
			if(typeof(PauseGame) == type) {
				var evt = iEvent as PauseGame;
				
				if( Define.PauseAction.Open == evt.pauseType ) {
					this.gameObject.SetActive(false);
				} else if( Define.PauseAction.Close == evt.pauseType ) {
					this.gameObject.SetActive(true);
				}
			}
		}


		/// <summary>
		/// -1 marks a released wheel. Press times come from Time.time, so they are 0 or more.
		/// </summary>
		private float rightPressed = -1;
		private float leftPressed = -1;
		
		private bool dirty = true;

		public void LeftWheel(bool press)
		{
			if (press) {
				leftPressed = Time.time;
			} else {
				leftPressed = -1;
			}

			dirty = true;
		}
		
		public void RightWheel(bool press)
		{
			if (press) {
				rightPressed = Time.time;
			} else {
				rightPressed = -1;
			}

			dirty = true;
		}

		void FixedUpdate()
		{
			if( false == dirty )
				return;

			var input = SteeringWheel.Instance();
		
			// The side pressed more recently wins. Left at 2.0 and right at 3.5 gives a right
			// turn, and equal times give a left turn. Turns resend every step while a wheel is
			// held. Straight is sent once, and then sending stops until the next press or release.
			if (rightPressed < 0 && leftPressed < 0) {
				input.input = Define.UserInput.Straight;
				dirty = false;
			} else if (leftPressed < rightPressed) {
				input.input = Define.UserInput.RightTurn;
			} else {
				input.input = Define.UserInput.LeftTurn;
			}
			input.Execute();
		}
	}
}
