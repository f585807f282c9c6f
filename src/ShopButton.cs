/*
 * Turns a button click into a ShopButtonEvent carrying this button's inspector-set action. Awake
 * asserts that the action isn't None. Both OnClick branches send the same action value.
 */
using UnityEngine;

namespace RALNEZO{
    public class ShopButton : MonoBehaviour{
        public Define.ShopAction action;

        public void OnClick(){
            if (action == Define.ShopAction.ClosePanel)
            {
                ShopButtonEvent evt = ShopButtonEvent.Instance();
                evt.action = Define.ShopAction.ClosePanel;
                evt.Execute();
            }
            else
            {
                ShopButtonEvent evt = ShopButtonEvent.Instance();
                evt.action = action;
                evt.Execute();
            }
        }

        void Awake(){
            Evaluation.ASSERT( !(Define.ShopAction.None == action), gameObject.name );
        }
    }
}
