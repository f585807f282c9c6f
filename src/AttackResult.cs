/*
 * Shows a hit pop-up for each hitpoint change the player causes, picking the critical widget while
 * the booster is on and the normal widget otherwise. Start collects every UITweener on this
 * object, subscribes and hides the object. Each event reactivates the object and restarts all
 * tweens, and OnTweenFinished hides it again once every one-shot tween has reported back.
 */
using UnityEngine;

namespace RALNEZO
{
	public class AttackResult : MonoBehaviour, EventManager.IHandler
	{
        public GameObject normalHitWidget;
        public GameObject criticalHitWidget;

        UITweener[] tweens;

        int activatedTweens = 0; 

		void Start()
		{
            tweens = this.GetComponents< UITweener >();
            Evaluation.ASSERT(tweens);

            Evaluation.ASSERT(normalHitWidget);
            Evaluation.ASSERT(criticalHitWidget);

			HUVHitpointChanged.Register( this );

			gameObject.SetActive( false );
		}
		
		void OnDestroy()
		{
			HUVHitpointChanged.Unregister( this );
		}
		
		public void OnEvent(IEvent iEvent)
		{
            if (iEvent is HUVHitpointChanged)
            {
                HUVHitpointChanged evt = iEvent as HUVHitpointChanged;

                if (evt.happenByPlayer == false) return;

                if (evt.isInBooster)
                {
                    criticalHitWidget.SetActive(true);
                    normalHitWidget.SetActive(false);
                }
                else
                {
                    criticalHitWidget.SetActive(false);
                    normalHitWidget.SetActive(true);
                }

                this.gameObject.SetActive(true);

                // Only Style.Once tweens are counted, since looping or ping-pong tweens do not
                // end; with three tweens of which one loops, the count is 2 and the second finish
                // callback hides the object.
                activatedTweens = tweens.Length;
                foreach (UITweener t in tweens)
                {
                    if (t.style != UITweener.Style.Once)
                    {
                        --activatedTweens;
                    }

                    // Clearing first keeps a single callback per tween, so repeated events do not
                    // stack handlers that would decrement the count several times for one tween.
                    t.onFinished.Clear();
                    t.onFinished.Add(new EventDelegate(this.OnTweenFinished));

                    t.ResetToBeginning();
                    t.PlayForward();
                }
            }
		}

        public void OnTweenFinished()
        {
            --activatedTweens;
            if (activatedTweens <= 0)
            {
                gameObject.SetActive(false);            
            }
        }
    }
}
