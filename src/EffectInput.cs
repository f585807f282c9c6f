using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Where and how an Effect plays: on owner (a Transform, held weakly) at location, or at pos/rot;
    /// followOwner keeps it on the owner as it moves; managed effects go back to FXManager when done.
    /// </summary>
    public class EffectInput
    {
        public System.WeakReference owner = new System.WeakReference(null);
        public Define.Attachement location;
        public bool managed;
        public bool followOwner;
        public Vector3 pos;
        public Quaternion rot;

        public void Init()
        {
            owner.Target = null;
            location = Define.Attachement.Root;
            managed = false;
            followOwner = false;
            pos = Vector3.zero;
            rot = Quaternion.identity;
        }
    }
}
