/*
 * Tracks the daily attendance streak and shows the attendance dialog. An AttendBook reached
 * through MyAccount.Inst keeps the streak count and a rewarded flag, updated from event packets.
 * TryOpen loads the attendance panel prefab in the background unless a debug switch, an open
 * dialog, a pending load, an unclosed notice or an already-taken reward prevents it. After
 * loading, Helper adds the prefab to the lobby root and calls Open on the Inst registered in
 * _Awake. _Start then lights the checkers up to the streak. Closing marks the reward as taken,
 * runs DailyAttendState with the Close action and destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    /// <summary>
    /// Attendance state kept by the account, read by the dialog and by TryOpen.
    /// </summary>
    public class AttendBook
    {
        private Dictionary<string, long> attendList;

        public AttendBook()
        {
            attendList = new Dictionary<string, long>();

            AttendStreakCount = 0;
            IsAttendStreakRewarded = false;
        }

        public void Dispose()
        {
            // The list is set to null afterwards, so Get must not be called after Dispose.
            attendList.Clear();
            attendList = null;
        }

        public void Check(NotifyEventRes packet)
        {
            // In event type 4, nparam is the streak and an empty or null sparam means the reward
            // was already taken. Type 5 and all other types change nothing.
            if (packet.eventtype == 4)
            {
                AttendStreakCount = packet.nparam;
                IsAttendStreakRewarded = string.IsNullOrEmpty(packet.sparam);
            }
            else if (packet.eventtype == 5)
            {

            }
        }

        public bool Get(string eventTitle, out long attendCount)
        {
            // Returns false, with a count of 0, for a title that is not in the list.
            return attendList.TryGetValue(eventTitle, out attendCount);
        }

        public long AttendStreakCount { get; private set; }
        /// <summary>
        /// The setter is public so that the dialog and TryOpen can mark the reward as taken
        /// locally.
        /// </summary>
        public bool IsAttendStreakRewarded { get; set; }
    }

    public class AttendUIManager : DCDialog
    {
        public static AttendUIManager Inst = null;
        public UILabel title;
        public UILabel descLabel1;
        public UILabel descLabel2;
        /// <summary>
        /// One checker and one reward slot per day. _Awake walks rewardSlots.Length and checks both
        /// arrays, so they must be the same length.
        /// </summary>
        public Checker[] dailyCheckers = new Checker[7];
        public DailyRewardSlot[] rewardSlots = new DailyRewardSlot[7];

        protected override void _Awake()
        {
            Evaluation.ASSERT(null == Inst);
            Inst = this;

            Evaluation.ASSERT(title);
            Evaluation.ASSERT(descLabel1);
            Evaluation.ASSERT(descLabel2);
            for (int i = 0; i < rewardSlots.Length; i++)
            {
                Evaluation.ASSERT(dailyCheckers[i]);
                Evaluation.ASSERT(rewardSlots[i]);

                rewardSlots[i].Init();
            }
        }

        protected override void _Start()
        {
            // Opening after the reward was taken is an error, so the dialog closes at once.
            if (MyAccount.Inst.AttendBook.IsAttendStreakRewarded)
            {
                Evaluation.ASSERT(false);
                OnClose();
                return;
            }

            long count = MyAccount.Inst.AttendBook.AttendStreakCount;
            // A streak of 3 lights indices 1 and 2 and tweens index 3. A streak of 0 lights 1
            // through 6 and tweens index 0.
            long iter = count == 0 ? dailyCheckers.Length : count;
            for (int i = 1; i < iter; i++)
            {
                dailyCheckers[i].Active(true, false);
            }

            dailyCheckers[count].Active(true, true);
        }
        protected override void _OnDestroy()
        {
            Inst = null;

            // Clears the static load state, so that TryOpen can load the panel again after this
            // dialog is gone.
            request = null;
            isLoad = false;
        }

        public override void Open()
        {
            base.Open(OnClose, null);
            // The close callback is passed to Open before startOnHide is turned off.
            this.startOnHide = false;
        }
        
        private void OnClose()
        {
            // The reward is marked as taken first, so a later TryOpen goes straight to the Close
            // action.
            MyAccount.Inst.AttendBook.IsAttendStreakRewarded = true;

            DailyAttendState state = DailyAttendState.Instance();
            state.action = Define.DailyAttendAction.Close;
            state.Execute();
            
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// Set when a load starts and cleared only in _OnDestroy, so it blocks duplicate loads for
        /// the whole dialog lifetime.
        /// </summary>
        private static bool isLoad = false;
        private static AssetRequest request = null;
        public static bool IsLoad { get { return isLoad; } }
        public static void TryOpen()
        {
            // The debug switch skips the dialog but still marks the reward as taken and runs the
            // Close action.
            if (BinaryProperty.debugVars.ContainsKey("DisableAttendence"))
            {
                MyAccount.Inst.AttendBook.IsAttendStreakRewarded = true;

                DailyAttendState state = DailyAttendState.Instance();
                state.action = Define.DailyAttendAction.Close;
                state.Execute();
                return;
            }

            if (null != Inst)
                return;
            if (false == NoticeUIManager.isClosed)
                return;
            if (isLoad)
                return;
            // An already-taken reward runs the Close action without loading the panel.
            if (MyAccount.Inst.AttendBook.IsAttendStreakRewarded)
            {
                if (null == Inst)
                {
                    DailyAttendState state = DailyAttendState.Instance();
                    state.action = Define.DailyAttendAction.Close;
                    state.Execute();
                    return;
                }
            }

            // The input shield stays on from here until Helper has opened the dialog.
            LoadingCon.Inst.InstantShield(true);
            request = AssetRequest.Create();
            request.AsyncLoadAsset("UILobby", "UI/UILobby/03Notice/AttendancePanel.prefab", new Helper().OnAssetLoaded);
            isLoad = true;
        }

        /// <summary>
        /// A fresh Helper is created for each load to receive the asset callback.
        /// </summary>
        class Helper
        {
            public void OnAssetLoaded(ref AssetRequest request)
            {
                NGUITools.AddChild(LobbyUIRoot.Inst.gameObject, request.Asset as GameObject);
                AttendUIManager.Inst.Open();
                // Here request is the ref parameter, so the static field of the same name is left
                // for _OnDestroy to clear.
                request = null;
                LoadingCon.Inst.InstantShield(false);
            }
        }
    }

    /// <summary>
    /// A day marker. It starts invisible with its scale and alpha tweens off.
    /// </summary>
    public class Checker : MonoBehaviour
    {
        private UISprite icon;
        private TweenScale scale;
        private TweenAlpha alpha;
        private bool isAwake;

        private void Awake()
        {
            icon = this.GetComponent<UISprite>();
            Evaluation.ASSERT(icon);
            scale = this.GetComponent<TweenScale>();
            Evaluation.ASSERT(scale);
            alpha = this.GetComponent<TweenAlpha>();
            Evaluation.ASSERT(alpha);

            icon.alpha = 0;
            scale.enabled = false;
            alpha.enabled = false;

            isAwake = true;
        }

        public void Active(bool isActive, bool isTweenActive)
        {
            // Calls made before Awake has cached the components are ignored.
            if (!isAwake)
                return;

            // A static check is made fully visible. When the tween is on, the icon's alpha is left
            // to the alpha tween.
            if (isActive && !isTweenActive)
                icon.alpha = 1;

            scale.enabled = isTweenActive;
            alpha.enabled = isTweenActive;
        }
    }
}
