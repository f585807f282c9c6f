/*
 * Base for shop list panels: the Unity message methods are private and forward to protected
 * virtual hooks that subclasses override. Awake asserts the toggles and scroll view, wires each
 * toggle's click to its virtual sort method, then calls _Awake, so subclass setup sees the wiring
 * in place. OnDestroy runs _OnDestroy before unwiring the toggles and clearing the selection.
 */
using UnityEngine;
using RALNEZO.Network;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class ShopItemBase : MonoBehaviour
	{
		public UIToggle sortAll;
		public UIToggle sortParts;
		public UIToggle sortEtc;
		
		public UIScrollView scroll;
		
		/// <summary>
		/// The currently selected widget, or null when nothing is selected; subclasses set and
		/// clear it.
		/// </summary>
		protected ItemWidget selectTarget;
		
		/// <summary>
		/// The sort mode last applied, which subclasses use to re-run the same sort.
		/// </summary>
		protected SortTypes type;
		
		public enum SortTypes
		{
			ALL = 0,
			Parts = 1,
			Manufacture = 2,
			Etc = 3,
		}
		
		#region MonoBehavior
		protected virtual void _Awake() { }
		protected virtual void _OnEnable() { }
		protected virtual void _Start() { }
		protected virtual void _OnDisable() { }
		protected virtual void _OnDestroy() { }
		
		void Awake()
		{
			Evaluation.ASSERT(sortAll);
			Evaluation.ASSERT(sortParts);
			Evaluation.ASSERT(sortEtc);
			Evaluation.ASSERT(scroll);
			
			UIEventListener.Get(sortAll.gameObject).onClick += SortByAll;
			UIEventListener.Get(sortParts.gameObject).onClick += SortByParts;
			UIEventListener.Get(sortEtc.gameObject).onClick += SortByEtc;
			
			_Awake();
		}
		
		void Start()
		{
			_Start();
		}

		void OnEnable()
		{
			_OnEnable();
		}
		
		void OnDisable()
		{
			_OnDisable();
		}
		
		void OnDestroy()
		{
			_OnDestroy();
			
			UIEventListener.Get(sortAll.gameObject).onClick -= SortByAll;
			UIEventListener.Get(sortParts.gameObject).onClick -= SortByParts;
			UIEventListener.Get(sortEtc.gameObject).onClick -= SortByEtc;
			
			selectTarget = null;
		}
		#endregion
		
		//! [override] init
		public virtual void Initialize()
		{
		}
		
		//! [override] destroy
		public virtual void DestroyWidget()
		{
		}
		
		
		#region sort function
		public virtual void SortByAll(GameObject go)
		{
		}
		
		public virtual void SortByParts(GameObject go)
		{
		}
		
		/// <summary>
		/// No toggle is wired to this sort.
		/// </summary>
		public virtual void SortByManuf(GameObject go)
		{
		}
		
		public virtual void SortByEtc(GameObject go)
		{
		}
		
		#endregion
	}
}
