/*
 * Animates one pooled label toward a target transform and hands itself back to its
 * MovingWidgetManager when done. Each PlayOnce activates the object and configures a
 * TweenTransformIgnoreScale from the target, curve and duration copied in by the manager. It then
 * adds a TweenPlayAll whose finish callback releases the widget. The overloads first place the
 * widget at a world position, or set its text after starting, or both.
 */
namespace RALNEZO
{
    using System;
    using System.Runtime;
    using UnityEngine;

    public class MovingWidget : MonoBehaviour
    {
        public AnimationCurve curve;
        public Transform target;
        public MovingWidgetManager manager;
        public UILabel label;
        public float duration = 1f;
        public bool destroyOnFinish = true;

        public void OnAllTweenFinished()
        {
            // With destroyOnFinish false the widget stays active and never returns to the pool.
            if (this.destroyOnFinish)
            {
                this.manager.Release(this);
            }
        }

        public void PlayOnce()
        {
            Evaluation.ASSERT(this.target);
            Evaluation.ASSERT(this.manager);
            base.gameObject.SetActive(true);
            TweenTransformIgnoreScale scale = base.gameObject.GetComponent<TweenTransformIgnoreScale>();
            // The tween component is added on the first play and reused afterwards.
            if (null == scale)
            {
                scale = base.gameObject.AddComponent<TweenTransformIgnoreScale>();
            }
            // Runs on scaled game time, so it slows or stops with Time.timeScale.
            scale.ignoreTimeScale = false;
            scale.to = this.target;
            scale.duration = this.duration;
            scale.animationCurve = this.curve;
            // A new TweenPlayAll is added on every play; it destroys itself when it finishes,
            // before the widget goes back to its pool.
            TweenPlayAll all = base.gameObject.AddComponent<TweenPlayAll>();
            all.onFinished = new Action(this.OnAllTweenFinished);
            all.resetToBegin = true;
        }

        public void PlayOnce(string text)
        {
            this.PlayOnce();
            this.SetText(text);
        }

        public void PlayOnce(Vector3 startingWorldPos)
        {
            // The position is set before the tween starts so the widget animates from there.
            base.transform.SetWorld2UIPos(startingWorldPos);
            this.PlayOnce();
        }

        public void PlayOnce(Vector3 startingWorldPos, string text)
        {
            this.PlayOnce(startingWorldPos);
            this.SetText(text);
        }

        private void SetText(string text)
        {
            // The label is looked up once, first on this object and then in its children; if none
            // is found, the text is dropped.
            if (null == this.label)
            {
                this.label = base.gameObject.GetComponent<UILabel>();
                if (null == this.label)
                {
                    this.label = base.gameObject.GetComponentInChildren<UILabel>();
                }
            }
            if (null != this.label)
            {
                this.label.text = text;
            }
        }

        private void Start()
        {
        }
    }
}
