/*
 * Shows the stage list for one nation in a circular scroll view. A nation-open event stores the
 * nation ID, shows the panel and builds the list with the cell size and template for the current
 * world type. When online, normal stages whose ranking is not cached are first requested from the
 * server. Their list is then laid out when a ContentChanged event carries the StageRankingRes
 * reply. World and equipment opens hide the panel.
 */
using RALNEZO.Content.Helper;
using RALNEZO.Network;

using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO.UI.Lobby.Stage.Nation
{
	public class UINation : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Serializable so each mode's cell size can be set in the inspector; BuildStages copies
		/// one of these into uiGrid.
		/// </summary>
		[System.Serializable]
		public struct GridSize
		{
			public float width;
			public float height;
		}

		public UIScrollView uiScroll;
		public GameObject templateNormal;
		public GameObject templateEvent;
		public UIGrid uiGrid;

		public GridSize normalGridSize;
		public GridSize eventGridSize;

		private CircularScrollView circular;
		private List<Content.Instance.IStage> sortedList;
		/// <summary>
		/// Kept between opens; BuildStages does nothing while it is null or empty.
		/// </summary>
		private string nationID;

		void Awake()
		{
			ContentChanged.Register(this);

			StageButtonEvent.Register(this);

			// The templates stay inactive and serve only as the cell prefab given to
			// SetScrollGridPrefab.
			templateNormal.SetActive(false);
			templateEvent.SetActive(false);

			circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT(circular);
			circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos(OnChangeContent);

			Hide();
		}

		void Start()
		{
			Evaluation.ASSERT(uiScroll);
			Evaluation.ASSERT(uiGrid);
			Evaluation.ASSERT(templateNormal);
			Evaluation.ASSERT(templateEvent);
		}

		void OnDestroy()
		{
			templateNormal = templateEvent = null;
			StageButtonEvent.Unregister(this);
			ContentChanged.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is StageButtonEvent)
			{
				StageButtonEvent evt = iEvent as StageButtonEvent;

				if ((evt.action == Define.StageAction.OpenNormalNation
				 || evt.action == Define.StageAction.OpenEventNation))
				{
					// An event with an empty nation ID keeps the previous one, so the same nation
					// is rebuilt.
					if (false == string.IsNullOrEmpty(evt.natinID))
					{
						nationID = evt.natinID;
					}

					Show();
				}
				else if ((evt.action == Define.StageAction.OpenNormalWorld
					   || evt.action == Define.StageAction.OpenEventWorld
					   || evt.action == Define.StageAction.OpenNormalEquipment
					   || evt.action == Define.StageAction.OpenEventEquipment))
				{
					Hide();
				}
			}
			else if (iEvent is ContentChanged)
			{
				// The cast makes the compiler pick the private OnEvent(ContentChanged) overload
				// instead of calling this method again.
				OnEvent(iEvent as ContentChanged);
			}
		}

		void OnChangeContent(GameObject go,
											 int index)
		{
			// The widget type read here must match the template BuildStages chose for the same
			// world type.
			if (World.UIWorld.CurrentWorldIsEvent)
			{
				UIEventStageWidget stageNode = go.GetComponent<UIEventStageWidget>();
				Evaluation.ASSERT(stageNode);

				if (sortedList == null
				 || sortedList.Count == 0
				 || index >= sortedList.Count)
				{
					return;
				}

				stageNode.Open(sortedList[index] as Content.Instance.EventStage, index);
			}
			else
			{
				UINormalStageWidget stageNode = go.GetComponent<UINormalStageWidget>();
				Evaluation.ASSERT(stageNode);

				if (sortedList == null
				 || sortedList.Count == 0
				 || index >= sortedList.Count)
				{
					return;
				}

				Content.Instance.NormalStage instStage = sortedList[index] as Content.Instance.NormalStage;

				if (BinaryProperty.isOnline == true)
				{
					StageRankingRes.Stages rank = Content.Instance.Bag.Rank.Inst.GetStageRank(instStage.stock.ID);
					stageNode.Open(instStage, rank, false);
				}
				else
				{
					// Offline, the widget opens without ranking data.
					stageNode.Open(instStage, null, false);
				}
			}
		}

		void UpdateList()
		{
			if (sortedList == null)
				return;

			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();
		}

		void Show()
		{
			gameObject.SetActive(true);

			BuildStages();
		}

		void Hide()
		{
			gameObject.SetActive(false);
		}

		void BuildStages()
		{
			if (string.IsNullOrEmpty(nationID))
			{
				return;
			}

			// Old cells and entries are cleared before the new nation's stages are collected.
			circular.RemoveAll();
			if (null != sortedList)
			{
				sortedList.Clear();
			}

			if (World.UIWorld.CurrentWorldIsEvent)
			{
				BuildEventStages();
			}
			else
			{
				BuildNoramlStages();
			}
		}

		void BuildNoramlStages()
		{
			sortedList = Content.Instance.Bag.NormalStage.Inst.Collect(nationID);

			uiGrid.cellWidth = normalGridSize.width;
			uiGrid.cellHeight = normalGridSize.height;

			// If any stage lacks a cached rank, setup waits for the server reply handled in
			// OnEvent(ContentChanged); otherwise the list is laid out at once.
			if (BinaryProperty.isOnline == true)
			{
				var req = StageRankingReq.Instance();
				foreach (var it in sortedList)
				{
					string stageID = StageHelper.ID(it);
					if (null == Content.Instance.Bag.Rank.Inst.GetStageRank(stageID))
					{
						req.stageid.Add(stageID);
					}
				}

				if (req.stageid.Count != 0)
				{
					Proxy.Send(req, false);
				}
				else
				{
					circular.SetScrollGridPrefab(uiScroll, uiGrid, templateNormal);
					circular.showEmptyItmes = false;
					UpdateList();
				}
			}
			else
			{
				circular.SetScrollGridPrefab(uiScroll, uiGrid, templateNormal);
				circular.showEmptyItmes = false;
				UpdateList();
			}
		}

		void BuildEventStages()
		{
			sortedList = Content.Instance.Bag.EventStage.Inst.Collect(nationID);

			uiGrid.cellWidth = eventGridSize.width;
			uiGrid.cellHeight = eventGridSize.height;

			circular.SetScrollGridPrefab(uiScroll, uiGrid, templateEvent);
			circular.showEmptyItmes = false;
			UpdateList();
		}

		void OnEvent(ContentChanged evt)
		{
			// Ignores any other content, any other trigger packet and the event world, where no
			// ranks are requested.
			if (Define.Contents.StageRanking != evt.contents
			 || !(evt.triggerPacket is StageRankingRes)
			 || World.UIWorld.CurrentWorldIsEvent)
			{
				return;
			}

			circular.SetScrollGridPrefab(uiScroll, uiGrid, templateNormal);
			circular.showEmptyItmes = false;
			UpdateList();
		}
	}
}
