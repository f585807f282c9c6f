/*
 * On click, sends a FullScreenEvent with the CharacterPanelClose action and holds no state.
 */
using UnityEngine;

using L = DataBinder.LO.Q;

namespace RALNEZO
{
    public class CharacterFullScreenCloseButton : MonoBehaviour
    {
		public void OnClick()
		{
    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action = Define.FullScreenAction.CharacterPanelClose;
    		msg.Execute();
		}
	}
}
