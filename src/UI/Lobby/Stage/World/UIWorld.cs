using UnityEngine;
using RALNEZO.Network;

namespace RALNEZO.UI.Lobby.Stage.World
{
	/// <summary>
	/// The world screen of the stage panel, normal or event (its two tabs open either): a map whose
	/// nation buttons (children of normalWorld and eventWorld, each named by its nation ID) open that
	/// nation's stage list.
	/// CurrentWorldIsEvent tells the nation list (UINation) and the helper list (HelperNode) which
	/// world was opened last; it is false until an event world opens.
	/// </summary>
	public class UIWorld : MonoBehaviour, EventManager.IHandler
	{
		public static bool CurrentWorldIsEvent { get; private set; }

		public GameObject normalWorld;
		public GameObject eventWorld;
		public GameObject normalTab;
		public GameObject eventTab;

		void Awake()
		{
			Evaluation.ASSERT(normalWorld);
			Evaluation.ASSERT(eventWorld);

			UIEventListener.Get(normalTab).onClick += go => OpenWorld(Define.StageAction.OpenNormalWorld);
			UIEventListener.Get(eventTab).onClick += go => OpenWorld(Define.StageAction.OpenEventWorld);
			foreach (Transform nation in normalWorld.transform)
				UIEventListener.Get(nation.gameObject).onClick += OnClickNormalNation;
			foreach (Transform nation in eventWorld.transform)
				UIEventListener.Get(nation.gameObject).onClick += OnClickEventNation;

			StageButtonEvent.Register(this);
		}

		/// <summary>
		/// The panel opens on the normal world, unless StageMoveState is taking the player back to a
		/// stage after a race: then it opens the world of that stage.
		/// </summary>
		void Start()
		{
			StageMoveState move = MonoSingletonUndyingPassive<StageMoveState>.INST;
			if (null != move && false == move.Stop)
			{
				move.OnMoveNormalMap();
				return;
			}

			OpenWorld(Define.StageAction.OpenNormalWorld);
		}

		static void OpenWorld(Define.StageAction action)
		{
			StageButtonEvent evt = StageButtonEvent.Instance();
			evt.action = action;
			evt.Execute();
		}

		void OnDestroy()
		{
			StageButtonEvent.Unregister(this);
		}

		void OnClickNormalNation(GameObject go)
		{
			OpenNation(Define.StageAction.OpenNormalNation, go.name);
		}

		void OnClickEventNation(GameObject go)
		{
			OpenNation(Define.StageAction.OpenEventNation, go.name);
		}

		static void OpenNation(Define.StageAction action, string nationID)
		{
			StageButtonEvent evt = StageButtonEvent.Instance();
			evt.action = action;
			evt.natinID = nationID;
			evt.Execute();
		}

		public void OnEvent(IEvent iEvent)
		{
			StageButtonEvent evt = iEvent as StageButtonEvent;
			if (null == evt)
			{
				return;
			}

			if (evt.action == Define.StageAction.OpenNormalWorld
			 || evt.action == Define.StageAction.OpenEventWorld)
			{
				CurrentWorldIsEvent = evt.action == Define.StageAction.OpenEventWorld;
				gameObject.SetActive(true);
				normalWorld.SetActive(!CurrentWorldIsEvent);
				eventWorld.SetActive(CurrentWorldIsEvent);

				// The event stages change by date: their list is asked for each time their world opens.
				if (CurrentWorldIsEvent && BinaryProperty.isOnline)
				{
					Proxy.Send(ListEventStageReq.Instance(), false);
				}

				// A stage move after a race goes on to the stage's nation.
				StageMoveState move = MonoSingletonUndyingPassive<StageMoveState>.INST;
				if (null != move)
				{
					move.OnMoveNation();
				}
			}
			else if (evt.action == Define.StageAction.OpenNormalNation
				  || evt.action == Define.StageAction.OpenEventNation
				  || evt.action == Define.StageAction.OpenNormalEquipment
				  || evt.action == Define.StageAction.OpenEventEquipment)
			{
				gameObject.SetActive(false);
			}
			// Back from a nation's stage list to its world, and from the equipment screen to the list
			// it was opened from (UINation keeps its nation on an open without an ID).
			else if (evt.action == Define.StageAction.CloseNationDialog)
			{
				OpenWorld(CurrentWorldIsEvent ? Define.StageAction.OpenEventWorld : Define.StageAction.OpenNormalWorld);
			}
			else if (evt.action == Define.StageAction.CloseEquiqDialog)
			{
				OpenNation(CurrentWorldIsEvent ? Define.StageAction.OpenEventNation : Define.StageAction.OpenNormalNation, null);
			}
		}
	}
}
