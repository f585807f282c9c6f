/*
 * Pools MovingWidget copies of a template object for subclasses that react to events. Awake runs
 * the subclass hook, makes sure the template carries a MovingWidget and hides it. Create reuses
 * the most recently released widget or clones the template. Release hides a widget and puts it
 * back in the pool.
 */
namespace RALNEZO
{
    using System;
    using System.Collections.Generic;
    using System.Runtime;
    using UnityEngine;

    public class MovingWidgetManager : MonoBehaviour
    {
        public GameObject source;
        public Transform target;
        public AnimationCurve curve;
        public float duration = 1f;
        public bool destroyOnFinish = true;
        private LinkedList<MovingWidget> recycle = new LinkedList<MovingWidget>();

        private void Awake()
        {
            this._Awake();
            if (null == this.source.GetComponent<MovingWidget>())
            {
                this.source.AddComponent<MovingWidget>();
            }
            // The template itself stays hidden; only its clones are shown.
            this.source.SetActive(false);
        }

        protected MovingWidget Create()
        {
            MovingWidget component = null;
            // Last in, first out: the widget released most recently is reused.
            if (this.recycle.Count != 0)
            {
                component = this.recycle.Last.Value;
                this.recycle.RemoveLast();
            }
            else
            {
                GameObject obj2 = UnityEngine.Object.Instantiate(this.source) as GameObject;
                // Settings are copied only when a clone is made; a reused widget keeps the values
                // it received then.
                obj2.SetParent(base.gameObject);
                component = obj2.GetComponent<MovingWidget>();
                component.target = this.target;
                component.curve = this.curve;
                component.duration = this.duration;
                component.destroyOnFinish = this.destroyOnFinish;
                component.target = this.target;
                component.manager = this;
            }
            // New and reused widgets alike are reset to the template's local position, scale and
            // rotation before being shown.
            Transform transform = this.source.transform;
            Transform transform2 = component.gameObject.transform;
            transform2.localPosition = transform.localPosition;
            transform2.localScale = transform.localScale;
            transform2.localRotation = transform.localRotation;
            component.gameObject.SetActive(true);
            return component;
        }

        protected virtual void _Awake()
        {
        }

        protected virtual void _OnDestroy()
        {
        }

        private void OnDestroy()
        {
            this._OnDestroy();
        }

        protected virtual void _Start()
        {
        }

        private void Start()
        {
            this._Start();
        }

        public void Release(MovingWidget widget)
        {
            widget.gameObject.SetActive(false);
            // The widget is not destroyed; it waits in the list for the next Create.
            this.recycle.AddLast(widget);
        }
    }
}
