/*
 * Base widget for one reward milestone: a target count, a preview of the gift and a claim button.
 * Awake wires the button and hides the widget; Open fills it in and shows it. A click calls
 * TryGetReward with the target count. The base version does nothing, and subclasses override it to
 * send their own claim request.
 */
using UnityEngine;

namespace RALNEZO
{
	public class IFriendReward : MonoBehaviour
	{
		public UILabel lbTargetCount;
		public GameObject btnGetButton;

		public GameObject itemRoot;
		public UILabel itemName;
		public UISprite itemIcon;
		public UILabel itemCount;

		public GameObject vehicleRoot;
		public UILabel vehicleName;
		public UITexture vehicleIcon;
		public UISprite vehicleGradeIcon;
		public UILabel vehicleCount;

		public long targetCount;
		public bool rewarded;
		public Gift gift;

		protected virtual void TryGetReward(long count)
		{
		}
		protected virtual void Awake()
		{
			Evaluation.ASSERT(lbTargetCount);
			Evaluation.ASSERT(btnGetButton);
			
			Evaluation.ASSERT(itemRoot);
			Evaluation.ASSERT(itemName);
			Evaluation.ASSERT(itemIcon);
			
			Evaluation.ASSERT(vehicleRoot);
			Evaluation.ASSERT(vehicleName);
			Evaluation.ASSERT(vehicleIcon);
			
			// The button stays hidden until Open decides whether the milestone is still claimable.
			btnGetButton.SetActive(false);
			UIEventListener.Get(btnGetButton).onClick += OnClick;
			
			// The widget stays inactive until Open is called.
			gameObject.SetActive(false);
		}
		protected virtual void OnEnable()
		{
			Dev.Log.Normal("");	
		}
		protected virtual void OnDisable()
		{
			Dev.Log.Normal("");	
		}
		protected virtual void OnDestroy()
		{
			if(null != btnGetButton)
				UIEventListener.Get(btnGetButton).onClick -= OnClick;
		}
		public virtual void Open(long _targetCount, long _curCount, bool _rewarded, Gift _gift)
		{
			targetCount = _targetCount;
			rewarded = _rewarded;
			gift = _gift;

			lbTargetCount.text = targetCount.ToString();
			SetGiftInfo(gift);

			// An already claimed milestone shows no button; otherwise the button appears and its
			// state follows the current count.
			if(true == rewarded)
				btnGetButton.SetActive(false);
			else
			{
				btnGetButton.SetActive(true);
				UpdateButton(_curCount);
			}

			gameObject.SetActive(true);
		}
		
		public void OnClick(GameObject go)
		{
			TryGetReward(targetCount);
		}

		/// <summary>
		/// e.g. target 10 with current 7 greys the sprite to 100/255 and disables the collider so
		/// clicks are ignored; a current count of 10 or more makes it white and clickable.
		/// </summary>
		private void UpdateButton(long curCount)
		{
			bool canGet = targetCount <= curCount;
			UISprite sprite = btnGetButton.GetComponent<UISprite>();
			if(null != sprite)
				sprite.color = (true == canGet)? Color.white : new Color(100.0f/255.0f, 100.0f/255.0f,100.0f/255.0f);
			BoxCollider collider = btnGetButton.GetComponent<BoxCollider>();
			if(null != collider)
				collider.enabled = canGet;
		}
		private void SetGiftInfo(Gift gift)
		{
			// Both roots start hidden, so an unknown content type, or an id missing from its pool,
			// leaves neither shown.
			itemRoot.gameObject.SetActive(false);
			vehicleRoot.gameObject.SetActive(false);
			
			switch(gift.content)
			{
			case Define.Contents.Vehicle:
			{
				RALNEZO.Content.Flyweight.Vehicle vehicle;
				if(false == RALNEZO.Content.Flyweight.Vehicle.POOL.Get(gift.id, out vehicle))
					return;
				
				vehicleRoot.gameObject.SetActive(true);
				vehicleName.text = vehicle.Name;
				Utility.VehicleIconAssetLoadAsync(vehicle.ID, vehicleIcon, Color.white);
				if(null != vehicleGradeIcon)
					vehicleGradeIcon.spriteName = RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(gift.value, true);
				if(null != vehicleCount)
					vehicleCount.text = "X " + 1;
			}
			break;
			case Define.Contents.Item:
			{
				RALNEZO.Content.Flyweight.Item item;
				if(false == RALNEZO.Content.Flyweight.Item.POOL.Get(gift.id, out item))
					return;
				
				itemRoot.gameObject.SetActive(true);
				itemName.text = item.Name;
				if(null != itemCount)
					itemCount.text = "X " + gift.value.Thousand();
				itemIcon.spriteName = item.ID;
			}
			break;
			case Define.Contents.Stamina:
				itemRoot.gameObject.SetActive(true);
				itemName.text = "Ruby";
				itemIcon.spriteName = "03BigIcon_Life";
				if(null != itemCount)
					itemCount.text = gift.value.Thousand();
				break;
			case Define.Contents.Cash:
				itemRoot.gameObject.SetActive(true);
				itemName.text = "Cash";
				itemIcon.spriteName = "01BigIcon_Cash";
				if(null != itemCount)
					itemCount.text = gift.value.Thousand();
				break;

			case Define.Contents.Mito:
				itemRoot.gameObject.SetActive(true);
				itemName.text = "Mito";
				itemIcon.spriteName = "02BigIcon_Mito";
				if(null != itemCount)
					itemCount.text = gift.value.Thousand();
				break;
			default:
				// Unhandled content types only put the gift id in the name label, with both roots
				// still hidden.
				itemName.text = gift.id.ToString();
				break;
			}
		}
	}
}
