/*
 * Dims or hides a UI object while a tutorial is running. The object registers for FinishTutorial
 * from Awake to OnDestroy. Start waits for the tutorial manager. If tutorials are enabled and
 * unfinished, it either disables the collider and sets alpha to 0.7 (setAlpha), or deactivates the
 * object; otherwise it forces the object active. On FinishTutorial, OnEvent re-enables the
 * collider and restores the saved alpha; it does not reactivate a hidden object.
 */
using UnityEngine;

namespace RALNEZO
{
    public class TutorialSimpleMask : MonoBehaviour, EventManager.IHandler
    {
        public bool setAlpha;

        private BoxCollider coll;
        private UIRect uiRect;
        private float alpha = 1f;

        private void Awake()
        {
            FinishTutorial.Register(this);
        }

        private void OnDestroy()
        {
            FinishTutorial.Unregister(this);
        }

        private System.Collections.IEnumerator Start()
        {
            // Start runs as a coroutine, so it checks once per frame until the manager exists.
            while (null == TutorialManager.Inst)
                yield return null;

            if(TutorialManager.Inst.IsEnable && false == Singleton<TutorialProcess>.Inst.IsFinish)
            {
                if(setAlpha)
                {
                    coll = GetComponent<BoxCollider>();
                    if(null != coll)
                        coll.enabled = false;

                    uiRect = GetComponent<UIRect>();
                    if(null != uiRect)
                    {
                        // The widget's own alpha is saved so OnEvent can put back that value
                        // rather than a fixed 1.
                        alpha = uiRect.alpha;
                        uiRect.alpha = 0.7f;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is FinishTutorial)
            {
                if(null != coll)
                    coll.enabled = true;

                if(null != uiRect)
                    uiRect.alpha = alpha;
            }
        }
    }
}
