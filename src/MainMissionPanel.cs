/*
 * Shows one mission per main-mission category in a circular scroll view. UpdateWidgets either
 * rebuilds sortedList from the mission bag or swaps in a single mission, then sorts the list and
 * sets the scroll view's item count. The scroll view then calls OnChangeContents for each slot,
 * which fills a MissionWidget from sortedList by index. ContentChanged events caused by reward and
 * list responses trigger these updates.
 */
namespace RALNEZO
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 미션 UI 관리
    /// </summary>
    public class MainMissionPanel : SubPanel, EventManager.IHandler
    {
        /// <summary>
        /// 원형 스크롤뷰
        /// </summary>
        private CircularScrollView circular = null;

        /// <summary>
        /// One chosen mission per category, in display order; slot index i of the scroll view shows
        /// element i.
        /// </summary>
        private List<Content.Instance.Mission> sortedList = new List<Content.Instance.Mission>();

        protected override void _Awake()
        {
            circular = GetComponent<CircularScrollView>();
            Evaluation.ASSERT(circular);

            // The scroll view calls back here each time a slot is given a new index.
            circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos(OnChangeContents);
            ContentChanged.Register(this);
        }

        protected override void _Start()
        {
            UpdateWidgets(null);
        }

        protected override void _OnDestroy()
        {
            ContentChanged.Unregister(this);
            circular = null;
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ContentChanged)
            {
                ContentChanged castEvent = iEvent as ContentChanged;

                if (castEvent.triggerPacket is RewardMainMissionRes)
                {
                    RewardMainMissionRes response = castEvent.triggerPacket as RewardMainMissionRes;

                    // A reward response with a non-zero error code changes nothing.
                    if (response.errorcode == 0)
                    {
                        if (castEvent.contents != Define.Contents.MainMission)
                        {
                            return;
                        }

                        UpdateWidgets(null);
                    }
                }
                else if (castEvent.triggerPacket is ListMainMissionRes)
                {
                    // A whole-list response rebuilds from the bag, while a single-mission response
                    // replaces only that mission.
                    if (castEvent.contents == Define.Contents.MainMissionList)
                    {
                        UpdateWidgets(null);
                    }
                    else if (castEvent.contents == Define.Contents.MainMission)
                    {
                        Content.Instance.Mission mission = castEvent.iContent as Content.Instance.Mission;
                        UpdateWidgets(mission);
                    }
                }
            }
        }

        private void UpdateWidgets(Content.Instance.Mission target)
        {
            if (target == null)
            {
                sortedList.Clear();
                // For each category the first active mission that is not both cleared and rewarded
                // is chosen. If every active mission in it is cleared and rewarded, act ends on
                // the last of them and that one is still listed. A category with no active mission
                // is skipped.
                foreach (var category in Content.Instance.Bag.Mission.Inst.MainTypeValueList)
                {
                    Content.Instance.Mission act = null;
                    foreach (var mission in category)
                    {
                        if (mission.IsActMission == false)
                        {
                            continue;
                        }

                        act = mission;
                        if (act.stock.isClear &&
                            act.stock.isGetReward)
                        {
                            continue;
                        }

                        break;
                    }

                    if (act == null)
                    {
                        continue;
                    }

                    sortedList.Add(act);
                }
            }
            else
            {
                Content.Instance.Mission find = null;
                // Looks for an entry with the same Type; if several match, the last one found is
                // removed. The target is appended even when nothing matches, so a new type adds an
                // entry.
                foreach (var mission in sortedList)
                {
                    if (mission.Type.CompareTo(target.Type) == 0)
                    {
                        find = mission;
                    }
                }

                if (find != null)
                {
                    sortedList.Remove(find);
                }

                sortedList.Add(target);
            }

            // The list is re-sorted after every change, so an appended target moves to its proper
            // place.
            sortedList.Sort(new Comparison<Content.Instance.Mission>(Sort));

            // Setting the count and resetting the position makes the scroll view refill its slots
            // through OnChangeContents.
            circular.ItemCount = sortedList.Count;
            circular.ResetPosition();
        }

        private void OnChangeContents(GameObject go, int index)
        {
            MissionWidget widget = go.GetComponent<MissionWidget>();
            Evaluation.ASSERT(widget);

            // The bound check uses the bag's category count and sortedList.Count; a slot past
            // either is blanked with Init.
            if (Content.Instance.Bag.Mission.Inst.MainTypeCount == 0 ||
                index >= Content.Instance.Bag.Mission.Inst.MainTypeCount ||
                index >= sortedList.Count)
            {
                widget.Init();
                return;
            }

            widget.Open(sortedList[index]);
        }

        /// <summary>
        /// Missions whose reward has not been taken come first, then those with a higher ValueRate,
        /// then stock IDs in string order. For example, two unrewarded missions at rates 0.8 and
        /// 0.5 return -1 for (0.8, 0.5), so the 0.8 one is shown first; a rewarded mission goes
        /// after both whatever its rate.
        /// </summary>
        private int Sort(Content.Instance.Mission l, Content.Instance.Mission r)
        {
            if (l.stock.isGetReward == true
                && r.stock.isGetReward == false)
            {
                return 1;
            }

            if (l.stock.isGetReward == false
                && r.stock.isGetReward == true)
            {
                return -1;
            }

            if (l.ValueRate > r.ValueRate)
            {
                return -1;
            }
            else if (l.ValueRate < r.ValueRate)
            {
                return 1;
            }

            // 값과 보상받기 여부도 같다면.. 식별 가능한 ID 비교
            string OrderL = l.stock.ID;
            string OrderR = r.stock.ID;

            return OrderL.CompareTo(OrderR);
        }
    }
}
