/*
 * Two NGUI click handlers for Facebook: one toggles login and logout through FacebookHelper and
 * shows Connected or Disconnected, and the other sends a friend invite.
 */
using UnityEngine;

namespace RALNEZO
{
	public class UIFacebookLoginButton : MonoBehaviour
	{
		public UILabel connectionState;
		
		void Start()	{
			UpdateConnectionState();
		}
		
		public void OnClick()
		{
			// A stored last user id counts as logged in, so a click logs out. Otherwise it logs in
			// and refreshes the label in the callback.
			if(!FacebookHelper.INST.HasLastUserId())
			{
				FacebookHelper.INST.LogIn(OnLogedIn);
			}
			else
			{
                FacebookHelper.INST.LogOut();
				UpdateConnectionState ();
			}
		}
		
		private void OnLogedIn()
		{
			UpdateConnectionState ();
		}
	
		private void UpdateConnectionState()	{
			if(null == FacebookHelper.INST)	{
				return;
			}
			
			if(null == connectionState) 	{
				return;
			}
			
			if(FacebookHelper.INST.HasLastUserId()) {
				connectionState.text = "Connected";
			}	else {
				connectionState.text = "Disconnected";
			}
		}
	}
	
	public class UIFacebookRequest : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
		}
		
		public void OnClick()
		{
			Invite();
		}
		
		private void Invite()
		{
			FacebookHelper.INST.InviteFriend();
		}
		
		private void Brag()
		{
			FacebookHelper.INST.Brag();
		}
	}
}
