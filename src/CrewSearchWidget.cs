/*
 * Lists crews in a CircularScrollView that recycles row objects, filling each visible row from
 * sortedList through OnChangeContent. A Guest sees only their own crew, whose join is waiting.
 * Other users start with a crew search request sent when the widget initializes. Search results
 * and join responses arrive as ContentChanged events. Each crew id in a result is resolved through
 * the crew bag, after which the scroll view's item count is reset. The handler is registered in
 * Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;
using MyAccount = RALNEZO.Content.Instance.MyAccount;

namespace RALNEZO
{
    public class CrewSearchWidget : ICrewUI, EventManager.IHandler
    {
        private CircularScrollView circular;
        /// <summary>
        /// Backing list for the scroll view; row index i shows sortedList[i], and it is rebuilt on
        /// each non-empty search result.
        /// </summary>
        private List<Content.Instance.Crew> sortedList = new List<Content.Instance.Crew>();

        private void Awake()
        {
            ContentChanged.Register(this);
        }

        private void OnDestroy()
        {
            ContentChanged.Unregister(this);
        }

        protected override void _OnInit()
        {
            BuildList();
            BuildLabel();

            // A Guest gets their pending crew as the single row instead of a server search.
            if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Guest)
            {
                WaitJoinCrew(MyAccount.Inst.crew);
            }
            else
            {
                // A request with no name filled in is sent for the initial list.
                Proxy.Send(FindGuildByNameReq.Instance(), false);
            }
        }

        private void BuildList()
        {
            circular = FindChild<CircularScrollView>("SCROLL.CrewList");
            Evaluation.ASSERT(null != circular);
            UIScrollView scroll = FindChild<UIScrollView>("SCROLL.CrewList");
            Evaluation.ASSERT(null != scroll);
            UIGrid grid = FindChild<UIGrid>("GRID.CrewList");
            Evaluation.ASSERT(null != grid);
            UIScrollBar bar = FindChild<UIScrollBar>("SCROLLBAR.CrewList");
            Evaluation.ASSERT(null != bar);
            // The CrewTeamNode child is set up and handed to the scroll view as the row prefab to
            // clone.
            GameObject prefab = Setup<CrewTeamNode>(transform, "NODE.CrewNode").gameObject;
            circular.verticalBar = bar;
            circular.SetScrollGridPrefab(scroll, grid, prefab);
            circular.showEmptyItmes = false;
            // The scroll view calls this with a row object and its data index whenever a row needs
            // refilling.
            circular.onChangeItemPos = OnChangeContent;
        }

        private void BuildLabel()
        {
            // The join notice stays visible only when the account has a crew and its grade is
            // Guest.
            if (MyAccount.Inst.crew == null || MyAccount.Inst.crewMyInfo.stock.permission != (long)Define.CrewGrade.Guest)
            {
                FindChild("LABEL.NoticeJoinCrew").SetActive(false);
            }
            FindChild<UILabel>("LABEL.FindCrew").text = string.Empty;
            GameObject findButton = FindChild("BT.FindCrew");
            UIEventListener.Get(findButton).onClick = OnClickFindCrew;
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ContentChanged)
            {
                ContentChanged e = iEvent as ContentChanged;

                if (e.triggerPacket is FindGuildByNameRes)
                {
                    FindChild<UILabel>("LABEL.FindCrew").text = string.Empty;
                    FindGuildByNameRes recv = e.triggerPacket as FindGuildByNameRes;
                    // An empty result returns early, so the previous list stays on screen.
                    if (recv.guilds.Count == 0)
                    {
                        return;
                    }
                    sortedList.Clear();
                    Content.Instance.Crew joinCrew = null;
                    foreach (FindGuildByNameRes.Guilds crew in recv.guilds)
                    {
                        // Crews missing from the local crew bag are skipped, so the list can be
                        // shorter than recv.guilds.
                        if (Content.Instance.Bag.Crew.Inst.Get(crew.guildid, out joinCrew))
                        {
                            sortedList.Add(joinCrew);
                        }
                    }

                    // For example, 3 crews found in the bag give ItemCount 3, and the view scrolls
                    // back to the top.
                    circular.ItemCount = sortedList.Count;
                    circular.ResetPosition();
                }
                else if (e.triggerPacket is ApplyGuildRes)
                {
                    // After a join or cancel reply, a Guest is switched to the single pending
                    // crew, while any other grade gets a fresh search.
                    if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Guest)
                    {
                        FindChild("LABEL.NoticeJoinCrew").SetActive(true);
                        WaitJoinCrew(MyAccount.Inst.crew);
                    }
                    else
                    {
                        FindChild("LABEL.NoticeJoinCrew").SetActive(false);
                        Proxy.Send(FindGuildByNameReq.Instance(), false);
                    }
                }
            }
        }

        private void OnChangeContent(GameObject go, int index)
        {
            CrewTeamNode script = go.GetComponent<CrewTeamNode>();
            Evaluation.ASSERT(null != script);

            // Recycled rows past the end of the list are cleared rather than left showing stale
            // crews.
            if (sortedList == null || sortedList.Count == 0 || index >= sortedList.Count)
            {
                script.Reset();
                return;
            }
            script.Open(sortedList[index]);
        }

        private void WaitJoinCrew(Content.Instance.Crew crew)
        {
            sortedList.Clear();
            sortedList.Add(crew);
            circular.ItemCount = sortedList.Count;
            circular.ResetPosition();
        }

        private void OnClickFindCrew(GameObject go)
        {
            // An empty name does nothing; a non-empty one is sent as a non-exact search, and the
            // input is cleared.
            string crewName = FindChild<UILabel>("LABEL.FindCrew").text;

            if (string.Empty == crewName)
            {
                return;
            }

            FindGuildByNameReq request = FindGuildByNameReq.Instance();
            request.guildname = crewName;
            request.exact = 0;
            Proxy.Send(request, false);
            FindChild<UIInput>("INPUT.FindCrew").value = string.Empty;
        }
    }
}
