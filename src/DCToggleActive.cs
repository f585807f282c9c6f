/*
 * For every UIToggle under normalStateRoot, shows the first child while the toggle is off and
 * hides it while the toggle is on. Awake sets the initial state from startsActive and hooks
 * Refresh to each toggle's click. InitStart returns the group to the starter toggle.
 */
using UnityEngine;
using RALNEZO;


namespace RALNEZO
{
    public class DCToggleActive : MonoBehaviour
    {
        public Transform normalStateRoot;
        /// <summary>
        /// Filled once in Awake; OnDestroy unhooks the same toggles before clearing it.
        /// </summary>
        UIToggle[] toggles = null;
        UIToggle starter = null;

        void Awake()
        {
            Evaluation.ASSERT(normalStateRoot);
            toggles = normalStateRoot.GetComponentsInChildren<UIToggle>();
            Evaluation.ASSERT(toggles);
            
            foreach (var it in toggles)
            {
                // If several toggles start active, the last one found becomes starter.
                if (true == it.startsActive)
                {
                    starter = it;
                    SetActive(it.transform, false);
                }
                else
                {
                    SetActive(it.transform, true);
                }
                UIEventListener.Get(it.gameObject).onClick += Refresh;
            }
        }

        void OnDestroy()
        {
            foreach (var it in toggles)
            {
                UIEventListener.Get(it.gameObject).onClick -= Refresh;
            }
            toggles = null;
        }

        /// <summary>
        /// Does nothing while starter is on. Otherwise it turns every toggle off with its child
        /// shown, then turns starter on with its child hidden.
        /// </summary>
        public void InitStart()
        {
            if (true == starter.value)
            {
                return;
            }
            foreach (var it in toggles)
            {
                SetActive(it.transform, true);
                it.value = false;
            }
            SetActive(starter.transform, false);
            starter.value = true;
        }

        /// <summary>
        /// After any click, re-reads each toggle's value and sets its child's visibility to match.
        /// </summary>
        private void Refresh(GameObject go)
        {
            foreach (var it in toggles)
            {
                if (true == it.value)
                {
                    SetActive(it.transform, false);
                    it.value = true;   // 이벤트 연쇄 고려
                }
                else
                {
                    SetActive(it.transform, true);
                    it.value = false;
                }
            }
        }

        /// <summary>
        /// Only child index 0 is switched; a toggle with no children is left untouched.
        /// </summary>
        private void SetActive(Transform trans, bool active)
        {
            if (0 < trans.childCount && null != trans.GetChild(0))
            {
                var child = trans.GetChild(0).gameObject;
                child.SetActive(active);
            }
        }
    }
}
