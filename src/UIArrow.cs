/*
 * Positions the tutorial pointer arrow beside a target widget and parks it again afterward. Set
 * moves the arrow's transform under the target and offsets it horizontally to the target's right
 * or left edge, mirroring the texture for the left side. Reset moves it back under a given parent,
 * by default the tutorial manager's holder, centres it and hides the pointer.
 */
using UnityEngine;

namespace RALNEZO
{
    public class UIArrow : MonoBehaviour
    {
        public UITexture arrowPoint = null;

        private UIWidget holder = null;
        private Transform trans = null;

        private void Awake()
        {
            holder = GetComponent<UIWidget>();
            Evaluation.ASSERT(holder);
            Evaluation.ASSERT(arrowPoint);
            trans = transform;

            SetActive(false);
        }

        private void OnDestroy()
        {
            arrowPoint = null;
            holder = null;
        }

        public void SetActive(bool active)
        {
            arrowPoint.gameObject.SetActive(active);
        }

        /// <summary>
        /// Set does not change visibility; callers show the pointer with SetActive.
        /// </summary>
        public void Set(UIWidget widget, bool isRight)
        {
            if(null == widget)
                return;

            Transform parent = widget.transform;

            // The offset places the arrow just outside the widget. For example, a 200-wide widget
            // and a 40-wide arrow give 100 + 20 = 120 to the right, or -120 to the left.
            float targetWidth = (widget.width / 2) + (arrowPoint.width / 2);
            Vector3 position = Vector3.zero;

            if(isRight)
            {
                position.x = targetWidth;
                arrowPoint.uvRect = new Rect(0, 0, 1, 1);
            }
            else
            {
                position.x -= targetWidth;
                // A negative width in the UV rect flips the texture horizontally, so the arrow
                // faces the other way.
                arrowPoint.uvRect = new Rect(1, 0, -1, 1);
            }

            // The local position and scale are overwritten right after reparenting, so only the
            // computed offset and unit scale remain.
            trans.parent = parent;
            trans.localPosition = position;
            trans.localScale = Vector3.one;
        }

        public void Reset()
        {
            Reset(TutorialManager.Inst.Holder);
        }

        public void Reset(Transform parent)
        {
            trans.parent = parent;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            SetActive(false);
        }
    }
}
