/*
 * Base of one global state machine. ChangeTo closes the current state and then opens the next, so
 * each Close runs before its successor's Open.
 */
using UnityEngine;
using Dev;

namespace RALNEZO
{
	/// <summary>
	/// Finite State Machine
	/// </summary>
	public class IFSM : MonoBehaviour
	{
		#region Members
		public static IFSM current = null;
		#endregion
		
		#region Static Methods
		public static void ChangeTo(IFSM next)
		{
			if (null != current)
			{
				current.Close();
			}
			
			// Because current is set before Open, a state that calls ChangeTo inside its own Open
			// is closed correctly by that nested call.
			current = next;
			current.Open();
		}
		#endregion
		
		#region Protected Methods
		protected virtual void Open()
		{
			Log.Normal("FSM TEST : [" + this + "] OPEN");
		}

		protected virtual void Close()
		{
			Log.Normal("FSM TEST : [" + this + "] close");
		}
		#endregion
	}
} // namespace DC
