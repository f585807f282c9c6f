/*
 * Shows a modal message box built from the UI/MessageBox prefab, with one or two buttons and
 * caller callbacks. The static Open overloads fill in localized YES/NO texts and empty handlers,
 * then all of them call the seven-argument Open, which instantiates the prefab and calls the
 * instance's open. open sizes the content label to the screen, lays out the buttons and starts the
 * Lock coroutine. Lock waits for a click to set result, destroys the box's parent object and then
 * runs the chosen handler. A CommonEvent with key CloseMB destroys the box without running any
 * handler, and the static Count tracks how many boxes currently exist.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
    public class MessageBox : DCDialog, EventManager.IHandler
    {
        /// <summary>
        /// Incremented in _Awake and decremented in _OnDestroy, so it counts boxes that exist,
        /// whether shown or not.
        /// </summary>
        public static int Count = 0;
        public enum Type
        {
            Message,
            Warning
        };

        TweenAlpha tweenAlpha;
        TweenScale tweenScale;

        public UILabel lblTitle;
        public UILabel lblContent;
        public UILabel leftBtnText;
        public UILabel rightBtnText;
        public int minLabelWidth = 350;

        /// <summary>
        /// Only ever incremented, so each new box gets a higher panel depth than every earlier one,
        /// even after those are destroyed.
        /// </summary>
        static int createdCount = 0;
        /// <summary>
        /// Holds the clicked button as LeftBtn or RightBtn; Lock polls it each frame, and open
        /// clears it at the start.
        /// </summary>
        string result = string.Empty;

        static Action ahm = null;
        #region 공용 MessageBox 생성 함수
        public static void Open(string title, string contents, MessageBox.Type type = MessageBox.Type.Message)
        {
            // Passes an empty lambda rather than null so the single button still has a handler to
            // call; with noText empty and onNo null, open builds the one-button layout.
            MessageBox.Open(title, contents,
                RALNEZO.Content.Flyweight.Localize.POOL.Create("YES").ToString(),
                string.Empty,
                () => { },
                null, type);
        }
        public static void Open(string title, string contents, System.Action onOK, MessageBox.Type type = MessageBox.Type.Message)
        {
            MessageBox.Open(title, contents,
                RALNEZO.Content.Flyweight.Localize.POOL.Create("YES").ToString(),
                string.Empty,
                onOK, null, type);
        }

        public static void Open(string title, string contents, string okText, Action onOK, MessageBox.Type type = MessageBox.Type.Message)
        {
            MessageBox.Open(title, contents, okText, string.Empty, onOK, null, type);
        }

        public static void Open(string title, string contents, Action onYes, Action onNo, MessageBox.Type type = MessageBox.Type.Message)
        {
            // Both handlers are given, so open shows two buttons labelled with the localized YES
            // and NO texts.
            MessageBox.Open(title, contents, RALNEZO.Content.Flyweight.Localize.POOL.Create("YES").ToString(), RALNEZO.Content.Flyweight.Localize.POOL.Create("NO").ToString(), onYes, onNo, type);
        }

        public static void Open(string title, string contents, string yesText, string noText, System.Action onYes, System.Action onNo, MessageBox.Type type = MessageBox.Type.Message)
        {
            // prefab으로 MessageBox를 만들어서 초기화.
            Dev.Log.Normal("Messagebox Open : " + contents);
            var prefab = Resources.Load("UI/MessageBox");
            GameObject pCreated = UnityEngine.Object.Instantiate(prefab) as GameObject;
            // includeInactive is needed because _Awake deactivates the box's object as soon as it
            // is instantiated; the first MessageBox found is the one opened.
            var temp = pCreated.GetComponentsInChildren<MessageBox>(true);
            temp[0].open(title, contents, yesText, noText, onYes, onNo, type);
        }
        #endregion
        #region unity & override
        protected override void _Awake()
        {
            tweenAlpha = GetComponent<TweenAlpha>();
            tweenScale = GetComponent<TweenScale>();

            Evaluation.ASSERT(tweenAlpha);
            Evaluation.ASSERT(tweenScale);
            Evaluation.ASSERT(lblTitle);
            Evaluation.ASSERT(lblContent);
            Evaluation.ASSERT(leftBtnText);
            Evaluation.ASSERT(rightBtnText);
            //널락일때 프리팹 실패. 먼저 비활 시킴.
            gameObject.SetActive(false);

            // Depth starts at 200 and rises by one for each box ever created, e.g. the third box
            // gets 202, so newer boxes draw on top.
            Panel.depth = 200 + createdCount++;
            // Registration lets OnEvent receive CloseMB; it is undone in _OnDestroy.
            CommonEvent.Register(this);
            MessageBox.Count++;
            this.startOnHide = false;
        }

        protected override void _OnEnable()
        {
            // Rewinding both tweens first makes the fade and scale-in play from their start on
            // every activation, not just the first.
            tweenAlpha.ResetToBeginning();
            tweenScale.ResetToBeginning();
            tweenAlpha.PlayForward();
            tweenScale.PlayForward();
        }
        protected override void _OnDisable()
        {
            yesButton.SetActive(false);
            noButton.SetActive(false);
        }

        protected override void _OnDestroy()
        {
            tweenAlpha = null;
            tweenScale = null;
            CommonEvent.Unregister(this);
            MessageBox.Count--;
        }
        #endregion
        #region private func - button handler
        void open(string title, string contents, string yesText, string noText, Action onYes, Action onNo, MessageBox.Type type)
        {
            // Reactivates the object that _Awake switched off, which also triggers _OnEnable and
            // its open animation.
            gameObject.SetActive(true);

            result = string.Empty;
            lblTitle.text = title;
            lblContent.text = contents;
            lblContent.minWidth = minLabelWidth;
            lblContent.overflowMethod = UILabel.Overflow.ResizeFreely;
            lblContent.AssumeNaturalSize();

            // ratio is the screen width scaled to a height of 720, e.g. 1920x1080 gives 1080/720 =
            // 1.5 and 1920/1.5 = 1280; resultRatio is the label's natural width as a fraction of
            // that.
            int currText = lblContent.width;
            float ratio = (float)Screen.width / (float)((float)Screen.height / 720.0f);
            float resultRatio = (float)currText / (float)ratio;
            float maxScreenPercentage = 0.7f;
            // Text wider than 70% of the scaled width is wrapped at that width, e.g. a 1000-wide
            // label at ratio 1280 gives 0.78, so the width becomes 896 and the label grows in
            // height instead; text narrower than minWidth is widened to minWidth.
            if (maxScreenPercentage < resultRatio)
            {
                lblContent.overflowMethod = UILabel.Overflow.ResizeHeight;
                lblContent.width = (int)((float)ratio * maxScreenPercentage);
            }
            else if (lblContent.minWidth > lblContent.width)
            {
                lblContent.overflowMethod = UILabel.Overflow.ResizeHeight;
                lblContent.width = lblContent.minWidth;
            }

            if (MessageBox.Type.Warning == type)
                lblTitle.color = Color.red;
            // With no onNo there is a single button: the right-hand one, labelled with yesText and
            // wired to onYes through noHandle, while the left button is hidden and its text
            // cleared.
            if (onNo == null)
            {
                noButton.SetActive(true);
                rightBtnText.text = yesText;
                noHandle = onYes;
                yesButton.SetActive(false);
                leftBtnText.text = string.Empty;
                yesHandle = null;
            }
            else
            {
                noButton.SetActive(true);
                rightBtnText.text = noText;
                noHandle = onNo;
                yesButton.SetActive(true);
                leftBtnText.text = yesText;
                yesHandle = onYes;

            }
            // Lock runs on this component, so it stops if the object is deactivated or destroyed
            // before a click.
            StartCoroutine(Lock());
        }

        IEnumerator Lock()
        {
            while (true)
            {
                if ("RightBtn" == result)
                {
                    // The parent is deactivated and queued for destruction before the handler
                    // runs; Unity destroys it only at the end of the frame, so the handler still
                    // executes, and a handler that opens another box gets a new instance.
                    gameObject.transform.parent.gameObject.SetActive(false);
                    UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
                    if (noHandle != null)
                        noHandle();
                    // The break ends the coroutine, so each box runs at most one handler.
                    break;
                }
                else if ("LeftBtn" == result)
                {
                    gameObject.transform.parent.gameObject.SetActive(false);
                    UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
                    if (yesHandle != null)
                        yesHandle();
                    break;
                }
                yield return null;
            }
        }

        protected override void OnClickYes(GameObject go)
        {
            // Only records the choice; Lock acts on it on its next frame.
            result = "LeftBtn";
        }

        protected override void OnClickNo(GameObject go)
        {
            result = "RightBtn";
        }

        #endregion
        #region event callback

        public void OnEvent(IEvent iEvent)
        {

            if (iEvent is CommonEvent)
            {
                CommonEvent ce = (iEvent as CommonEvent);
                // Closing this way destroys the box's parent without calling yesHandle or
                // noHandle.
                if (ce.key == "CloseMB")
                {
                    UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
                }
            }

        }
        #endregion
    }
}
