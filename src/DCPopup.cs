using System;
using UnityEngine;
using RALNEZO.Content;

namespace RALNEZO
{
    /// <summary>
    /// Confirm popup of the lobby, loaded by PopupPrefabLoader from "UI/UIETC/Popup/PopUpPanel.prefab".
    /// The view holds one DCPopupStyle per content kind; Open shows the one whose Content matches and
    /// hides the others. Inst is set while the popup exists, and a choice destroys it.
    /// </summary>
    public class DCPopup : DCDialog
    {
        /// <summary>
        /// What the chosen style shows: the content, whether the price is in cash, a title that
        /// replaces the style's own, and whether the content is given for free.
        /// </summary>
        public class Optionable
        {
            public IContent iContent;
            public bool useCssh;
            public string forceTitle;
            public bool isFree;
        }

        public static DCPopup Inst = null;

        public static void Create(Define.Contents con, Action yes)
        {
            Create(con, yes, null, new Optionable());
        }

        public static void Create(Define.Contents con, Action yes, Optionable options)
        {
            Create(con, yes, null, options);
        }

        /// <summary>
        /// Does nothing while a popup is open; the loader opens the popup once its prefab is in place.
        /// </summary>
        public static void Create(Define.Contents con, Action yes, Action no, Optionable options)
        {
            if (null != Inst)
            {
                return;
            }
            PopupPrefabLoader.INST.OpenDCPopup(con, yes, no, options);
        }

        public static void ForceClose()
        {
            if (null == Inst)
            {
                return;
            }
            Inst.Close();
        }

        private DCPopupStyle[] styles;
        private DCPopupStyle current;

        /// <summary>
        /// The text typed into the shown style (coupon code, channel name).
        /// </summary>
        public string Get
        {
            get { return (null == current) ? string.Empty : current.Get; }
        }

        protected override void _Awake()
        {
            Evaluation.ASSERT(null == Inst);
            Inst = this;

            styles = GetComponentsInChildren<DCPopupStyle>(true);
            Evaluation.ASSERT(0 != styles.Length);
        }

        protected override void _OnDestroy()
        {
            Inst = null;
            styles = null;
            current = null;
        }

        public void Open(Define.Contents con, Action yes, Action no, Optionable options)
        {
            current = null;
            foreach (var style in styles)
            {
                bool shown = (style.Content == con);
                style.gameObject.SetActive(shown);
                if (shown)
                {
                    current = style;
                }
            }
            Evaluation.ASSERT(current);

            Open(null == yes ? Nothing : yes, null == no ? Nothing : no);
            current.SetOption(null == options ? new Optionable() : options);
        }

        protected override void _OnUserChoiced()
        {
            Destroy(gameObject);
        }
    }
}
