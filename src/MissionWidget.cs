/*
 * Shows one mission in a scroll slot: its name, rank, progress, clear mark, a reward button and
 * reward icons. Open binds a mission and Refresh copies its stock into the widgets, while Init
 * blanks the slot by hiding the icons and dropping the mission. Clicking the reward button asks
 * for confirmation; confirming sends a RewardMainMissionReq for the bound mission's ID and hides
 * the button at once.
 */
namespace RALNEZO
{
    using System;
    using UnityEngine;
    using Content.Flyweight;

    /// <summary>
    /// 미션 위젯
    /// </summary>
    public class MissionWidget : MonoBehaviour
    {
        public UILabel missionName;

        public UISlider progressBar;

        public UILabel progressLabel;

        public UISprite clearMark;

        public UISprite rewardButton;
        
        public UILabel missionRank;

        [Serializable]
        public class Icon
        {
            public UISprite rewardIcon;

            public UILabel rewardText;

            public void Verify()
            {
                Evaluation.ASSERT(rewardIcon);
                Evaluation.ASSERT(rewardText);
            }

            public void Dispose()
            {
                rewardIcon = null;
                rewardText = null;
            }

            public void SetActive(bool active)
            {
                rewardText.transform.parent.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Reward slots set in the editor. UpdateIcon uses icons[i] for the i-th gift, so there
        /// must be at least as many slots as a mission has gifts.
        /// </summary>
        public Icon[] icons = null;

        /// <summary>
        /// The mission being shown. While it is null, Refresh, UpdateIcon and ClickReward do
        /// nothing.
        /// </summary>
        public Content.Instance.Mission CurMission { get; private set; }

        void Awake()
        {
            Evaluation.ASSERT(missionName);
            Evaluation.ASSERT(progressBar);
            Evaluation.ASSERT(progressLabel);
            Evaluation.ASSERT(clearMark);
            Evaluation.ASSERT(rewardButton);
            Evaluation.ASSERT(missionRank);

            foreach (var iter in icons)
            {
                iter.Verify();
            }

            UIEventListener.Get(rewardButton.gameObject).onClick += ClickReward;
        }

        void OnDestroy()
        {
            UIEventListener.Get(rewardButton.gameObject).onClick -= ClickReward;

            CurMission = null;

            missionName = null;
            progressBar = null;
            rewardButton = null;

            foreach (var iter in icons)
            {
                iter.Dispose();
            }
            icons = null;
        }

        /// <summary>
        /// Blanks the slot by hiding all icons and dropping the mission; the labels, bar and button
        /// keep whatever they were last set to.
        /// </summary>
        public void Init()
        {
            CurMission = null;
            foreach (var iter in icons)
            {
                iter.SetActive(false);
            }
        }

        public void Open(Content.Instance.Mission mission)
        {
            // Init runs first so that icons from a previous mission are hidden before the new one
            // is drawn.
            Init();

            CurMission = mission;
            Refresh();
        }

        private void Refresh()
        {
            if (CurMission == null)
            {
                return;
            }

            Content.Instance.Mission.Stock stock = CurMission.stock;
            missionName.text = stock.flyweight.Name;
            missionRank.text = stock.flyweight.Rank;
            progressBar.value = CurMission.ValueRate;
            // For example, curValue 3 and endValue 10 show "3/10".
            progressLabel.text = string.Format("{0}/{1}", stock.curValue, stock.endValue);
            clearMark.gameObject.SetActive(stock.isClear);

            // The reward button is driven here only when dayID is 0; for any other value it is
            // hidden.
            if (CurMission.stock.dayID == 0)
            {
                // Until the mission is cleared, the button is gray, its collider is off so it
                // cannot be clicked, and its scale tween is stopped. Once cleared it turns white,
                // clickable and animated. UIButton's default color is set to match so that the
                // color holds when the button returns to its normal state.
                rewardButton.color = stock.isClear ? Color.white : Color.gray;

                rewardButton.gameObject.GetComponent<UIButton>().defaultColor = rewardButton.color;

                GameObject go = rewardButton.gameObject;
                go.collider.enabled = stock.isClear;

                var tween = go.GetComponent<TweenScale>();
                tween.enabled = stock.isClear;

                // Once the reward has been taken, the button is hidden whatever the clear state.
                go.SetActive(stock.isGetReward == false);
            }
            else
            {
                rewardButton.gameObject.SetActive(false);
            }

            UpdateIcon();
        }

        private void UpdateIcon()
        {
            if (CurMission == null)
            {
                return;
            }

            RALNEZO.Content.Flyweight.Mission fWeight = CurMission.stock.flyweight;

            // Every slot is hidden first so that slots beyond this mission's gift count stay
            // hidden.
            foreach (var iter in icons)
            {
                iter.SetActive(false);
            }

            for (int i = 0; i < fWeight.Gifts.Count; ++i)
            {
                Icon icon = icons[i]; // i번째 아이콘
                icon.SetActive(true);

                Gift gift = fWeight.Gifts[i];
                // Currency and stamina gifts show an x-prefixed count formatted by intEx.Thousand.
                // Item gifts use the item's ID as the sprite name with no count, and random gifts
                // use a fixed sprite. Any other content raises an assertion and leaves the slot
                // visible with its previous text.
                switch (gift.content)
                {
                case Define.Contents.Mito:
                    icon.rewardText.text = "x" + intEx.Thousand(gift.value);
                    icon.rewardIcon.spriteName = "02BigIcon_Mito";
                    break;
                case Define.Contents.Cash:
                    icon.rewardText.text = "x" + intEx.Thousand(gift.value);
                    icon.rewardIcon.spriteName = "01BigIcon_Cash";
                    break;
                case Define.Contents.Stamina:
                    icon.rewardText.text = "x" + intEx.Thousand(gift.value);
                    icon.rewardIcon.spriteName = "03BigIcon_Life";
                    break;
                case Define.Contents.Item:
                    Item ivVendible = gift.iContent as Item;
                    icon.rewardText.text = string.Empty;
                    icon.rewardIcon.spriteName = ivVendible.ID;
                    break;
                case Define.Contents.Random:
                    icon.rewardText.text = string.Empty;
                    icon.rewardIcon.spriteName = "01Icon_FriendGift";
                    break;
                default:
                    Evaluation.ASSERT(false, "[RALNEZO] not implemented");
                    break;
                }
            }
        }

        public void ClickReward(GameObject go)
        {
            if (CurMission == null)
            {
                return;
            }
            
            Content.Instance.Localize title = Localize.POOL.Create("DC_Mobile");
            Content.Instance.Localize message = Localize.POOL.Create("will_you_get_this_reward");
            // Reward runs on confirm; the cancel callback does nothing, so cancelling only closes
            // the box.
            MessageBox.Open(title.ToString(), message.ToString(), Reward, () => { }, MessageBox.Type.Message);
        }

        private void Reward()
        {
            RewardMainMissionReq ptRewardMM = RewardMainMissionReq.Instance();
            ptRewardMM.missionid = CurMission.stock.ID;
            RALNEZO.Network.Proxy.Send(ptRewardMM);

            // The button is hidden right after the request is sent, without waiting for the
            // response.
            rewardButton.gameObject.SetActive(false);
        }
    }
}
