/*
 * Builds a trigger box on the dangerous-area layer that copies an owner's position and rotation
 * every LateUpdate. The box size comes from the owner's BoxCollider, widened on x and z by Pref's
 * dangerousAreaExpand. The area destroys itself once it has no owner.
 */
using UnityEngine;

namespace RALNEZO
{
    public class DangerousArea : MonoBehaviour
    {
        public Transform owner;
        private Transform myTx;

        public static DangerousArea Create(Transform _owner)
        {
            GameObject gameObject = new GameObject("DangerousArea_" + _owner.gameObject.name);
            DangerousArea dangerousArea = gameObject.AddComponent<DangerousArea>();
            dangerousArea.Open(_owner);
            // The layer is applied after Open, so the collider added there is covered too.
            Utility.SetLayerRecursive(gameObject, MonoSingletonUndying<Layers>.Inst.dangerousAreaLayer);
            return dangerousArea;
        }

        private void LateUpdate()
        {
            if (owner == null)
            {
                // Also covers an owner without a BoxCollider, since SetupCollider clears owner
                // then; such an area is removed on its first LateUpdate.
                Destroy(base.gameObject);
                return;
            }
            myTx.position = owner.position;
            myTx.rotation = owner.rotation;
        }

        private void Open(Transform _owner)
        {
            owner = _owner;
            myTx = base.transform;
            SetupCollider();
        }

        private void SetupCollider()
        {
            if (null == owner)
            {
                return;
            }
            BoxCollider component = owner.GetComponent<BoxCollider>();
            if (null == component)
            {
                owner = null;
                return;
            }
            BoxCollider boxCollider = base.gameObject.GetComponent<BoxCollider>();
            if (null == boxCollider)
            {
                boxCollider = base.gameObject.AddComponent<BoxCollider>();
            }
            Vector3 size = component.size;
            // Widens both sides: x grows by twice the expansion and z by 2.2 times it. A size.x of
            // 2 with an expansion of 0.5 becomes 3.
            size.x += MonoSingletonUndying<Pref>.Inst.interAct.dangerousAreaExpand.x * 2f;
            size.z += MonoSingletonUndying<Pref>.Inst.interAct.dangerousAreaExpand.z * 2.2f;
            boxCollider.size = size;
            boxCollider.isTrigger = true;
        }
    }
}
