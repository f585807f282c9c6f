/*
 * Button that broadcasts a FriendEvent carrying its configured action when clicked. The
 * Recommander and InviteFriend buttons show or hide themselves on start from binary properties.
 */
namespace RALNEZO
{
	using UnityEngine;

	public class FriendButton : MonoBehaviour
	{
		public Define.FriendAction action;

		void Awake()
		{
			Evaluation.ASSERT(Define.FriendAction.None != action, gameObject.name);
		}

		void Start()
		{
			if (Define.FriendAction.Recommander == action)
			{
				gameObject.SetActive(BinaryProperty.GetBool("RecommendEnable"));
			}
			else if (Define.FriendAction.InviteFriend == action)
			{
				gameObject.SetActive(BinaryProperty.GetBool("InviteEnable"));
			}
		}

		public void OnClick()
		{
			FriendEvent _enter = FriendEvent.Instance();
			_enter.action = action;
			_enter.Execute();
		}
	}
}
