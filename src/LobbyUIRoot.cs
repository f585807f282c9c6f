using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	/// <summary>
	/// The lobby scene's UI root: the parent of the lobby's panels and popups, and the sign that
	/// the lobby is up (the UI bundle folder is "UILobby" while it is). The lobby's panels and the
	/// (event, action) views that its buttons open are set up here when the root comes up.
	/// </summary>
	public class LobbyUIRoot : DCUIRoot
	{
		public static LobbyUIRoot Inst;

		protected override void _Awake()
		{
			Inst = this;
			sceneType = Define.Scene.Lobby;
		}

		void OnDestroy()
		{
			Inst = null;
		}
	}
}
