using UnityEngine;

using RALNEZO.Content;
using Dev;
using static RALNEZO.Define;
using Item = RALNEZO.Content.Instance.Item;


// 기존에 참조하던 것은 각각 Widget의 컨테이너로 Display 되는 것이지만 하위 컨테이너에 이벤트가 없어서 속도를 위해서 Widget에 상태를 직접 모두 적용해야 될 것 같습니다.
// 하지만 parts를 봤을 때 timer가 세팅되었을 경우 events가 붙어야 되는가? 로 속도에 대한 이슈에 다소 민감함.
// 최종 창에 표시가 될 widget

namespace RALNEZO
{
	/// <summary>
	/// Inventory cell showing a part with its upgrade level and a selection marker.
	/// </summary>
	public class GaragePartsWidget : MonoBehaviour 
	{
		public DragWidget draggableWidget;
		
		public UISprite selected;
		public UILabel upgrade;
		
		/// <summary>
		/// Selection state lives in the sprite's enabled flag; with no sprite it always reads false
		/// and writes are dropped.
		/// </summary>
		public bool IsSelect
		{
			get 
			{
				if (null == selected)
				{
					return false;
				}
				return selected.enabled;
			}
			set 
			{ 
				if (null != selected)
				{
					selected.enabled = value; 
				}
			}
		}
		
		void Awake()
		{
			Evaluation.ASSERT(draggableWidget);
			Evaluation.ASSERT(upgrade);
			
			UIEventListener.Get(draggableWidget.gameObject).onClick += DraggbleClicked;
			
		
			IsSelect = false;
		}
		
		void OnDestroy()
		{
			UIEventListener.Get(draggableWidget.gameObject).onClick -= DraggbleClicked;
		
			draggableWidget 	= null;
			selected 			= null;
			upgrade 			= null;
		}

		public void Init()
		{
			draggableWidget.Init();
			
			upgrade.text = string.Empty;
			
			IsSelect = false;
		}
		
		/// <summary>
		/// Assumes an Item; other content would fail on item.stock.
		/// </summary>
		public void Set(IContent iContent)
		{
			Init();
			
			// upgrade 표기
			var item = iContent as Item;
			upgrade.text = string.Format("+{0}", item.stock.upgrade.ToString());
			
			draggableWidget.Open(iContent);
		}
		
		/// <summary>
		/// The draggable child receives clicks itself, so selection is sent from here; a click on
		/// an empty cell reaches OnClick instead and clears the selection.
		/// </summary>
		public void DraggbleClicked(GameObject go)
		{
			// clickActions는 DraggableWidget에서 drag 범위 외 OnClick을 체크한다.
			// ClickAction() -> OnDragDropStart(open parts inven)
			// Open(open selected on) -> Equip
			
			// drag가 없는 widget은 clickActions를 start에서 detect하지만
			// drag가 포함된 widget은 click event를 dragging범위에서도 체크하기 때문에 별도의 event를 갖는다.
			if (draggableWidget.IContent != null)
			{
				var action = GarageButtonEvent.Instance();
				action.action = GarageAction.PartsSelectOn;
				action.iConent = draggableWidget.IContent;
				action.Execute();
			}
		}
		
		void OnClick()
		{
			if (draggableWidget.IContent == null)
			{
				var action = GarageButtonEvent.Instance();
				action.action = GarageAction.PartsSelectOff;
				action.iConent = null;
				action.Execute();
			}
		}
	}
}
