/*
 * Forwards press, drag and scroll input from this object to a UIScrollView, searching the object's
 * parents for one when none is assigned. The autoFind flag records whether the view in use came
 * from that parent search (or matches it). OnPress uses the flag to look up the parent view again
 * after a release.
 */
using UnityEngine;

namespace RALNEZO
{
	public class CharacterDragScroll : MonoBehaviour
	{
		public UIScrollView scrollView;			// Reference to the scroll view to control
		private UIScrollView	scroll	= null;
	
		private bool autoFind = false;
		
		[SerializeField][HideInInspector] private UIScrollView draggablePanel;
	
		//------------------------------------------------------------------------------------------
		void Awake()
		{
			Evaluation.ASSERT(scrollView != null);
		}
		
		
		/// <summary>
		/// Find a scroll view and cache the transform.
		/// </summary>
		void OnEnable ()
		{
			// Moves a value from the hidden serialized draggablePanel field into scrollView when
			// scrollView is empty, then clears the hidden field.
			if (scrollView == null && draggablePanel != null)
			{
				scrollView = draggablePanel;
				draggablePanel = null;
			}
			
			FindScrollView();
		}
		
		/// <summary>
		/// Find a parent scroll view.
		/// </summary>
		void FindScrollView ()
		{
			UIScrollView view = NGUITools.FindInParents<UIScrollView>(transform);
			
			// autoFind is set when the view was filled in from the parent search or already equals
			// the nearest parent view. Otherwise the assigned view is kept and autoFind is left
			// unchanged.
			if (scrollView == null)
			{
				scrollView = view;
				autoFind = true;
			}
			else if (scrollView == view)
			{
				autoFind = true;
			}
			 
			scroll = scrollView;
		}
		
		void Start ()
		{
			FindScrollView();
		}
		
		void OnPress (bool pressed)
		{
			if (autoFind && scroll != scrollView)
			{
				scroll = scrollView;
				autoFind = false;
			}
			if (scrollView && enabled && NGUITools.GetActive(gameObject))
			{
				scrollView.Press(pressed);
			
				// After a release, a view that came from the parent search is looked up again, so
				// scrollView follows whatever scroll view is the nearest parent at that moment.
				if (!pressed && autoFind)
				{
					scrollView = NGUITools.FindInParents<UIScrollView>(transform);
					scroll = scrollView;
				}
			}
		}
		
		void OnDrag (Vector2 delta) 
		{
			// Drags are ignored while more than one finger is touching.
			if(1 < Input.touchCount) {
				return;
			}
		
			if (scrollView && NGUITools.GetActive(this)) scrollView.Drag();
		}
		void OnScroll(float delta)
		{
			if (scrollView && NGUITools.GetActive(this)) scrollView.Scroll(delta);
		}
	}
}
