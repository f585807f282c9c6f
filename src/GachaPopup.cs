/*
 * Builds the gacha result popup from a prefab and fills it from server results. Packet handles a
 * GachaCarRes: it ignores errors, fills either the single-result view or the ten-result grid, and
 * picks the sound effect type. SetMachinePopup opens the popup when a GachaMachineEvent reports
 * that the machine animation stopped or failed. It chooses the view by slot count and plays the
 * stored effect type. The ten-result grid reuses slots made once up front and reveals them one at
 * a time in random order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RALNEZO;

namespace RALNEZO
{
	public class GachaPopup : IGacha, EventManager.IHandler
	{
		private GameObject popup;
		private Transform mainPopup;
		
		private GachaPopupChild popupChild;

		private GameObject onePopupImg;
		private List<GameObject> gachaTenList;
		private Effect popupSFX;
		private Define.EffectType type;
		private AssetRequest assetRequest;
		private Int32 itemCount;
		
		private void Awake()
		{
			GachaMachineEvent.Register(this);
			GachaCarRes.Register(this);
		
			this.CreateGachaPopup();
		}
		
		private void OnDestroy()
		{
			GachaMachineEvent.Unregister(this);
			GachaCarRes.Unregister(this);
			
			if (null != this.popupSFX)
			{
				this.popupSFX.Stop();
				this.popupSFX = null;
			}
			
			this.popup = null;
			
			if (this.gachaTenList != null)
			{
				this.gachaTenList.Clear();
				this.gachaTenList = null;
			}
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent as GachaCarRes != null)
			{
				Packet(iEvent as GachaCarRes);
			}
			else if (iEvent as GachaMachineEvent != null)
			{
				SetMachinePopup(iEvent as GachaMachineEvent);
			}
		}
		
		private void CreateGachaPopup()
		{		
			string path = "UI/UIETC/Popup/GachaPopUpPanel.prefab";
			var loader = MonoSingletonUndying<Loader>.Inst;
			// The UIETC resources must already be loaded; on a miss the method logs and returns,
			// leaving popup and every cached reference null.
			var prefab = loader.GetLoadedResource<GameObject>("UIETC", path);
			
			if (null == prefab)
			{
				Dev.Log.Error("[DC] failed to find popup prefab");
				return;
			}
			
			this.popup = NGUITools.AddChild(gameObject, prefab);
			this.popup.name = "GachaPopUpPanel";
				
			this.popupChild= popup.GetComponent<GachaPopupChild>();
			
			this.onePopupImg = this.popupChild.oneGacha.gameObject;
			this.mainPopup = popupChild.popupOnceRoot;
			
			// Slots are made before the popup is hidden, so CreateTenPopup mostly refills existing
			// slots instead of instantiating new ones.
			this.GachaTenPopupPool();
			this.popup.SetActive(false);
		}
		
		private void GachaTenPopupPool()
		{
			this.gachaTenList = new List<GameObject>();
			
			// Eleven slots are made up front; CreateTenPopup appends more when a result holds more
			// entries than the pool.
			for (Int32 i = 0; i < 11; i++)
			{
				this.gachaTenList.Add(
					NGUITools.AddChild(popupChild.tenGrid.gameObject, popupChild.tenSlotGacha));
			}
		}
		
		private void SetMachinePopup(GachaMachineEvent evt)
		{
			// Only these two actions open the popup; every other machine action is ignored here.
			if (evt.action == Define.GachaMachineAction.AnimaitonStop ||
				evt.action == Define.GachaMachineAction.FailedPopup)
			{
				this.SetPopup(evt.count, evt.mitoRenewTime);
			}
		}
		
		private void SetPopup(Int32 popupSlotCount, String mitoRenewTime)
		{
			// The tween restarts from its first frame on every open; the failure view turns it
			// back off below.
			this.popupChild.tween.ResetToBeginning();
			this.popupChild.tween.enabled = true;
			
			// Hides whichever root was shown last before mainPopup is switched, so only one root
			// is visible.
			this.mainPopup.gameObject.SetActive(false);
			
			if (popupSlotCount == 1)
			{
				this.mainPopup = this.popupChild.popupOnceRoot;
				// type was set by the last handled GachaCarRes, so the sound matches the result
				// shown; before any result it holds its default.
				this.PlayPopupSound(this.type);
			}
			else if (popupSlotCount == 10)
			{
				this.mainPopup = this.popupChild.popupTenRoot;
				this.popupChild.okButton.SetActive(false);
				// Started by name so that Packet can stop a running reveal with StopCoroutine
				// using the same name; Unity stops a coroutine started by string only that way.
				this.StartCoroutine("SetTenPopupEffect");
				this.PlayPopupSound(this.type);
			}
			else //fail
			{
				// Any count other than 1 or 10, zero included, shows the failure view, with the
				// time left until the Mito gacha reset put in place of <Etc>.
				var localize = RALNEZO.Content.Flyweight.Localize.POOL.Create("Time_left_until_the_Mito_Gacha_reset");
					localize.Set("<Etc>", mitoRenewTime);
				this.mainPopup = this.popupChild.failedRoot;
				this.popupChild.tween.enabled = false;
				this.popupChild.failedText.text = localize.ToString();
			}
			
			this.popup.SetActive(true);
			this.mainPopup.gameObject.SetActive(true);
		}
		
		private void Packet(GachaCarRes evt)
		{
			// A nonzero error code leaves the popup untouched.
			if (0L != evt.errorcode)
			{
				return;
			}
			
			// Hidden first because CreateOncePopup may switch onePopupImg between the car texture
			// and the item sprite.
			onePopupImg.SetActive(false);
			
			if (evt.gachatype == 1L ||
				evt.gachatype == 0L)
			{
				this.CreateOncePopup(evt);
			}
			else if (evt.gachatype == 10L)
			{
				// Every pooled slot is hidden so the reveal shows only those refilled for this
				// result; a reveal still running from an earlier result is stopped first.
				NGUITools.SetActiveChildren(popupChild.tenGrid.gameObject, false);
				if (popupChild.tenGrid.childCount != 0)
				{
					base.StopCoroutine("SetTenPopupEffect");
				}
				this.CreateTenPopup(evt);
			}
		}
		
		private void CreateOncePopup(GachaCarRes evt)
		{
			this.popupChild.facebookOne.SetActive(false);
			
			// Cars take precedence: with any new car the first one is shown, otherwise the first
			// new item; further entries are not shown in this view.
			if (evt.newcar.Count != 0)
			{
				GachaCarRes.Newcar newcar = evt.newcar[0];
				
				this.onePopupImg = popupChild.oneGacha.gameObject;
				
				int level = (int)newcar.level;
				
				RALNEZO.Content.Flyweight.Vehicle vehicle;
				if (RALNEZO.Content.Flyweight.Vehicle.POOL.Get(newcar.id, out vehicle))
				{					
					popupChild.oneName.text = vehicle.Name;
					popupChild.oneMark.enabled = true;
					popupChild.oneMark.spriteName = 
						RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(level, true);
					

					Utility.VehicleIconAssetLoadAsync(newcar.id, popupChild.oneGacha, Color.white);
					// A grade level of 81 or above also turns on the extra one-result button
					// object.
					if (81 <= level)
					{
						popupChild.facebookOne.SetActive(true);
					}
					
					this.PopupSound(level, true);
				}
			}
			else
			{
				GachaCarRes.Newitem newitem = evt.newitem[0];
			
				this.onePopupImg = popupChild.oneItem.gameObject;

				RALNEZO.Content.Flyweight.Item item;
				if (RALNEZO.Content.Flyweight.Item.POOL.Get(newitem.id, out item))
				{
					popupChild.oneName.text = item.Name;
					UISprite itemSprite = this.onePopupImg.GetComponent<UISprite>();
					itemSprite.spriteName = newitem.id;
					popupChild.oneMark.enabled = false;
					
					this.PopupSound(item.Class, false);
				}
			}

			this.onePopupImg.SetActive(true);
		}
		
		/// <summary>
		/// Only records the effect type for SetPopup to play. For cars, a level of 41 or below is
		/// normal, exactly 61 is rare and exactly 81 is super rare; any other level, such as 50 or
		/// 70, leaves type as it was. For items, class 3 is rare and any other class is normal.
		/// </summary>
		private void PopupSound(Int32 level, Boolean isGacha)
		{
			if (isGacha)
			{		
				if (level <= 41)
				{
					this.type = Define.EffectType.GACHA_NORMAL;
				}
				else if (level == 61)
				{
					this.type = Define.EffectType.GACHA_RARE;
				}
				else if (level == 81)
				{
					this.type = Define.EffectType.GACHA_SUPERRARE;
				}
			}
			else
			{
				this.type = level == 3 ? 
							Define.EffectType.GACHA_ITEM_RARE :
							Define.EffectType.GACHA_ITEM_NORMAL;
			}
		}
		
		private void PlayPopupSound(Define.EffectType type)
		{
			// Stops and releases the previous effect, so opening the popup again does not layer
			// sounds.
			this.StopPopupSound();
			
			this.popupSFX = MonoSingleton<FXManager>.Inst.Create(type);
			
			// The effect is attached at the root of this transform and follows it.
			EffectInput input = new EffectInput();
			{
				input.Init();
				
				input.owner.Target = this.transform;
				input.location	= Define.Attachement.Root;
				input.managed	= true;
				input.followOwner = true;
			}
					
			this.popupSFX.Open(input);
			this.popupSFX.Play();
		}
		
		private void StopPopupSound()
		{
			if (null == this.popupSFX)
			{
				return;
			}
			
			this.popupSFX.Stop();
			MonoSingleton<FXManager>.Inst.Release(this.popupSFX);
		}
		
		/// <summary>
		/// Reveals slots one by one every 0.3 s in shuffled order, using the two-digit names from
		/// CreateTenPopup, then shows OK. Only the itemCount named slots are looked up, so the pool's
		/// spare slots stay hidden.
		/// </summary>
		private IEnumerator SetTenPopupEffect()
		{
			var tenGrid = popupChild.tenGrid;
			
			var grid = tenGrid.GetComponent<UIGrid>();
			for (Int32 i = 0; i < this.itemCount; ++i)
			{	
				yield return new WaitForSeconds(0.3f);
				var child = tenGrid.FindChild(string.Format("{0:D2}", i));
				child.gameObject.SetActive(true);
				grid.Reposition();
			}
			
			popupChild.okButton.SetActive(true);
		}
		
		private void CreateTenPopup(GachaCarRes evt)
		{
			// A multi-result draw always sets the super rare effect type, whatever grades were
			// drawn.
			this.PopupSound(81, true);
			
			List<Int32> sortList = new List<Int32>();
			// itemCount sizes both the shuffled name list and the reveal loop in
			// SetTenPopupEffect.
			this.itemCount = evt.newcar.Count + evt.newitem.Count;
			this.GachaRandomSort(sortList);

			Int32 poolCount = 0;
			GameObject slotItem = null;
			
			popupChild.facebookTen.SetActive(false);
			// Items fill pool positions first and cars continue from the same poolCount. With 3
			// items and 7 cars, positions 0-2 hold items and 3-9 hold cars, and each slot takes
			// the two-digit name at sortList[poolCount].
			foreach (GachaCarRes.Newitem item in evt.newitem)
			{
				// Grows the pool by one when poolCount passes its last index, such as a twelfth
				// entry with 11 slots.
				if (this.gachaTenList.Count - 1 < poolCount)
				{
					this.gachaTenList.Add(
						NGUITools.AddChild(popupChild.tenGrid.gameObject, popupChild.tenSlotGacha));
				}

				slotItem = this.gachaTenList[poolCount];
				slotItem.name = string.Format("{0:D2}", sortList[poolCount]) ;
				
				GachaChild gachaChild = slotItem.transform.GetComponent<GachaChild>();
				
				gachaChild.item.SetActive(true);
				gachaChild.gacha.SetActive(false);
				gachaChild.imgItem.spriteName = item.id;
				gachaChild.mark.enabled = false;
				
				RALNEZO.Content.Flyweight.Item itemRow;
				if (RALNEZO.Content.Flyweight.Item.POOL.Get(item.id, out itemRow))
				{
					gachaChild.uiName.text = itemRow.Name;
				}
				
				++poolCount;
			}
			
			foreach (GachaCarRes.Newcar newcar in evt.newcar)
			{
				if (this.gachaTenList.Count - 1 < poolCount)
				{
					this.gachaTenList.Add(
						NGUITools.AddChild(popupChild.tenGrid.gameObject, popupChild.tenSlotGacha));
				}
				
				int level = (int)newcar.level;

				slotItem = this.gachaTenList[poolCount];
				slotItem.name = string.Format("{0:D2}", sortList[poolCount]);
				
				GachaChild gachaChild = slotItem.transform.GetComponent<GachaChild>();

				gachaChild.gacha.SetActive(true);
				gachaChild.item.SetActive(false);
				gachaChild.mark.enabled = true;
				gachaChild.mark.spriteName = RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(level, true);
				
				// Any car at grade 81 or above turns on the ten-result extra button object.
				if (81 <= level)
				{
					popupChild.facebookTen.SetActive(true);
				}
				
				Utility.VehicleIconAssetLoadAsync(newcar.id, gachaChild.imgGacha, Color.white);

				RALNEZO.Content.Flyweight.Vehicle vehicle;
				if (RALNEZO.Content.Flyweight.Vehicle.POOL.Get(newcar.id, out vehicle))
				{
					gachaChild.uiName.text = vehicle.Name;
				}
				
				++poolCount;
			}
		}
		
		/// <summary>
		/// Fills sortList with 0 to itemCount-1 and shuffles it in place by Fisher-Yates: each step
		/// swaps position n with a random position from 0 to n. For itemCount 3, if Next returns 0
		/// both times, [0,1,2] becomes [2,1,0] and then [1,2,0].
		/// </summary>
		private void GachaRandomSort(List<Int32> sortList)
		{
			for (int i = 0 ; i < this.itemCount; ++i) 
			{
				sortList.Add(i);
			}
			
			System.Random random = new System.Random();
			
			int n = sortList.Count;
			while (n > 1)
			{
				n--;
				int k = random.Next(n + 1);
				int value = sortList[k];
				sortList[k] = sortList[n];
				sortList[n] = value;
			}
		}
	}
}
