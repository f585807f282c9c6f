/*
 * Shows a formatted price in a UILabel beside a UISprite, and lets callers show or hide the whole
 * GameObject. Init clears the label once, and isInit guards it. Because SetPrice also calls Init,
 * a price set before Awake runs is not wiped when Awake later calls Init.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// 値段記載.
	/// </summary>
    public class DCPrice : MonoBehaviour 
    {
		public UISprite image;
		public UILabel price;
		
		/// <summary>
		/// 表示されているか.
		/// </summary>
        public bool IsActive { get { return gameObject.activeSelf; }}
		
		/// <summary>
		/// 初期化済みか.
		/// </summary>
		private bool isInit;
		
		// ======================================================================
		/*!
		@brief  初期化.
		*/
		// ----------------------------------------------------------------------
		void Awake()
		{
			Evaluation.ASSERT(image);
			Evaluation.ASSERT(price);
			
			// After the asserts, clears the label unless SetPrice already ran first.
			Init();
		}
		void Init()
		{
			// Returning here keeps a price that was already written from being reset to empty.
			if(isInit)
				return;
			
			price.text = string.Empty;
			isInit = true;
		}
		
		// ======================================================================
		/*!
		@brief  値段を適用.
		@param  _price 値段.
		*/
		// ----------------------------------------------------------------------
		public void SetPrice(int _price)
		{
			// Marks the component initialized before writing, so a later Awake leaves this text in
			// place.
			Init();
			price.text = intEx.Thousand(_price);
		}
		
		// ======================================================================
		/*!
		@brief  アクティブ変更.
		*/
		// ----------------------------------------------------------------------
		public void SetActive(bool active)
		{
			// Toggles the whole GameObject, and IsActive reads the same activeSelf flag.
			base.gameObject.SetActive(active);
		}
	}
} // ns RALNEZO
