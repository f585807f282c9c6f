/*
 * Shows a preview panel for one gacha entry when a GachaMachineEvent asks for a car or an item, as
 * GachaSeasonListRenewal raises from a slot's info button. Awake stores the instance statically
 * and registers for the event, and Start hides both panels. A car preview builds a Vehicle from
 * the id and level and drives the 3D view, ability bar and garage info through their events. An
 * item preview sets the sprite and the name.
 */
using System;
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class GachaInfo : MonoBehaviour, EventManager.IHandler
	{
		private static GachaInfo Inst = null;
		
		public static bool IsActive
		{
			get
			{
				if (null == Inst || null == Inst.infoRoot)
				{
					return false;
				}
				
				return Inst.infoRoot.activeSelf;
			}
		}

		public static void ForceClose()
		{
			if (null == Inst || null == Inst.infoRoot)
			{
				return;
			}
			
			Inst.infoRoot.SetActive(false);
		}
		
		public GameObject infoRoot;
		public GameObject carInfo;
		public GameObject itemInfo;
		
		private GachaCarInfo child;
		
		private void Awake()
		{
			// The last awakened instance serves IsActive and ForceClose; OnDestroy clears it, so
			// those calls then do nothing.
			Inst = this;
			GachaMachineEvent.Register(this);
		}
		
		private void OnDestroy()
		{
			Inst = null;
			GachaMachineEvent.Unregister(this);
		}
		
		private void Start()
		{
			Evaluation.ASSERT(this.carInfo);
			Evaluation.ASSERT(this.itemInfo);
			Evaluation.ASSERT(this.infoRoot);
			
			// Cached because CreateGachaCarInfo hands its texture to the 3D view; disabling
			// carInfo runs GachaCarInfo.OnDisable, which releases that texture.
			child = carInfo.GetComponent<GachaCarInfo>();
			
			carInfo.SetActive(false);
			itemInfo.SetActive(false);
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent as GachaMachineEvent != null)
			{
				SetGachaInfo(iEvent as GachaMachineEvent);
			}
		}
		
		private void SetGachaInfo(GachaMachineEvent evt)
		{
			switch (evt.action)
			{
			case Define.GachaMachineAction.GachaCarInfo:
				this.CreateGachaCarInfo(evt.id, evt.level);
				break;	
			case Define.GachaMachineAction.GachaItemInfo:
				this.CreateGachaItemInfo(evt.id);
				break;
			}		
		}
		
		private void CreateGachaCarInfo(String id, Int32 level)
		{
			carInfo.SetActive(true);
			
			var stock = new Content.Instance.Vehicle.Stock();
			stock.ID = id;
			stock.level = level;
			
			var vehicle = new Content.Instance.Vehicle(ref stock);
			
			var update3DView = Update3DView.Instance();
			{
				update3DView.uiTexture = this.child.tex;
				
				// DONT CLEAR INSTANCE!
				update3DView.once = false;
				update3DView.user = GetType().ToString();
			}
			
			update3DView.Execute();

			var abilityBarEvt = UpdateAbilityBar.Instance();
			{
				abilityBarEvt.contents = Define.Contents.Vehicle;
				abilityBarEvt.page = Define.AbilityPage.ShopGachaPopup;
				abilityBarEvt.iContent = vehicle;
			}
			
			abilityBarEvt.Execute();

			var infoEvent = GarageInfoEvent.Instance();
			{
				infoEvent.action = Define.GarageInfoEvent.CreateVehicle;
				infoEvent.content = vehicle;
			}
				
			infoEvent.Execute();

			vehicle = null;
		}

		private void CreateGachaItemInfo(String id)
		{
			itemInfo.SetActive(true);
			
			GachaItemInfo child = itemInfo.GetComponent<GachaItemInfo>();
			
			// The sprite name is the item id itself; if the id is not in the item pool, the name
			// label keeps its previous text.
			child.itemImg.spriteName = id;

			RALNEZO.Content.Flyweight.Item item;
			if (RALNEZO.Content.Flyweight.Item.POOL.Get(id, out item))
			{
				child.itemName.text = item.Name;
			}
		}
	}
}
