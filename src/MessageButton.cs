/*
 * Sends a MailButtonEvent carrying the inspector-set action on click; Awake asserts the action
 * isn't None, reporting the object's name.
 */
using UnityEngine;

namespace RALNEZO {
	public class MessageButton : MonoBehaviour {
        public Define.MessageAction		action;

		void Awake() {
			Evaluation.ASSERT(Define.MessageAction.None != action, gameObject.name);
		}

        public void OnClick() {
            MailButtonEvent ie = MailButtonEvent.Instance();
            ie.action = action;
            ie.Execute();
        }
	}
}
