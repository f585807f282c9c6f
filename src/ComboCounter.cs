/*
 * Shows the current combo count from ComboSuccess events and fades the label out on ComboFailed.
 * Each success updates the text and restarts the scale pulse. Hide and failure share the same
 * fade-out path, so the counter starts faded out.
 */
using UnityEngine;

namespace RALNEZO
{
	public class ComboCounter : MonoBehaviour, EventManager.IHandler 
	{
        public UILabel label;
        public TweenScale tweenScale;
        public TweenAlpha tweenAlpha;

        void Awake()
        {
            Evaluation.ASSERT(label);
            Evaluation.ASSERT(tweenScale);
            Evaluation.ASSERT(tweenAlpha);

            ComboSuccess.Register(this);
            ComboFailed.Register(this);

            Hide();
        }

        void OnDestroy()
        {
            ComboSuccess.Unregister(this);
            ComboFailed.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ComboSuccess)
            {
                var evt = iEvent as ComboSuccess;
                OnCombo(evt.cur);
            }
            else if (iEvent is ComboFailed)
            {
                OnFail();
            }
        }

        void OnCombo(long count)
        {
            label.text = count.ToString();

            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();

            // Only the first hit of a combo fades the label in; later hits leave the alpha tween
            // as it is.
            if (count == 1)
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        void OnFail()
        {
            // Only the target is changed and the tween is not reset before playing.
            tweenAlpha.to = 0.0f;
            tweenAlpha.PlayForward();
        }

        void Hide()
        {
            OnFail();
        }
	}
}
