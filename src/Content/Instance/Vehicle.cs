/*
 * Holds one vehicle's state in a Stock value: catalogue ID, GID, level, the flyweight looked up by
 * ID, twelve part slots and the two set flyweights derived from those slots. Each constructor
 * allocates the twelve slots, fills ID, GID and level from a server record, links the flyweight
 * through Link, then calls Dirty. Equip and unequip write the item into the slot named by its own
 * carSlot and then rerun UpdatePartSetInfo, so the set fields always follow the current parts.
 * Static helpers resolve a Vehicle from any content object and find the driver owning a GID.
 */
using UnityEngine;
using System;

using RALNEZO.Content.Flyweight;

namespace RALNEZO.Content.Instance
{
	public class Vehicle : IInstance
	{
		/// <summary>
		/// Slots 0 to 7 hold physical parts and slots 8 to 11 hold decoration parts.
		/// </summary>
		public struct Stock
		{
			public string ID;
			public long GID;
			public int level;

			public Flyweight.Vehicle flyweight;
			public Item[] parts; // 0 ~ 11 slot
			
			public Content.Flyweight.ItemSet firstPartsSetFly;
			public Content.Flyweight.ItemSet secondPartsSetFly;
		}
		
		/// <summary>
		/// Hidden so every instance goes through a constructor that allocates the slot array.
		/// </summary>
		private Vehicle() {}
		public Vehicle(ref Stock _stock)
		{
			mStock.parts = new Item[12];
			
			// Link fills the caller's struct, and the stock setter then copies it whole, parts
			// array included, over mStock.
			Link(ref _stock);
			stock = _stock;
		}
		
		public Vehicle(ListCarRes.Car info) { mStock.parts = new Item[12]; mStock.ID = info.id; mStock.GID = info.gid; mStock.level = (int)info.level; Link(ref mStock); Dirty(); }
		/// <summary>
		/// This record has no GID, so the vehicle gets IInstance.DummyGid.
		/// </summary>
		public Vehicle(PvpGetPlayersRes.Players info) { mStock.parts = new Item[12]; mStock.ID = info.carid; mStock.GID = IInstance.DummyGid; mStock.level = (int)info.carlevel; Link(ref mStock); Dirty(); }
		public Vehicle(GachaCarRes.Newcar info) { mStock.parts = new Item[12]; mStock.ID = info.id; mStock.GID = info.gid; mStock.level = (int)info.level; Link(ref mStock); Dirty(); }
	    public Vehicle(BuyCarRes packet) { mStock.parts = new Item[12]; mStock.ID = packet.id; mStock.GID = packet.gid; mStock.level = (int)packet.level; Link(ref mStock); Dirty(); }
		public Vehicle(ModifyMessageboxRes.Car packet) { mStock.parts = new Item[12]; mStock.ID = packet.id; mStock.GID = packet.gid; mStock.level = (int)packet.level; Link(ref mStock); Dirty(); }
		public Vehicle(UserInfo2Res.Info info) { mStock.parts = new Item[12]; mStock.GID = info.cargid; mStock.ID = info.car; mStock.level = (int)info.carlevel; Link(ref mStock); Dirty(); }

		/// <summary>
		/// Returns null for flyweights, for accounts without a vehicle and for unknown types, which
		/// also log an error.
		/// </summary>
		public static Vehicle Extract(IContent iContent)
		{
			Vehicle vehicle = null;
			if (iContent is Vehicle)
			{
				vehicle = iContent as Vehicle;
			}
			else if (iContent is Flyweight.Vehicle)
			{
				vehicle = null;
			}
			else if (iContent is OtherAccount)
			{
				OtherAccount other = iContent as OtherAccount;
				if (null != other)
					vehicle = other.vehicle;
			}
			else if (iContent is MyAccount)
			{
				MyAccount my = iContent as MyAccount;
				if (null != my)
					vehicle = my.vehicle;
			}
			else
			{
				Dev.Log.Error("Unknown IContent");
			}

			return vehicle;
		}

		/// <summary>
		/// Checks the local player's equipped vehicle and vehicle bag first, then the searched
		/// stranger, the instant stranger and every other stranger, returning null if no owner
		/// matches.
		/// </summary>
		public static Character FindDriver(long gid)
		{
			MyAccount my = MyAccount.Inst;
			if (null != my)
			{
				Vehicle myVehicle = my.vehicle;
				if (null != myVehicle && myVehicle.stock.GID == gid)
					return my.character;

				if (null != Bag.Vehicle.Inst && null != Bag.Vehicle.Inst.Get(gid))
					return my.character;
			}

			Bag.Stranger strangers = Bag.Stranger.Inst;

			OtherAccount other = strangers.searched;
			if (null != other && null != other.vehicle && other.vehicle.stock.GID == gid)
				return other.character;

			other = strangers.instant;
			if (null != other && null != other.vehicle && other.vehicle.stock.GID == gid)
				return other.character;

			foreach (OtherAccount account in strangers)
			{
				if (null != account.vehicle && account.vehicle.stock.GID == gid)
					return account.character;
			}

			return null;
		}

		private Stock mStock;
		/// <summary>
		/// Stock is a struct, so the getter hands out a copy, but parts is shared by reference. The
		/// setter raises levels below 1 to 1, so level 0 is stored as 1.
		/// </summary>
		public Stock stock { get { return mStock; } set { mStock = value; if (mStock.level < 1) mStock.level = 1; Dirty(); } }

		public Status GetStat() { return IAbility.GetStatus(this, stock.level); }
		public Status GetStat(int level) { return IAbility.GetStatus(this, level); }
	
		// 장착한 물리 부품 개수
		public int PhysicalPartsCount()
		{
			int cnt = 0;
			// Counts slots 0 to 7; for example, parts in slots 0, 3 and 8 give 2.
			for (int i = 0; i < 8; ++i)
			{
				if (null != mStock.parts[i])
					cnt ++;
			}

			return cnt;
		}
		
		// 장착한 꾸미기 부품 개수
		public int DecorationPartsCount()
		{
			int cnt = 0;
			for (int i = 8; i < 12; ++i)
			{
				if (null != mStock.parts[i])
					cnt ++;
			}

			return cnt;
		}

		/// <summary>
		/// Out-of-range slots such as -1 or 12 return null instead of throwing.
		/// </summary>
		public Item GetParts(int slot)
		{
			if (null == mStock.parts)
				return null;
				
			if (mStock.parts.Length <= slot || slot < 0)
				return null;
				
			return mStock.parts[slot];
		}

		// NOTE: 페인트/데칼을 부착할 때 색상을 보고 빈 슬롯을 찾기 위해 추가함
		public int GetEmptySlot(Flyweight.Item.Type itemType)
		{
			// Paired types try slot 1 before slot 2.
			switch (itemType)
			{
			case Flyweight.Item.Type.Paint:
				if (mStock.parts[Consts.EquipSlot.Paint] == null) return Consts.EquipSlot.Paint;
				break;
				
			case Flyweight.Item.Type.Decal:
				if (mStock.parts[Consts.EquipSlot.Decal] == null) return Consts.EquipSlot.Decal;
				break;

			case Flyweight.Item.Type.Booster:
				if (mStock.parts[Consts.EquipSlot.Muffler] == null) return Consts.EquipSlot.Muffler;
				break;

			case Flyweight.Item.Type.Light:
				if (mStock.parts[Consts.EquipSlot.Light] == null) return Consts.EquipSlot.Light;
				break;

			case Flyweight.Item.Type.Speed:
				if (mStock.parts[Consts.EquipSlot.Speed1] == null) return Consts.EquipSlot.Speed1;
				if (mStock.parts[Consts.EquipSlot.Speed2] == null) return Consts.EquipSlot.Speed2;
				break;
			
			case Flyweight.Item.Type.Accel:
				if (mStock.parts[Consts.EquipSlot.Accel1] == null) return Consts.EquipSlot.Accel1;
				if (mStock.parts[Consts.EquipSlot.Accel2] == null) return Consts.EquipSlot.Accel2;
				break;

			case Flyweight.Item.Type.Crash:
				if (mStock.parts[Consts.EquipSlot.Crash1] == null) return Consts.EquipSlot.Crash1;
				if (mStock.parts[Consts.EquipSlot.Crash2] == null) return Consts.EquipSlot.Crash2;
				break;

			case Flyweight.Item.Type.Boost:
				if (mStock.parts[Consts.EquipSlot.Boost1] == null) return Consts.EquipSlot.Boost1;
				if (mStock.parts[Consts.EquipSlot.Boost2] == null) return Consts.EquipSlot.Boost2;
				break;
			}
			
			// Consts.EquipSlot.Count means no free slot, either because the matching slots are
			// full or the type has no case here.
			return Consts.EquipSlot.Count;
		}
		
		// 꾸미기 부품 착용여부를 체크
		// 본인과 상대가 꾸미기 착용 여부 검사
		public void HasDecoration(out bool paint, out bool decal, out bool light, out bool booster)
		{
			paint 	= null != mStock.parts[Consts.EquipSlot.Paint];
			decal 	= null != mStock.parts[Consts.EquipSlot.Decal];
			light 	= null != mStock.parts[Consts.EquipSlot.Light];
			booster = null != mStock.parts[Consts.EquipSlot.Muffler];
		}

		public void OnPartsEquip(Item itemInst)
		{
			if (itemInst == null || mStock.GID != itemInst.stock.carGID)
			{
				Evaluation.ASSERT(false);
				return;
		    }

			// The item's own carSlot decides where it goes, and any item already there is
			// overwritten.
			int slot = itemInst.stock.carSlot;
			mStock.parts[slot] = itemInst;
			
			Evaluation.ASSERT((object)itemInst);
			Evaluation.ASSERT((object)itemInst.stock);
			Evaluation.ASSERT((object)itemInst.stock.flyweight);
			
			UpdatePartSetInfo();
		}
	
		public void OnPartsUnequip(Item itemInst)
		{
			if (itemInst == null || mStock.GID != itemInst.stock.carGID)
			{
				Evaluation.ASSERT(false);
				return;
			}
			
			int slot = itemInst.stock.carSlot;
			// Clears the slot only if this exact instance is in it, so a stale unequip cannot
			// remove a replacement.
			if (itemInst == mStock.parts[slot])
				mStock.parts[slot] = null;
				
			UpdatePartSetInfo();
		}
		
		private void UpdatePartSetInfo() // after OnPartsEquip/UnEquip
		{
			// First 장착물 세트 효과 처리
			bool bIsSet = true;
			mStock.firstPartsSetFly = null;
			
			// Compares neighbouring pairs 0-1, 1-2 and 2-3, so all four of slots 0 to 3 must be
			// filled and share one ItemSetFly. If one is empty the set stays null.
			for (int i = 0; i < 3; ++i)
			{
				Item item1 = mStock.parts[i + 0];
				Item item2 = mStock.parts[i + 1];
				
				if (null == item1) { bIsSet = false; break; }
				if (null == item2) { bIsSet = false; break; }
				
				if (item1.stock.flyweight.ItemSetFly != item2.stock.flyweight.ItemSetFly)
				{
					bIsSet = false;
					break;
				}
			}
			
			if (bIsSet)
			{
				Item item = mStock.parts[0];
				mStock.firstPartsSetFly = item.stock.flyweight.ItemSetFly;
			}

			// Second 장착물 세트 효과 처리
			bIsSet = true;
			mStock.secondPartsSetFly = null;

			// Same check over pairs 4-5, 5-6 and 6-7, covering slots 4 to 7.
			for (int i = 4; i < 7; ++i)
			{
				Item item1 = mStock.parts[i + 0];
				Item item2 = mStock.parts[i + 1];
				
				if (null == item1) { bIsSet = false; break; }
				if (null == item2) { bIsSet = false; break; }
				
				if (item1.stock.flyweight.ItemSetFly != item2.stock.flyweight.ItemSetFly)
				{
					bIsSet = false;
					break;
				}
			}
			
			if (bIsSet)
			{
				Item item = mStock.parts[4];
				mStock.secondPartsSetFly = item.stock.flyweight.ItemSetFly;
			}
		}
		
#region Util
		private static void Link(ref Stock stock)
		{
			stock.flyweight = null;
			// A failed lookup returns without logging, unlike FindItem.
			if (!Flyweight.Vehicle.POOL.Get(stock.ID, out stock.flyweight))
				return;
		}

		private static void FindItem(string ID, out Flyweight.Item flyweight)
		{
			flyweight = null;
			// A null or empty ID skips the pool lookup and leaves flyweight null without logging.
			if (null == ID || 0 == ID.Length)
				return;

			if (!Flyweight.Item.POOL.Get(ID, out flyweight))
				Dev.Log.Error("cannot find item ["+ID+"]");
		}
#endregion
	}
}
