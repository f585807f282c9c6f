/*
 * Plays a rotation tween on this object as an alert whenever a ChatRes with error code 0 arrives.
 * The isPlaying flag drops any alert that comes while the tween is running, and only
 * OnTweenFinished clears it.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class ShowFreshChat : MonoBehaviour, EventManager.IHandler
    {
        private TweenRotation tween;

        private bool isPlaying = false;

        private void Start()
        {
            tween = gameObject.GetComponent<TweenRotation>();
            Evaluation.ASSERT(tween);

            ChatRes.Register(this);
        }

        private void OnDestroy()
        {
            ChatRes.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ChatRes)
            {
                ChatRes castEvent = iEvent as ChatRes;
                if (castEvent.errorcode == 0)
                {
                    Alarm();
                }
            }
        }

        public void OnTweenFinished()
        {
            if (null == tween)
            {
                return;
            }

            // Until this runs, every later Alarm returns early.
            isPlaying = false;
        }

        private void Alarm()
        {
            if (null == tween)
            {
                return;
            }

            if (isPlaying)
            {
                return;
            }

            isPlaying = true;

            // Restarts from the first frame so that each alert plays the whole tween.
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
