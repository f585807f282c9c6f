/*
 * Turns the physics callbacks on this object into PlayerCollision events. Solid contacts set
 * collision to true and trigger overlaps set it to false, each with an Enter, Stay or Exit state.
 * Every event records the PlayerStock drift and booster flags at the moment of contact and the
 * other object's GameObject, whose layer the handlers test. Only the Enter callbacks assign
 * isShield from the Shield ability; Stay and Exit do not set it.
 */
using UnityEngine;

namespace RALNEZO
{
    public class CollisionController : MonoBehaviour
    {
        private void Start()
        {
            
        }

        private void OnEnable()
        {
            
        }

        private void OnCollisionEnter(Collision col)
        {
            // The event object comes from PlayerCollision.Instance(), and its fields are filled in
            // before Execute dispatches it to the registered handlers.
            PlayerCollision col2 = PlayerCollision.Instance();
            col2.collision = true;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.isShield = PlayerAbilityWrapper.IsExist(Ability.Type.Shield);
            // The other object in the contact; handlers compare its layer against traffic, guard
            // rail and other layers.
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Enter;
            col2.Execute();
        }

        private void OnCollisionStay(Collision col)
        {
            PlayerCollision col2 = PlayerCollision.Instance();
            col2.collision = true;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Stay;
            col2.Execute();
        }

        private void OnCollisionExit(Collision col)
        {
            PlayerCollision col2 = PlayerCollision.Instance();
            col2.collision = true;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Exit;
            col2.Execute();
        }

        private void OnTriggerEnter(Collider col)
        {
            PlayerCollision col2 = PlayerCollision.Instance();
            // Trigger overlaps are reported with collision false so handlers can tell them apart
            // from solid hits.
            col2.collision = false;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.isShield = PlayerAbilityWrapper.IsExist(Ability.Type.Shield);
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Enter;
            col2.Execute();
        }

        private void OnTriggerStay(Collider col)
        {
            PlayerCollision col2 = PlayerCollision.Instance();
            col2.collision = false;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Stay;
            col2.Execute();
        }

        private void OnTriggerExit(Collider col)
        {
            PlayerCollision col2 = PlayerCollision.Instance();
            col2.collision = false;
            col2.drift = PlayerStock.Inst.IsInDrift;
            col2.boost = PlayerStock.Inst.IsInBooster;
            col2.col = col.gameObject;
            col2.colState = Define.ColState.Exit;
            col2.Execute();
        }
    }
}
