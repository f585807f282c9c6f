using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// A visual or sound effect that FXManager hands out: Open places it by its EffectInput, then
    /// Play and Stop run it. With followOwner it stays on its owner every frame.
    /// </summary>
    public abstract class Effect : MonoBehaviour
    {
        protected EffectInput input = new EffectInput();
        protected System.WeakReference targetNode = new System.WeakReference(null);

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
            targetNode.Target = null;
            input.Init();
        }

        protected virtual void FixedUpdate()
        {
        }

        protected virtual void LateUpdate()
        {
            Transform target = targetNode.Target as Transform;
            if (input.followOwner && null != target)
            {
                Place(target);
            }
        }

        /// <summary>Root sits on the owner; Coordinate at the given position and rotation.</summary>
        protected void Place(Transform target)
        {
            if (Define.Attachement.Coordinate == input.location || null == target)
            {
                transform.position = input.pos;
                transform.rotation = input.rot;
            }
            else
            {
                transform.position = target.position;
                transform.rotation = target.rotation;
            }
        }

        public virtual void Open(EffectInput newInput)
        {
            input = newInput;
            targetNode.Target = input.owner.Target;
            Place(targetNode.Target as Transform);
        }

        public abstract void Play();
        public abstract void Stop();
        public abstract bool IsPlaying();
        public abstract void SetPitch(float pitch);
        public abstract void SetVolume(float vol);
    }
}
