/*
 * An FSM state whose Open and Close only log through the base class. Awake publishes the instance,
 * and UndyingDestroy removes its game object at once.
 */
using UnityEngine;

namespace RALNEZO.FSM
{
    public class IdleState : IFSM
    {
        public static IdleState Inst;

        void Awake()
        {
            Inst = this;
        }

        public void UndyingDestroy()
        {
            GameObject.DestroyImmediate(gameObject);
        }

        protected override void Open()
        {
            base.Open();
        }

        protected override void Close()
        {
            base.Close();
        }
    }
}
