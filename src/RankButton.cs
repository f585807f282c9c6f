using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// A button of the rank panel (its friends, total and crew tabs, its score and PvP kinds, its
	/// close) that raises its rank action; RankListControl asks for that list and RankToggleButton
	/// follows it.
	/// </summary>
	public class RankButton : MonoBehaviour
	{
		public Define.RankAction action;

		public void OnClick()
		{
			RankButtonEvent evt = RankButtonEvent.Instance();
			evt.action = action;
			evt.Execute();
		}
	}
}
