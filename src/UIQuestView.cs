/*
 * Shows a list of quests in a fixed set of widget slots. Set fills the slots in order from the
 * given array. Slots with no matching quest, or every slot when the array is null, get a null
 * quest and hide their image and description. Quests beyond the number of slots are ignored. The
 * isClear argument is not read.
 */
using UnityEngine;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
    public class UIQuestView : MonoBehaviour
    {
        [System.Serializable]
        public class QuestWidget
        {
            public UISprite image;
            public UISprite clear;
            public UILabel dec;

            /// <summary>
            /// Each widget's clear mark is hidden on every call. Any missing UI reference is
            /// skipped rather than touched.
            /// </summary>
            public void Set(Quest quest)
            {
                if (null != clear)
                    clear.gameObject.SetActive(false);

                if (null != image && null != quest)
                {
                    image.gameObject.SetActive(true);
                    image.spriteName = Utility.GetQuestImage(quest.Type);
                }
                else if (null != image)
                    image.gameObject.SetActive(false);

                if (null != dec && null != quest)
                {
                    dec.gameObject.SetActive(true);
                    dec.text = quest.Desc;
                }
                else if (null != dec)
                    dec.gameObject.SetActive(false);
            }

        };

        public QuestWidget[] questWidget;

        public void Set(Quest[] quests, bool isClear)
        {
            var noData = null == quests;

            for (var i = 0; i < this.questWidget.Length; i++)
            {
                // For example, with 3 slots and 2 quests, slot 2 is given null and hides its
                // contents.
                if (noData || i >= quests.Length)
                    questWidget[i].Set(null);
                else
                    this.questWidget[i].Set(quests[i]);
            }
        }
    }
}
