/*
 * Shows one helper account as a selectable list row. Open resets the row through Init, then fills
 * in the name, level, icon, skill text, friend or stranger mark and point label, and records
 * whether the account can help at the given time. That help flag controls the rest of the row. A
 * row that cannot help is drawn at half alpha, and Selected and UnSelected leave its check box
 * alone. Awake asserts every serialized reference and a UIWidget and BoxCollider on the same
 * object.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
    public class HelperNode : MonoBehaviour
    {
        public UISprite charIcon;
        public UILabel levelLB;
        public UILabel nameLB;
        public UILabel skillDesc;
        public UILabel friendPoint;
        public GameObject checkBox;

        public GameObject friendMark;
        public GameObject strangerMark;

        private Content.Instance.OtherAccount account;
        private bool isHelp;

        private UIWidget widget;
        private BoxCollider coll;

        public Content.Instance.OtherAccount Account
        {
            get { return this.account; }
        }

        public bool IsHelp
        {
            get { return this.isHelp; }
        }

        private void Awake()
        {
            Evaluation.ASSERT(charIcon);
            Evaluation.ASSERT(levelLB);
            Evaluation.ASSERT(nameLB);
            Evaluation.ASSERT(skillDesc);
            Evaluation.ASSERT(friendPoint);
            Evaluation.ASSERT(checkBox);
            Evaluation.ASSERT(friendMark);
            Evaluation.ASSERT(strangerMark);

            this.widget = base.gameObject.GetComponent<UIWidget>();
            Evaluation.ASSERT(this.widget);

            this.coll = base.gameObject.GetComponent<BoxCollider>();
            Evaluation.ASSERT(this.coll);
        }

        private void OnDestroy()
        {
            this.account = null;
        }

        /// <summary>
        /// Resets the row to empty: clears the texts, sprite and account, drops the help flag,
        /// hides the friend, stranger and check marks, then shows or hides the whole row by active.
        /// friendPoint keeps its text here because Open always rewrites it.
        /// </summary>
        public void Init(bool active)
        {
            this.account = null;
            this.nameLB.text = string.Empty;
            this.levelLB.text = string.Empty;
            this.charIcon.spriteName = string.Empty;
            this.skillDesc.text = string.Empty;
            this.isHelp = false;
            this.strangerMark.gameObject.SetActive(false);
            this.friendMark.gameObject.SetActive(false);
            this.checkBox.gameObject.SetActive(false);
            base.gameObject.SetActive(active);
        }

        public void Open(Content.Instance.OtherAccount newAccount, DateTime now)
        {
            // Init(true) runs first so that a reused row loses the previous account's marks and
            // check box before the new data is written.
            this.Init(true);

            // Event World 에서는 노드가 클릭되지 않도록 한다.
            if ( UI.Lobby.Stage.World.UIWorld.CurrentWorldIsEvent )
                this.coll.enabled = false;
            else
                this.coll.enabled = true;

            this.account = newAccount;

            // 캐릭터
            Content.Flyweight.Character c = this.account.character.stock.flyweight;
            int charLevel = this.account.character.stock.level;

            // 이름
            this.nameLB.text = this.account.stock.nickName;

            // 레벨
            this.levelLB.text = "Lv." + charLevel.ToString();

            // 이미지
            this.charIcon.spriteName = c.Image;

            // 스킬 설명
            Content.Flyweight.CharacterUpgrade.Level lv = c.UpgradeFly.Get(charLevel);
            // Skill text comes from the upgrade table entry for the character's current level,
            // with the two skill values joined by two spaces.
            this.skillDesc.text = lv.skill1.ToString() + "  " + lv.skill2.ToString();
            
            // Exactly one of the friend and stranger marks is shown, chosen by the account's
            // friend flag.
            bool isFriend = newAccount.stock.isFriend;
            this.friendMark.gameObject.SetActive(isFriend);
            this.strangerMark.gameObject.SetActive(!isFriend);

            // 포인트
            if (isFriend)
            {
                this.friendPoint.text = "10pt";
            }
            else
            {
                this.friendPoint.text = "5pt";
            }

            // The help flag is evaluated at the time passed in. A row that cannot help is drawn at
            // alpha 0.5 and ignores Selected and UnSelected.
            this.isHelp = newAccount.CanIHelp(now);
            this.widget.alpha = this.isHelp ? 1.0f : 0.5f;

            base.gameObject.SetActive(true);
        }

        public void UnSelected()
        {
            // Rows that cannot help return early, so their check box stays hidden as Init left it.
            if (this.isHelp == false)
            {
                return;
            }
            checkBox.gameObject.SetActive(false);
        }

        public void Selected()
        {
            if (this.isHelp == false)
            {
                return;
            }

            checkBox.gameObject.SetActive(true);
        }
    }
}
