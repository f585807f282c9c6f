/*
 * Base popup that wires the yes, no and close buttons to handlers and shows or hides itself by
 * toggling its GameObject and panel depth. Subclasses customise it through the empty underscore
 * hooks that the Unity messages call. Open shows the dialog and stores the callbacks. A click
 * records the choice in popupAction, runs the matching callback and then hides.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public class DCDialog : MonoBehaviour 
	{
		public UnityEngine.GameObject yesButton ;
		public UnityEngine.GameObject noButton ;
		public UnityEngine.GameObject closeButton ;
		/// <summary>
		/// When true, Start hides the dialog.
		/// </summary>
		public bool startOnHide = true;
		
		protected Action yesHandle;
		protected Action noHandle;
		
		private UIPanel panel;
		private bool hiding;
		protected Define.PopupAction popupAction;

		public UIPanel Panel{ get{ return panel;} }
		public Define.PopupAction Action{ get{ return popupAction;} }
		
		protected virtual void _Awake()
		{
		}
		
		protected virtual void _OnEnable()
		{
		}
		
		protected virtual void _Start()
		{
		}
		
		protected virtual void _OnDisable()
		{

		}
		
		protected virtual void _OnDestroy()
		{
		}

		protected virtual void _Show()
		{
		}
		
		protected virtual void _Hide()
		{
		}
		
		protected virtual void _OnUserChoiced()
		{
		}

		private void Awake()
		{
			panel = GetComponent<UIPanel>();
			Evaluation.ASSERT(panel);

			_Awake();
			
			if( null != yesButton )
			{
				UIEventListener.Get(yesButton).onClick += OnClickYes ;
			}
			
			if( null != noButton )
			{
				UIEventListener.Get(noButton).onClick += OnClickNo ;
			}
			
			if( null != closeButton )
			{
				// The close button behaves exactly like No.
				UIEventListener.Get(closeButton).onClick += OnClickNo ;
			}
		}

		private void Start()
		{
			_Start();

			if( startOnHide )
			{
				Hide();
			}
		}
		
		private void OnEnable()
		{
			_OnEnable();
		}

		private void OnDisable()
		{
			// Hide deactivates the object, which raises OnDisable. The hiding flag stops that from
			// calling Hide again, while an outside deactivation still runs Hide's work.
			if( !hiding )
			{
				Hide();
			}
			_OnDisable();
		}
		
		private void OnDestroy()
		{
			if( null != yesButton )
			{
				UIEventListener.Get(yesButton).onClick -= OnClickYes ;
			}

			if( null != noButton )
			{
				UIEventListener.Get(noButton).onClick -= OnClickNo ;
			}
			
			if( null != closeButton )
			{
				UIEventListener.Get(closeButton).onClick -= OnClickNo ;
			}
			
			yesButton = null;
			noButton = null;
			closeButton = null;
			panel = null;
			
			_OnDestroy();
		}

		protected virtual void OnClickYes(GameObject go )
		{
			popupAction = Define.PopupAction.YES;
			if (yesHandle != null)
				yesHandle ();

			_OnUserChoiced();
			Hide();
		}
		
		protected virtual void OnClickNo(GameObject go )
		{
			popupAction = Define.PopupAction.NO;
			if (noHandle != null)
				noHandle ();

			_OnUserChoiced();
			Hide();
		}
		
		public virtual void Show()
		{
			popupAction = Define.PopupAction.None;
			// Depth 100 raises the shown dialog; Hide drops it to -5.
			panel.depth = 100;
			gameObject.SetActive(true);

			_Show();
		}

		public virtual void Hide()
		{
			hiding = true;
			_Hide();
			
			panel.depth = -5;
			gameObject.SetActive(false);
			hiding = false;
			
			if( null != SubPanel.Current && Application.isPlaying )
			{
				SubPanel.Current.UpdateRenderTexture();
			}
		}
		
		public virtual void Open()
		{
			// Nothing stands in for omitted callbacks, so the handlers set through Open are
			// non-null.
			Open(Nothing, Nothing);
		}
		
		public virtual void Open(Action yes )
		{
			Open(yes, Nothing);
		}
		
		public virtual void Open(Action yes, Action no )
		{
			// Show resets popupAction to None before the new handlers are stored.
			Show();
			yesHandle = yes ;
			noHandle = no ;
		}
		
		protected virtual void Close()
		{
			popupAction = Define.PopupAction.NO;
			Hide();
			_OnUserChoiced();
		}
		
		protected virtual void Nothing()
		{
		}
	}

}
