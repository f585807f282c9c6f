/*
 * Sends the achievement action set in the inspector through the shared AchieveButtonEvent on
 * click. Awake asserts the action is not None.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO {
	public class AchieveButton : MonoBehaviour {

		public Define.AchieveAction action;

		void Awake()
		{
			Evaluation.ASSERT(Define.AchieveAction.None != action, gameObject.name);
		}

		public void OnClick()
		{
			var evt = AchieveButtonEvent.Instance();
			evt.action = action;
			evt.Execute();
		}
	}
}
