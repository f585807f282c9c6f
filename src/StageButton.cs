using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// A button of the stage screens that raises its stage action (the PvP mode button raises
	/// OpenPVPWorld, which PVPManager answers by finding the race's players).
	/// </summary>
	public class StageButton : MonoBehaviour
	{
		public Define.StageAction action;

		public void OnClick()
		{
			StageButtonEvent evt = StageButtonEvent.Instance();
			evt.action = action;
			evt.Execute();
		}
	}
}
