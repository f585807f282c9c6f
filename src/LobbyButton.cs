/*
 * Turns a click into a LobbyButtonEvent that carries the configured action and extraData, and
 * asserts in Awake that an action is set.
 */
using UnityEngine;

namespace RALNEZO
{
	[ExecuteInEditMode]
	public class LobbyButton : MonoBehaviour
	{
		public Define.LobbyAction action;
		public int				  extraData;
		
		void Awake()
		{
			Evaluation.ASSERT( Define.LobbyAction.None != action, gameObject.name );
		}
		
		public void OnClick()
		{
			LobbyButtonEvent evt = LobbyButtonEvent.Instance();

			evt.action = action;
			evt.extraData = extraData;
			evt.Execute();
		}
	}
}
