/*
 * Provides a touch catcher that the tutorial shows to wait for a tap or a swipe. Awake hooks press
 * and drag on the touch object and hides this object. SwipeON and TouchON add a callback, raise
 * the panel to depth 99 and show it. SwipeOFF and TouchOFF remove the callback, drop the depth to
 * -5 and hide it. A swipe fires on release when a drag happened after the last press.
 */
using UnityEngine;

namespace RALNEZO
{
    public class TutorialTouch : MonoBehaviour
    {
        public GameObject touch;

        private UIPanel panel;
        private Vector2 delta = Vector3.zero;
        private System.Action onSwipe;

        private void Awake()
        {
            panel = GetComponent<UIPanel>();
            Evaluation.ASSERT(panel);
            Evaluation.ASSERT(touch);

            gameObject.SetActive(false);
            UIEventListener.Get(touch).onPress   += Press;
            UIEventListener.Get(touch).onDrag    += Drag;
        }

        private void OnDestroy()
        {
            // The touch reference may already be gone during teardown, so handlers are only
            // detached while it is still set.
            if(null != touch)
            {
                UIEventListener.Get(touch).onPress   -= Press;
                UIEventListener.Get(touch).onDrag    -= Drag;
            }
            panel = null;
            touch = null;
        }

        private void Press(GameObject go, bool state)
        {
            if(state)
            {
                delta = Vector2.zero;
            }
            else
            {
                // Only whether the squared length is above zero matters, so no square root is
                // needed. Every registered swipe callback runs once per release.
                float magnitude = delta.sqrMagnitude;
                if(0 < magnitude && null != onSwipe)
                {
                    onSwipe();
                }
            }
        }

        private void Drag(GameObject go, Vector2 _delta)
        {
            // Only the last drag delta is kept; it is cleared on each press, so a plain tap
            // does not count as a swipe.
            delta = _delta;
        }

        public void SwipeON(System.Action OnSwipe)
        {
            // Callbacks are combined with +=, so passing the same action twice makes it run twice
            // per swipe until it is removed as many times.
            onSwipe += OnSwipe;

            panel.depth = 99;
            gameObject.SetActive(true);
        }

        public void SwipeOFF(System.Action removeOnSwipe)
        {
            onSwipe -= removeOnSwipe;

            panel.depth = -5;
            gameObject.SetActive(false);
        }

        public void TouchON(UIEventListener.VoidDelegate func, string ID)
        {
            // If the touch object or the callback is missing, the tutorial for this ID is ended
            // through TerminateTutorial, tagged with this class name, and the catcher is not
            // shown.
            if(null == touch || null == func)
            {
                TerminateTutorial command = TerminateTutorial.Instance();
                command.ID = ID;
                command.exceptionPos = "TutorialTouch";
                command.Execute();
                return;
            }

            UIEventListener.Get(touch).onClick += func;
            panel.depth = 99;
            gameObject.SetActive(true);
        }

        public void TouchOFF(UIEventListener.VoidDelegate func, string ID)
        {
            if(null == touch || null == func)
            {
                TerminateTutorial command = TerminateTutorial.Instance();
                command.ID = ID;
                command.exceptionPos = "TutorialTouch";
                command.Execute();
                return;
            }

            // The delegate must be the same one given to TouchON, or the -= detaches nothing while
            // the catcher is still hidden.
            UIEventListener.Get(touch).onClick -= func;
            panel.depth = -5;
            gameObject.SetActive(false);
        }
    }
}
