/*
 * Fills and drives one row of a crew member list: Open stores the member, applies a Status through
 * the NodeStuse setter, then fills name, level, last login and character icon. The local account's
 * crew grade decides which buttons are shown. Only a Master gets click listeners, and a Member row
 * differs from an Other row by offering kick-out instead of accept and reject. Each button asks
 * for confirmation in a MessageBox and, on OK, sends a GrantGuildMemberPositionReq for the stored
 * member. Because the setter reads member, Open must store the member before it sets the status.
 */
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;
using MyAccount = RALNEZO.Content.Instance.MyAccount;

namespace RALNEZO
{
    public class CrewMemberNode : ICrewUI
    {
        /// <summary>
        /// Selects the layout of the row: Member rows show the grade mark and the kick-out button,
        /// while Other rows show accept and reject instead.
        /// </summary>
        public enum Status
        {
            Member,
            Other
        }
        private Status status;
        /// <summary>
        /// Row data set by Open; null until then, and every click handler returns early while it is
        /// null.
        /// </summary>
        private Content.Instance.CrewMember member;

        /// <summary>
        /// Setter that switches buttons, mark and grade label for the row; the getter just returns
        /// status.
        /// </summary>
        private Status NodeStuse
        {
            get
            {
                return status;
            }
            set
            {
                // Button visibility changes only for a local Master, because BuildButton has
                // already hidden all three buttons for anyone else.
                if (value == Status.Member)
                {
                    if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Master)
                    {
                        FindChild("BT.KickOut").SetActive(true);
                        FindChild("BT.Aceppt").SetActive(false);
                        FindChild("BT.Reject").SetActive(false);
                    }
                    FindChild("SPRITE.Mark").SetActive(true);
                    // The mark colour and grade text follow the row member's permission: Master
                    // and Manager have their own colours and keys, and any other grade, or a null
                    // member, falls through to the DRIVER entry.
                    if (member != null && member.stock.permission == (long)Define.CrewGrade.Master)
                    {
                        // Colour channels are written as 0–255 values divided by 255, which gives
                        // the 0–1 range that UnityEngine.Color takes.
                        FindChild<UISprite>("SPRITE.Mark").color = new Color(118f / 255f, 0, 206f / 255f);
                        FindChild<UILabel>("LABEL.Grade").text = Localize.POOL.Create("MASTER").ToString();
                    }
                    else if (member != null && member.stock.permission == (long)Define.CrewGrade.Manager)
                    {
                        FindChild<UISprite>("SPRITE.Mark").color = new Color(206f / 255f, 73f / 255f, 0);
                        FindChild<UILabel>("LABEL.Grade").text = Localize.POOL.Create("MANAGER").ToString();
                    }
                    else
                    {
                        FindChild<UISprite>("SPRITE.Mark").color = new Color(0, 167f / 255f, 36f / 255f);
                        FindChild<UILabel>("LABEL.Grade").text = Localize.POOL.Create("DRIVER").ToString();
                    }
                }
                else
                {
                    // For a non-Master an Other row changes nothing here, so the buttons stay
                    // hidden from BuildButton and the mark keeps its previous state.
                    if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Master)
                    {
                        FindChild("BT.KickOut").SetActive(false);
                        FindChild("BT.Aceppt").SetActive(true);
                        FindChild("BT.Reject").SetActive(true);
                        FindChild("SPRITE.Mark").SetActive(false);
                    }
                }
                status = value;
            }
        }
        /// <summary>
        /// Clears the text fields and the icon, and wires or hides the buttons based on the local
        /// account's grade at init time.
        /// </summary>
        protected override void _OnInit()
        {
            BuildLabel();
            BuildButton();
            FindChild<UISprite>("ICON.Character").spriteName = string.Empty;
        }

        private void BuildLabel()
        {
            FindChild<UILabel>("LABEL.UserName").text = string.Empty;
            FindChild<UILabel>("LABEL.UserLevel").text = string.Empty;
            FindChild<UILabel>("LABEL.LoginDate").text = string.Empty;
            FindChild<UILabel>("LABEL.Grade").text = string.Empty;
        }

        private void BuildButton()
        {
            // Only a Master receives click handlers; every other grade has all three action
            // buttons hidden once, up front.
            if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Master)
            {
                UIEventListener.Get(FindChild("BT.KickOut")).onClick = OnClickKickOut;
                UIEventListener.Get(FindChild("BT.Aceppt")).onClick = OnClickAceppt;
                UIEventListener.Get(FindChild("BT.Reject")).onClick = OnClickReject;
            }
            else
            {
                FindChild("BT.KickOut").SetActive(false);
                FindChild("BT.Aceppt").SetActive(false);
                FindChild("BT.Reject").SetActive(false);
            }
        }


        /// <summary>
        /// A null user is ignored, which leaves the row showing whatever it held before.
        /// </summary>
        public void Open(Status state, Content.Instance.CrewMember user)
        {
            if (user == null)
            {
                return;
            }
            member = user;
            // Assigned after member so that the setter's grade colour and label use this user
            // rather than the previous one.
            NodeStuse = state;
            FindChild<UILabel>("LABEL.UserName").text = member.stock.userName;
            // For example, charLevel 12 is shown as "Lv. 12".
            FindChild<UILabel>("LABEL.UserLevel").text = "Lv. " + member.stock.charLevel;
            FindChild<UILabel>("LABEL.LoginDate").text = DCTime.Inst.LastDate2String(member.stock.lastLogin);
            RALNEZO.Content.Flyweight.Character characterTable = Character.POOL.Get(member.stock.characterID);
            FindChild<UISprite>("ICON.Character").spriteName = characterTable.Image;

            if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Master)
            {
                // A Master's own row hides all three buttons, so a Master is never offered kick,
                // accept or reject on themselves.
                if (member.stock.ID == MyAccount.Inst.crewMyInfo.stock.ID)
                {
                    FindChild("BT.KickOut").SetActive(false);
                    FindChild("BT.Aceppt").SetActive(false);
                    FindChild("BT.Reject").SetActive(false);
                }
            }
        }

        /// <summary>
        /// Applies the status using the member still stored from the last Open, then calls Init.
        /// </summary>
        public void Reset(Status state)
        {
            NodeStuse = state;
            Init();
        }

        /// <summary>
        /// Opens a UserInfoViewer for the stored member; does nothing until Open has set one.
        /// </summary>
        private void OnClick()
        {
            if (member == null)
            {
                return;
            }
            UserInfoViewer.Create(member);
        }

        private void OnClickKickOut(GameObject go)
        {
            if (member == null)
            {
                return;
            }
            Content.Instance.Localize windowTitle = Localize.POOL.Create("DC_Mobile");
            Content.Instance.Localize kickOut = Localize.POOL.Create("Crew_KickOut_User");
            // The <CharacterNickname> placeholder in the localized text is replaced with the
            // member's user name.
            kickOut.Set("<CharacterNickname>", member.stock.userName);
            // The OK callback sends the request; the cancel callback does nothing, so dismissing
            // leaves the row unchanged.
            MessageBox.Open(windowTitle.ToString(), kickOut.ToString(), new System.Action(ReqKickOutCrew), () => { return; }, MessageBox.Type.Message);
        }

        private void OnClickAceppt(GameObject go)
        {
            if (member == null)
            {
                return;
            }
            Content.Instance.Localize windowTitle = Localize.POOL.Create("DC_Mobile");
            Content.Instance.Localize message = Localize.POOL.Create("Crew_JoinRequest_Accept");
            MessageBox.Open(windowTitle.ToString(), message.ToString(), new System.Action(ReqAccpetJoin), () => { return; }, MessageBox.Type.Message);
        }

        private void OnClickReject(GameObject go)
        {
            if (member == null)
            {
                return;
            }
            Content.Instance.Localize windowTitle = Localize.POOL.Create("DC_Mobile");
            Content.Instance.Localize message = Localize.POOL.Create("Crew_JoinRequest_Cancel");
            MessageBox.Open(windowTitle.ToString(), message.ToString(), new System.Action(ReqRejectJoin), () => { return; }, MessageBox.Type.Message);
        }

        /// <summary>
        /// Kick-out sends position 0 for the member, the same value ReqRejectJoin sends; member was
        /// checked non-null when the button was clicked.
        /// </summary>
        private void ReqKickOutCrew()
        {
            GrantGuildMemberPositionReq request = GrantGuildMemberPositionReq.Instance();
            request.memberuserno = member.stock.ID;
            request.position = 0;
            Proxy.Send(request, false);
        }

        private void ReqAccpetJoin()
        {
            GrantGuildMemberPositionReq request = GrantGuildMemberPositionReq.Instance();
            request.memberuserno = member.stock.ID;
            // Accepting a join request grants the Driver grade.
            request.position = (long)Define.CrewGrade.Driver;
            Proxy.Send(request, false);
        }

        private void ReqRejectJoin()
        {
            GrantGuildMemberPositionReq request = GrantGuildMemberPositionReq.Instance();
            request.memberuserno = member.stock.ID;
            request.position = 0;
            Proxy.Send(request, false);
        }
    }
}
