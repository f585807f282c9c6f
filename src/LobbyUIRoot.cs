using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	/// <summary>
	/// The lobby scene's UI root: Inst while the lobby is up. The lobby's panels and popups hang
	/// under it, and the UI views load from the "UILobby" folder while it is there.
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
