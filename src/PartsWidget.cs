/*
 * One row of the parts list. OnChangedContent binds an Item and shows its icon, upgrade level and
 * stack count, and Init blanks the row. The baseSelect sprite marks a row whose GID equals
 * BaseParts, and matSelect marks one matching MatParts or Enhancement. Clicking the icon puts an
 * Additive item in Enhancement. Any other item becomes BaseParts when that is empty, or MatParts
 * when it differs from the base. Each click then sends a GarageParts Select TradeEvent.
 */
using Flyweight = RALNEZO.Content.Flyweight;
using UnityEngine;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class PartsWidget : PartsBase 
	{
		public UILabel upgradeCount;         // 파츠 강화 수치
		public UILabel count;				 // 수량
		public UISprite baseSelect;			 // 베이스 파츠에 선택되있는 파츠
		public UISprite matSelect;			 // 재료 파츠에 선택되 있는 파츠
		public UISprite icon;                // 파츠 아이콘 이미지

		private IContent iContent;

		public IContent IContent
		{
			get
			{
				return iContent;
			}
		}

		/// <summary>
		/// Reads and writes the marker sprite's enabled flag; with no sprite assigned, it reads
		/// false and ignores writes.
		/// </summary>
		public bool BaseSelect
		{
			get
			{
				if( null == baseSelect )
					return false;

				return baseSelect.enabled;
			}
			set
			{
				if( null != baseSelect )
					baseSelect.enabled = value;
			}
		}

		public bool MatSelect
		{
			get
			{
				if( null == matSelect )
					return false;

				return matSelect.enabled;
			}
			set
			{
				if( null != matSelect )
					matSelect.enabled = value;
			}
		}

		private void Awake()
		{
			Evaluation.ASSERT( baseSelect );
			Evaluation.ASSERT( matSelect );
			Evaluation.ASSERT( count );

			// The icon's NGUI click is routed to the OnClick overload that takes a GameObject.
			UIEventListener.Get( icon.gameObject ).onClick += OnClick;
		}

		private void OnDestroy()
		{
			if( null != upgradeCount )
				upgradeCount = null;

			if( null != baseSelect )
				baseSelect = null;

			if( null != matSelect )
				matSelect = null;

			if( null != count )
				count = null;

			UIEventListener.Get( icon.gameObject ).onClick -= OnClick;
		}

		public void Init()
		{
			iContent = null;

			BaseSelect = false;
			MatSelect = false;

			if( null != upgradeCount )
			{
				upgradeCount.text = string.Empty;
			}

			if( null != icon )
			{
				icon.spriteName = string.Empty;
			}

			if( null != count )
			{
				count.text = string.Empty;
			}
		}

		public void OnChangedContent( IContent icontent )
		{
			iContent = icontent;

			BaseSelect = false;
			MatSelect  = false;

			// Null content leaves the previous icon and labels in place; Init is what blanks them.
			if( null == iContent )
				return;

			gameObject.SetActive( true );

			Item item = iContent as Item;

			icon.spriteName = item.stock.flyweight.IconImage;

			if( null != upgradeCount )
			{
				if( Flyweight.Item.Type.Additive != item.stock.flyweight.type )
				{
					upgradeCount.text = string.Format( "+{0}", item.stock.upgrade );
				}
				else
				{
					upgradeCount.text = string.Empty;
				}
			}

			if( null != count )
			{
				// Stack counts above 1 are shown; a single item shows no number.
				count.text = ( 1 < item.stock.stack ) ? item.stock.stack.ToString() : string.Empty;
			}

			if( null != BaseParts )
			{
				if( item.stock.GID == BaseParts.stock.GID )
					BaseSelect = true;
			}

			if( null != MatParts )
			{
				if( item.stock.GID == MatParts.stock.GID )
					MatSelect = true;
			}

			if( null != Enhancement )
			{
				if( item.stock.GID == Enhancement.stock.GID )
					MatSelect = true;
			}
		}

		public void OnClick()
		{

		}

		/// <summary>
		/// 파츠 위젯 클릭 시
		/// </summary>
		/// <param name="go"></param>
		public void OnClick( GameObject go )
		{
			if( null == iContent )
				return;

			Item item = iContent as Item;

			// Additive parts always go to Enhancement. Otherwise the first click sets the base,
			// and a click on a different part sets or replaces the material. Clicking the base
			// part again changes nothing but still sends Select.
			if( Flyweight.Item.Type.Additive == item.stock.flyweight.type )
			{
				Enhancement = item;
			}
			else if( null == BaseParts )
			{
				BaseParts = item;
			}
			else if( BaseParts.stock.GID != item.stock.GID )
			{
				MatParts = item;
			}
			
			// Select is sent even when no field changed, so listeners refresh their marks and
			// labels for the clicked part.
			TradeEvent evt = TradeEvent.Instance();
			evt.page     = Define.AbilityPage.GarageParts;
			evt.action   = Define.TradeAction.Select;
			evt.iContent = iContent;

			evt.Execute();
		}
	}
}
