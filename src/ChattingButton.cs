/*
 * Raises a ChattingButtonEvent carrying its configured ChattingAction when clicked; Awake asserts
 * that the action is not None.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class ChattingButton : MonoBehaviour
    {
        public Define.ChattingAction action;

        private void Awake()
        {
            Evaluation.ASSERT(Define.ChattingAction.None != action, gameObject.name);
        }

        public void OnClick()
        {
            ChattingButtonEvent inEvent = ChattingButtonEvent.Instance();
            inEvent.action = action;
            inEvent.Execute();
        }
    }
}
