/*
 * Lists the player's crew's past battle scores in a recycled circular scroll view. It listens for
 * CrewActionEvent: HitoryBattlePage shows it and reloads, OpenCrewBattlePage reloads only if it is
 * already active, and any other action hides it. UpdateList copies the scores with nonzero
 * battleState from CrewBattleManager, sorts them newest dayID first, and sets the item count.
 * OnChangeContent then fills each row by index.
 */
using System.Collections.Generic;
using UnityEngine;
using RALNEZO;
using System;

namespace RALNEZO
{
	public class HistoryCrewBattle : ICrewUI, EventManager.IHandler
	{
		CircularScrollView circular;
		List<RALNEZO.Content.Instance.Crew.BattleScore> history = new List<RALNEZO.Content.Instance.Crew.BattleScore>();

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is CrewActionEvent)
			{
				CrewActionEvent action = iEvent as CrewActionEvent;
				if (action.action == Define.CrewAction.HitoryBattlePage)
				{
					gameObject.SetActive(true);
					UpdateList();
				}
				else if (action.action == Define.CrewAction.OpenCrewBattlePage)
				{
					if (gameObject.activeSelf == true)
						UpdateList();
				}
				else
					gameObject.SetActive(false);
			}
		}

		protected override void _OnInit()
		{
			BuildHistoryList();

			// Because registration happens in _OnInit, events reach this view only after Init has
			// run.
			CrewActionEvent.Register(this);
		}

		void OnDestroy()
		{
			CrewActionEvent.Unregister(this);
		}

		void BuildHistoryList()
		{
			circular = FindChild<CircularScrollView>("SCROLL.HistoryList");
			Evaluation.ASSERT(circular);

			UIScrollView _scrollView = FindChild<UIScrollView>("SCROLL.HistoryList");
			Evaluation.ASSERT(_scrollView);

			UIScrollBar _scrollBar = FindChild<UIScrollBar>("SCROLLBAR.List");
			Evaluation.ASSERT(_scrollBar);

			UIGrid _grid = FindChild<UIGrid>("GRID.HistoryList");
			Evaluation.ASSERT(_grid);

			GameObject _gridItem = Setup<CrewHistoryNode>(_grid.transform, "NODE.BattleCrew").gameObject;

			circular.verticalBar = _scrollBar;
			circular.SetScrollGridPrefab(_scrollView, _grid, _gridItem);
			circular.showEmptyItmes = false;
			circular.onChangeItemPos = OnChangeContent;
		}

		void OnChangeContent(GameObject go, int index)
		{
			CrewHistoryNode _node = go.GetComponent<CrewHistoryNode>();
			// Each row is emptied first, so indices past the end of history stay blank.
			_node.Empty();

			if (0 == history.Count ||
				history.Count <= index)
			{
				return;
			}

			_node.Open(history[index]);
		}

		void UpdateList()
		{
			history.Clear();
			var _list = CrewBattleManager.INST.MyCrew.ScoreList;
			for(int i=0; i< _list.Count; ++i)
			{
				// Scores whose battleState is 0 are left out of the list.
				if(_list[i].battleState == 0) continue;
				history.Add(_list[i]);
			}
			history.Sort((Content.Instance.Crew.BattleScore a, Content.Instance.Crew.BattleScore b) =>
			{
				// A higher dayID sorts earlier; for example, day 12 comes before day 9.
				return a.dayID > b.dayID ? -1 : 1;
			});
			circular.ItemCount = history.Count;
			circular.ResetPosition();
		}


	}
}
