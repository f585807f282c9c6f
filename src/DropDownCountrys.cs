/*
 * Drop-down country picker built on a recycling circular scroll view. Awake wires the callbacks,
 * fills the list sorted by name, and hides the panel. Clicking clickTarget shows the panel;
 * choosing a row stores Value, copies its name and flag, and hides the panel. Value stays null
 * until a row is chosen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class DropDownCountrys : MonoBehaviour
	{
		/**
		 * public members
		 **/
		public GameObject		clickTarget;
		public UILabel		nationName;
		public UISprite		nationFlag;
		public CircularScrollView	circular;

		/**
		 * private members
		 **/
		private List<int>					hoverTarget = new List<int>();
		private List<ServiceCountry>		items;
		
		public ServiceCountry Value { get; private set; }
		
		void Awake()
		{
			Evaluation.ASSERT( clickTarget );
			Evaluation.ASSERT( nationName );
			Evaluation.ASSERT( nationFlag );
			Evaluation.ASSERT( circular );

			circular.onChangeItemPos	= OnChangeContent;
			circular.onCreatedAllWidget	= OnCreatedAllWidget;

			UIEventListener.Get( clickTarget ).onClick		+= OnClickOpen;
			UIEventListener.Get( clickTarget ).onSelect	+= FocusOut;

			hoverTarget.Add( clickTarget.GetInstanceID() );

			nationFlag.spriteName = string.Empty;

			UpdateList();

			gameObject.SetActive( false );
		}
		
		private void UpdateList()
		{
			if( items == null ) {
				// The first call keeps the list returned by the pool; later calls copy into the
				// existing list instead.
				items = ServiceCountry.Pool.GetCountryList();
			} else {
				items.Clear();
				items.AddRange( ServiceCountry.Pool.GetCountryList() );
			}

			items.Sort(
				delegate( ServiceCountry x, ServiceCountry y ) {
					// Culture-sensitive name order; the sorted position is the index that
					// OnChangeContent receives.
					return String.Compare( x.Name, y.Name );
				} );

			circular.ItemCount = items.Count;
			circular.ResetPosition();
		}
		
		private void OnCreatedAllWidget()
		{
			foreach( GameObject go in circular ) {
				if( null == go ) continue;
				DropCountryItem dropCountry = go.GetComponent<DropCountryItem>();
				if( null != dropCountry ) {
					// Plain assignment rather than +=, so running this again replaces the
					// callbacks instead of adding more.
					dropCountry.onClick		= OnClickItem;
					dropCountry.onSelect	= FocusOut;

					hoverTarget.Add( go.GetInstanceID() );
				}
			}
		}
		
		private void OnChangeContent( GameObject go, int index )
		{
			DropCountryItem countryItem = go.GetComponent<DropCountryItem>();

			// Cleared first, so recycled widgets past the end of the list show blank.
			countryItem.Empty();

			if( items == null || items.Count == 0 || index >= items.Count ) return;

			countryItem.Set( items[index] );
		}
		
		private void OnClickItem( ServiceCountry nation )
		{
			Value					= nation;
			nationName.text			= nation.Name;
			nationFlag.spriteName	= nation.Image;

			gameObject.SetActive( false );
		}
		
		private void OnClickOpen( GameObject go )
		{
			gameObject.SetActive( true );
		}

		private void FocusOut( GameObject go, bool isSelected )
		{
			// Hides the list when focus leaves, unless the pointer is over the opener or a row;
			// with nothing hovered it always hides.
			if( false == isSelected )
			{
				if( null != UICamera.hoveredObject )
				{
					if( ! hoverTarget.Contains( UICamera.hoveredObject.GetInstanceID() ) )
					{
						gameObject.SetActive( false );
					}
				}
				else
				{
					gameObject.SetActive( false );
				}
			}
		}
	}
}
