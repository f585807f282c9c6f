/*
 * One row of the crew search list, reused by the circular scroll view: Open stores a crew and
 * fills its name, level, member count, introduction and nation flag. Reset blanks the row and
 * hides its buttons. Join and cancel-join buttons ask for confirmation and then send an
 * ApplyGuildReq for the stored crew, with leave set to 1 for cancelling. The row's BoxCollider is
 * disabled while a join for it is waiting and enabled again by Reset.
 */
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;
using MyAccount = RALNEZO.Content.Instance.MyAccount;

namespace RALNEZO
{
    public class CrewTeamNode : ICrewUI
    {
        private BoxCollider coll;
        private Content.Instance.Crew crew;

        private void Awake()
        {
            // The collider is fetched in Awake; Reset checks it for null because _OnInit may run
            // before it is set.
            coll = GetComponent<BoxCollider>();
            Evaluation.ASSERT(coll);
        }

        private void Start()
        {
            UIEventListener.Get(FindChild("BT.JoinCrew")).onClick = OnClickJoin;
            UIEventListener.Get(FindChild("BT.CancelJoin")).onClick = OnClickCancel;
        }

        protected override void _OnInit()
        {
            Reset();
        }

        private void UpdateUI()
        {
            FindChild<UILabel>("LABEL.CrewName").text = crew.stock.name;
            FindChild<UILabel>("LABEL.CrewLevel").text = string.Format("Lv. {0}", crew.stock.level);
            // The member count is shown against a fixed 50; for example, 12 members gives "12/50".
            FindChild<UILabel>("LABEL.MemberCount").text = string.Format("{0}/{1}", crew.stock.memberCount, 50);
            FindChild<UILabel>("LABEL.CrewPromote").text = crew.stock.introduce;

            UISprite nation = FindChild<UISprite>("SPRITE.CrewNation");
            RALNEZO.Content.Flyweight.ServiceCountry tableVal = Content.Flyweight.ServiceCountry.Pool.Get(crew.stock.crewNation);
            nation.spriteName = tableVal.Image;

            long permission = MyAccount.Inst.crewMyInfo.stock.permission;

            // For any crew with a non-zero ID while the local user is a Guest, the row shows the
            // cancel button and the waiting notice, and its collider is disabled.
            if (crew.stock.ID != 0 && permission == (long)Define.CrewGrade.Guest)
            {
                FindChild("BT.JoinCrew").SetActive(false);
                FindChild("BT.CancelJoin").SetActive(true);
                FindChild("LABEL.NoticeJoin").SetActive(true);
                coll.enabled = false;
            }
            else
            {
                // This branch does not re-enable the collider; only Reset does.
                FindChild("BT.JoinCrew").SetActive(true);
                FindChild("BT.CancelJoin").SetActive(false);
                FindChild("LABEL.NoticeJoin").SetActive(false);
            }
        }

        public void Reset()
        {
            crew = null;
            FindChild<UILabel>("LABEL.CrewName").text = string.Empty;
            FindChild<UILabel>("LABEL.CrewLevel").text = string.Empty;
            FindChild<UILabel>("LABEL.MemberCount").text = string.Empty;
            FindChild<UILabel>("LABEL.CrewPromote").text = string.Empty;
            FindChild("BT.JoinCrew").SetActive(false);
            FindChild("BT.CancelJoin").SetActive(false);
            FindChild("LABEL.NoticeJoin").SetActive(false);
            // The collider is re-enabled so that a recycled row no longer carries the disabled
            // state of a pending row.
            if (null != coll)
            {
                coll.enabled = true;
            }
        }

        public void Open(Content.Instance.Crew team)
        {
            crew = team;
            UpdateUI();
        }

        private void OnClickJoin(GameObject go)
        {
            if (crew == null)
            {
                return;
            }
            // Clicking join on one's own crew while the grade is Pending does nothing.
            if (MyAccount.Inst.crew != null && crew.stock.ID == MyAccount.Inst.crew.stock.ID)
            {
                if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Pending)
                {
                    return;
                }
            }

            Content.Instance.Localize messagePopup = Localize.POOL.Create("Crew_Join");
            messagePopup.Set("<Etc>", crew.stock.name);
            MessageBox.Open("DC_Mobile", messagePopup.ToString(), ReqJoin, () => { return; }, MessageBox.Type.Message);
        }

        private void OnClickCancel(GameObject go)
        {
            if (crew == null)
            {
                return;
            }

            Content.Instance.Localize messagePopup = Localize.POOL.Create("Crew_Cancel_Join");
            messagePopup.Set("<Etc>", crew.stock.name);
            MessageBox.Open("DC_Mobile", messagePopup.ToString(), ReqJoinCancel, () => { return; }, MessageBox.Type.Message);
        }

        private void ReqJoin()
        {
            ApplyGuildReq request = ApplyGuildReq.Instance();
            request.guildid = crew.stock.ID;
            Proxy.Send(request, false);
        }

        /// <summary>
        /// The same request as a join, with leave set to 1 to withdraw the application.
        /// </summary>
        private void ReqJoinCancel()
        {
            ApplyGuildReq request = ApplyGuildReq.Instance();
            request.guildid = crew.stock.ID;
            request.leave = 1;
            Proxy.Send(request, false);
        }
    }

}
