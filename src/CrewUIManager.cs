/*
 * Top-level crew panel. On start it asks the server for the player's guild state. When the
 * matching response updates MyAccount, it broadcasts a CrewActionEvent that picks which sub-panel
 * opens. A CrewActionEvent with action Close closes this panel.
 */
using UnityEngine;

namespace RALNEZO
{
	public class CrewUIManager : DCPanel
	{
		protected override void _Awake()
		{
			CrewActionEvent.Register(this);
			ContentChanged.Register(this);
		}

		protected override void _Start()
		{
			Network.Proxy.Send(GetMyGuildStateReq.Instance(), false);
		}

		protected override void _OnDestroy()
		{
			CrewActionEvent.Unregister(this);
			ContentChanged.Unregister(this);
		}

		public override void OnEvent(IEvent iEvent)
		{
			base.OnEvent(iEvent);
			if (iEvent is CrewActionEvent)
			{
				CrewActionEvent crewEvent = iEvent as CrewActionEvent;
				if (crewEvent.action == Define.CrewAction.Close)
				{
					Close();
				}
			}
			else if (iEvent is ContentChanged)
			{
				ContentChanged _contentChangeEvent = iEvent as ContentChanged;
				if(_contentChangeEvent.triggerPacket is GetMyGuildStateRes && _contentChangeEvent.contents == Define.Contents.MyAccount)
				{
					long _crewId = Content.Instance.MyAccount.Inst.crew.stock.ID;
					int _permission = (int)Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission;
					// Crew is chosen only when the crew ID is nonzero and permission is above 2.
					// For example, a nonzero ID with permission 2 still gets Guide.
					bool _isJoinCrew = _crewId != 0 &&
						2 < _permission;
					Define.CrewAction _action =
						_isJoinCrew ? Define.CrewAction.Crew : Define.CrewAction.Guide;

					OpenSubPanel(_action, _permission);
					
				}
			}
		}

		void OpenSubPanel(Define.CrewAction action, int permission)
		{
			CrewActionEvent _enter = CrewActionEvent.Instance();
			_enter.action = action;
			// The permission value travels with the event as extraData.
			_enter.extraData = permission;
			_enter.Execute();
		}
	}
}
