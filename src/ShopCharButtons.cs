/*
 * Turns a click on a shop character button into a ShopCharEvent carrying the action set in the
 * inspector; Awake asserts that action is not None.
 */
using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO
{
    public class ShopCharButtons : MonoBehaviour
    {
        public Define.ShopCharAction action = Define.ShopCharAction.None;

        void Awake()
        {
            Evaluation.ASSERT( Define.ShopCharAction.None != action, this.gameObject.name );
        }

        public void OnClick()
        {
            var evt = ShopCharEvent.Instance();
            evt.action = this.action;
            evt.Execute();
        }
    }
}
