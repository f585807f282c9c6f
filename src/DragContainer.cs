/*
 * Holds one drag widget and an optional selection sprite, resetting both on Awake or Init and
 * swapping content into the widget through Open, which hands back the displaced content.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using UnityEngine;

namespace RALNEZO
{
    public class DragContainer :	DragContainerBase
    {
    
        public DragWidget draggableWidget;
        public UISprite selected;

        /// <summary>
        /// Selection state is the sprite's enabled flag, so it reads false and ignores writes when
        /// no sprite is assigned.
        /// </summary>
        public bool IsSelect {
            get { return null == selected ? false : selected.enabled; }
            set{
                if (null != selected)
                {
                    selected.enabled = value;
                }
            }
        }
        protected virtual void Awake(){
            Evaluation.ASSERT(draggableWidget);
            IsSelect = false;
        }
        protected virtual void OnDestroy(){
            draggableWidget = null;
            selected = null;
        }
    
        public virtual void Init() {
            draggableWidget.Init();
            IsSelect = false;
        }
    
        /// <summary>
        /// Init runs first so the widget is reset and deselected before the new content opens.
        /// </summary>
        public virtual void Init(IContent content) {
            Init();
            Open(content);
        }
    
        public virtual IContent Open(IContent content) {
            if (null == draggableWidget.IContent) {
                draggableWidget.Open(content);
                draggableWidget.Reposition();
                return null;
            } else {
                // The previous content is read before Open replaces it; an empty widget returns
                // null instead.
                IContent result = draggableWidget.IContent;
                draggableWidget.Open(content);
                draggableWidget.Reposition();
                return result;
            }
        }

        public virtual void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
