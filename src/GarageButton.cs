using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// A button of the garage's screens: a tap raises GarageButtonEvent with the action (and extra
	/// data) set on the button.
	/// </summary>
	public class GarageButton : MonoBehaviour
	{
		public Define.GarageAction action;
		public int				   extraData;

		public void OnClick()
		{
			GarageButtonEvent evt = GarageButtonEvent.Instance();

			evt.action = action;
			evt.extraData = extraData;
			evt.Execute();
		}
	}
}
