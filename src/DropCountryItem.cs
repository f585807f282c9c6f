/*
 * A single row of the country drop-down that shows one ServiceCountry's name and flag and passes
 * NGUI click and select messages to callbacks its owner sets. Set reads the country's fields, so
 * it needs a non-null country. Empty clears the row only when both widgets are assigned. A click
 * on a row that was never set passes null.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
	public class DropCountryItem : MonoBehaviour
	{
		/**
		 * public members
		 **/
		public Action<RALNEZO.Content.Flyweight.ServiceCountry>	onClick;
		public Action<GameObject, bool>						onSelect;

		public UILabel		nationName;
		public UISprite		nationFlag;

		/**
		 * private members
		 **/
		private RALNEZO.Content.Flyweight.ServiceCountry			nation;

		/// <summary>
		/// Empty string until Set has been called.
		/// </summary>
		public string Value { get { return nation == null ? string.Empty : nation.Name; } }
		
		public void Set( RALNEZO.Content.Flyweight.ServiceCountry country )
		{
			nation = country;

			if( null != nationName ) {
				nationName.text = nation.Name;
			}

			if( null != nationFlag ) {
				nationFlag.spriteName = nation.Image;
			}
		}

		public void Empty()
		{
			if( null == nationName || null == nationFlag ) return;

			nationName.text		= string.Empty;
			nationFlag.spriteName	= string.Empty;
		}

		void Awake()
		{
			Evaluation.ASSERT( nationName );
			Evaluation.ASSERT( nationFlag );
		}

		void OnClick()
		{
			if( null != onClick ) {
				onClick( nation );
			}
		}

		void OnSelect( bool isSelect )
		{
			if( null != onSelect ) {
				onSelect( gameObject, isSelect );
			}
		}
	}

} // namespace DC
