/*
 * Shows friendship-point progress toward a gift box as a percentage label and a fill sprite, and
 * lets the player open the box once points reach 100. A click asks for confirmation and sends a
 * buy request. The response's reward JSON becomes an icon name and amount, which go to
 * FriendShipGiftBox. Points are redrawn on every MyAccount content change; the label is hidden
 * while the shop's vehicle view is open and shown again when a lobby panel closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RALNEZO
{
	public class FriendShipGift : MonoBehaviour, EventManager.IHandler
	{
		public UISprite sliderSprite;
		public UILabel label;

		private BoxCollider	boxColl;
		private void Awake()
		{
			boxColl = GetComponent<BoxCollider>();
			Evaluation.ASSERT(boxColl);

			Evaluation.ASSERT(label);
			Evaluation.ASSERT(sliderSprite);

			ContentChanged.Register(this);

			// gift box을 위해 추가
			BuyFriendPointItemRes.Register(this);
			
			ShopButtonEvent.Register(this);
			LobbyButtonEvent.Register(this);

			// When the "FriendShipPoint" property is false the object deactivates itself, but the
			// points are still computed below.
			if(false == BinaryProperty.GetBool("FriendShipPoint"))
				gameObject.SetActive(false);

			PointChecker();
		}

		private void OnDestroy()
		{
			ContentChanged.Unregister(this);
			BuyFriendPointItemRes.Unregister(this);
			
			ShopButtonEvent.Unregister(this);
			LobbyButtonEvent.Unregister(this);

			boxColl = null;
			label = null;
			sliderSprite = null;
		}

		public void OnEvent(IEvent iEvent)
		{
			if(iEvent.GetType() == typeof(ContentChanged))
			{
				ContentChanged evt = iEvent as ContentChanged;
				if(evt.contents != Define.Contents.MyAccount)
					return;	

				PointChecker();
			}
			else if(iEvent.GetType() == typeof(BuyFriendPointItemRes))
			{
				ResPacket(iEvent as BuyFriendPointItemRes);
			}
			else if(iEvent is ShopButtonEvent)
			{
				ShopButtonEvent evt = iEvent as ShopButtonEvent;

				if (evt.action == Define.ShopAction.OpenVehicles)
				{
					if(true == label.enabled)
						label.enabled = false;
				}
			}
			else if(iEvent is LobbyButtonEvent)
			{
				LobbyButtonEvent evt = iEvent as LobbyButtonEvent;

				if(evt.action == Define.LobbyAction.ClosePanel)
				{
					if(false == label.enabled)
						label.enabled = true;
				}
			}
		}

		/// <summary>
		/// Reached only while the collider is enabled, that is at 100 points or more; confirming
		/// sends the buy request.
		/// </summary>
		void OnClick()
		{
			RALNEZO.Content.Instance.Localize title = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			RALNEZO.Content.Instance.Localize description = RALNEZO.Content.Flyweight.Localize.POOL.Create("do_you_want_open_the_giftBox");
			MessageBox.Open(title.ToString(), description.ToString(), delegate(){ OpenGiftBox(); } , MessageBox.Type.Message);
		}

		private void OpenGiftBox()
		{
			RALNEZO.Network.Proxy.Send(BuyFriendPointItemReq.Instance(), false);
		}

		void ResPacket(BuyFriendPointItemRes packet)
		{
			// Failed responses show nothing.
			if(packet.errorcode != 0)
				return;

			// Only the first entry of packet.item is read. Its rewardstr is a JSON object, and its
			// "rewardtype" decides which other keys hold the icon and amount.
			var items = JsonWrapper.Deserialize<Dictionary<string, object>>(packet.item[0].rewardstr);

			object objectType;
			if(false == items.TryGetValue("rewardtype", out objectType))
			{
				Evaluation.ASSERT(false, "BuyFriendPointItemRes check..");
				return;
			}

			int rewardType = System.Convert.ToInt32(objectType);
		
			string iconName = string.Empty;
			int amount = 0;
			// Types 0, 3 and 4 use fixed icons with the stamina, mito or cash value. For type 1,
			// e.g. id "A" with stack 3 gives iconName "A" and amount 3, and the user's items are
			// also requested again.
			if(rewardType == 0) // vigor
			{
				Evaluation.ASSERT(items["stamina"]);
				iconName = "03BigIcon_Life";
				amount = System.Convert.ToInt32(items["stamina"]);
			}
			else if(rewardType == 1) // item
			{
				Evaluation.ASSERT(items["id"]);
				Evaluation.ASSERT(items["stack"]);
					
				iconName = System.Convert.ToString(items["id"]);
				amount = System.Convert.ToInt32(items["stack"]);
				RALNEZO.Network.Proxy.Send(UserItemReq.Instance(), false);
			}
			else if(rewardType == 2) // vehicle
			{
				Evaluation.ASSERT(items["id"]);
				Evaluation.ASSERT(items["level"]);

				iconName = System.Convert.ToString(items["id"]);
				amount = System.Convert.ToInt32(items["level"]);
				// Vehicle rewards use the level as the amount and request the owned car list
				// again.
				RALNEZO.Content.Instance.MyAccount.Inst.ReqOwnedCarList();
			}
			else if(rewardType == 3)
			{
				Evaluation.ASSERT(items["mito"]);
				iconName = "02BigIcon_Mito";
				amount = System.Convert.ToInt32(items["mito"]);
			}
			else if(rewardType == 4)
			{
				Evaluation.ASSERT(items["cash"]);
				iconName = "01BigIcon_Cash";
				amount = System.Convert.ToInt32(items["cash"]);
			}
			else
			{
				// Any rewardtype outside 0 to 4 asserts and returns before the gift box opens.
				Evaluation.ASSERT(false, "BuyFriendPointItemRes Unknown type");
				return;
			}

			FriendShipGiftBox.Inst.Open(rewardType, iconName, amount);
		}
		void PointChecker()
		{
			int point = (int)RALNEZO.Content.Instance.MyAccount.Inst.stock.friendpoint;
			// e.g. 73 points give "73%", fill 0.73 and a disabled collider. 150 points are capped
			// to 100, giving "100%", a full fill and a clickable box.
			point = Mathf.Min(point, 100);
			
			label.text = point + "%";
			sliderSprite.fillAmount = point / 100.0f;
			boxColl.enabled = (100 <= point);
		}
	}
}
