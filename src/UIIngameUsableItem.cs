/*
 * Shows one equipped usable item as a HUD sprite and animates it whenever that item's ability
 * runs. Open keeps the object only if the item ID is in IngameAttb's UsableItems and has an item
 * flyweight. It then sets the sprite and attaches the item's ability to the player FX holder.
 * OnEvent matches PlayerAbilityExecuted by flyweight. It plays a tween that returns to place while
 * uses remain, and a fade-out tween otherwise. Tweens return to the position and scale recorded in
 * Start.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class UIIngameUsableItem : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Set by Open, and compared by reference against each executed ability's root content.
		/// </summary>
		Content.Flyweight.Item itemFly;
		UIIngameUsableItemCon.TweenParam tweenParam;
		Vector3 initialPos;
		Vector3 initialScale;

		public void Awake()
		{
			PlayerAbilityExecuted.Register(this);
		}

		public void Start()
		{
			initialPos = this.transform.localPosition;
			initialScale = this.transform.localScale;
		}

		public void OnDestroy()
		{
			PlayerAbilityExecuted.Unregister(this);
		}

		public void Open(string myItemID, UIIngameUsableItemCon.TweenParam param)
		{
			var sprite = this.gameObject.GetComponent<UISprite>();
			Evaluation.ASSERT(sprite);
			if(null == sprite ) {
				GameObject.Destroy(this.gameObject);
				return;
			}

			tweenParam = param;

			// aborted becomes true when myItemID is found in UsableItems, which keeps the object.
			// A null list or a list without the ID destroys it.
			bool aborted = false;
			if( null != MonoSingletonUndyingPassive<IngameAttb>.INST.UsableItems )
			{
				foreach( var id in MonoSingletonUndyingPassive<IngameAttb>.INST.UsableItems )
				{
					if( id == myItemID )
					{
						aborted = true;
						break;
					}
				}
			}

			if( !aborted )
			{
				GameObject.Destroy(this.gameObject);
				return;
			}

			if( !Content.Flyweight.Item.POOL.Get(myItemID, out itemFly) )
			{
				Dev.Log.Error("[DC] Cannot find Usable Item : " + myItemID);
				GameObject.Destroy(this.gameObject);
				return;
			}

			sprite.spriteName = itemFly.ID;
			PlayerAbilityWrapper.Add(itemFly, PlayerGeometryFXHolder.Inst.gameObject);
		}

		public void OnEvent(IEvent iEvent)
		{
			var playerAbilityExcuted = iEvent as PlayerAbilityExecuted;

			if( null != playerAbilityExcuted )
			{
				// Abilities from other items fall through because their root content is a
				// different flyweight.
				if( playerAbilityExcuted.ability.iRootContent == this.itemFly )
				{
					// A usableCount above 0 means uses remain, so the icon pops up and returns. At
					// 0 it pops up and fades out.
					if( 0 < playerAbilityExcuted.ability.usableCount ) //if passive usable item
					{
						TweenPlayAndReturn();
					}
					else // if active usable item
					{
						TweenPlayAndDestroy();
					}
				}
			}
		}

		private void TweenPlayAndReturn()
		{
			this.gameObject.SetActive(true);

			var sprite = this.gameObject.GetComponent<UISprite>();
			Evaluation.ASSERT(sprite);

			// Tweens are added only when no TweenPosition exists yet, so repeated plays don't
			// stack duplicate tween components.
			if( null == this.gameObject.GetComponent<TweenPosition>() )
			{
				// The rise is measured in sprite heights. A 40-pixel sprite with fadeInDist 2
				// rises to 80 local units.
				var upPosition = new Vector3(0, sprite.height * tweenParam.fadeInDist, 0);
				var enlargedScale = Vector3.one * 1.2f;

				var openTween = this.gameObject.AddComponent<TweenPosition>();
				openTween.to = upPosition;
				openTween.duration = tweenParam.fadeInSec;
				openTween.animationCurve = tweenParam.fadeInCurve;
				
				var openScaleTween = this.gameObject.AddComponent<TweenScale>();
				openScaleTween.from = initialScale;
				openScaleTween.to = enlargedScale;
				openScaleTween.duration = tweenParam.fadeInSec;
				openScaleTween.animationCurve = tweenParam.fadeInCurve;
				
				// Delayed by staySec so the icon holds its raised, enlarged pose before sliding
				// back to initialPos.
				var closeTween = this.gameObject.AddComponent<TweenPosition>();
				closeTween.from = upPosition;
				closeTween.to = initialPos;
				closeTween.delay = tweenParam.staySec;
				closeTween.duration = tweenParam.fadeOutSec;
				closeTween.animationCurve = tweenParam.fadeOutCurve;
				
				var closeScaleTween = this.gameObject.AddComponent<TweenScale>();
				closeScaleTween.from = enlargedScale;
				closeScaleTween.to = initialScale;
				closeScaleTween.delay = tweenParam.staySec;
				closeScaleTween.duration = tweenParam.fadeOutSec;
				closeScaleTween.animationCurve = tweenParam.fadeOutCurve;
			}
				
			// A TweenPlayAll with resetToBegin is added on every play, so each trigger restarts
			// the sequence from its beginning.
			var tween = this.gameObject.AddComponent<TweenPlayAll>();
			tween.resetToBegin = true;
			tween.destroyTween = true;
		}

		private void TweenPlayAndDestroy()
		{
			this.gameObject.SetActive(true);
			
			var sprite = this.gameObject.GetComponent<UISprite>();
			Evaluation.ASSERT(sprite);
			
			if( null == this.gameObject.GetComponent<TweenPosition>() )
			{
				var upPosition = new Vector3(0, sprite.height * tweenParam.fadeInDist, 0);
				var enlargedScale = Vector3.one * tweenParam.fadeInScale;
				
				var openTween = this.gameObject.AddComponent<TweenPosition>();
				openTween.to = upPosition;
				openTween.duration = tweenParam.fadeInSec;
				openTween.animationCurve = tweenParam.fadeInCurve;
				
				var openScaleTween = this.gameObject.AddComponent<TweenScale>();
				openScaleTween.from = initialScale;
				openScaleTween.to   = enlargedScale;
				openScaleTween.duration = tweenParam.fadeOutSec;
				openScaleTween.animationCurve = tweenParam.fadeInCurve;
				
				// Instead of moving back, this variant fades alpha from 1 to 0 after staySec.
				var closeTween = this.gameObject.AddComponent<TweenAlpha>();
				closeTween.from = 1f;
				closeTween.to   = 0f;
				closeTween.delay = tweenParam.staySec;
				closeTween.duration = tweenParam.fadeOutSec;
				closeTween.animationCurve = tweenParam.fadeOutCurve;
			}
			
			var tween = this.gameObject.AddComponent<TweenPlayAll>();
			// When the tweens finish, AllDone deactivates the object. The next matching event
			// reactivates it at the top of the tween method.
			tween.onFinished = AllDone;
			tween.resetToBegin = true;
			tween.destroyTween = true;
		}

		private void AllDone()
		{
			this.gameObject.SetActive(false);
		}
	}

}
