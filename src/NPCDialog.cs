using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// A character's speech box, loaded under ETCUIRoot from "Prefab/System/02Tutorial/NPCDialog.prefab".
    /// It shows the NPC's picture and a line; a tap closes it. Opened for a tutorial step, it sits one
    /// above the tutorial's mask panel, and closing it tells the tutorial that the step is done.
    /// </summary>
    public class NPCDialog : MonoBehaviour
    {
        public static NPCDialog Inst = null;

        public UISprite npcImage;
        public UILabel contentLabel;
        public GameObject closeButton;

        private UIPanel panel;
        private Transform home;
        /// <summary>
        /// The tutorial step that opened the dialog; empty for a plain talk.
        /// </summary>
        private string stepID = string.Empty;

        void Awake()
        {
            Inst = this;
            panel = GetComponent<UIPanel>();
            Evaluation.ASSERT(panel);
            Evaluation.ASSERT(npcImage);
            Evaluation.ASSERT(contentLabel);
            Evaluation.ASSERT(closeButton);

            UIEventListener.Get(closeButton).onClick += OnClickClose;
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            if (this == Inst)
            {
                Inst = null;
            }
        }

        /// <summary>
        /// A talk outside the tutorial, drawn at the tutorial's depth.
        /// </summary>
        public void Open(string npc, string content)
        {
            Open(string.Empty, npc, content, DCPanel.DepthConst.Tutorial, null);
        }

        /// <summary>
        /// An empty npc keeps the picture shown last.
        /// </summary>
        public void Open(string id, string npc, string content, int depth, Transform holder)
        {
            stepID = id;
            // Awake ran at Instantiate, before the loader parented the dialog: its home is the
            // parent it has when first opened, which it keeps across scene loads.
            if (null == home)
            {
                home = transform.parent;
            }
            transform.parent = (null == holder) ? home : holder;
            panel.depth = depth + 1;

            if (false == string.IsNullOrEmpty(npc))
            {
                npcImage.spriteName = npc;
            }
            contentLabel.text = content;
            gameObject.SetActive(true);
        }

        private void OnClickClose(GameObject go)
        {
            gameObject.SetActive(false);
            transform.parent = home;

            if (string.IsNullOrEmpty(stepID))
            {
                return;
            }

            ExecutedTutorial executed = ExecutedTutorial.Instance();
            executed.ID = stepID;
            stepID = string.Empty;
            executed.Execute();
        }
    }
}
