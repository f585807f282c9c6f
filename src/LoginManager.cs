/*
 * Runs first-time registration. The page stays hidden until a NetworkStateEvent reports an
 * unregistered nickname. Next checks the nickname and chosen country, then raises a Register
 * event. A registration failure turns the title red and replays its tween. A success reveals the
 * select page, whose start button ends the beginner setup.
 */
using UnityEngine;
using System; 
using Newtonsoft.Json.Linq;

namespace RALNEZO
{
	public class LoginManager : MonoBehaviour, EventManager.IHandler
	{
		/**
		 * public members
		 **/
		public UIInput inputNickname;
		public UIInput inputFriendNickname;
		public UILabel title;
		public UILabel descriptionText;
		public GameObject  nextButton;
		public GameObject  selectPage;
		/// <summary>On selectPage: the registered player goes on to the first game scene.</summary>
		public GameObject  startButton;

		public DropDownCountrys	 countrys;
		
		/**
		 * unity event functions
		 **/

		void Awake()
		{
			Evaluation.ASSERT( descriptionText );
			Evaluation.ASSERT( selectPage );
			Evaluation.ASSERT( nextButton );

			// Registered before the page hides itself, and undone only in OnDestroy, so the hidden
			// page still receives the event that shows it.
			NetworkStateEvent.Register( this );

			UIEventListener.Get( nextButton ).onClick = OnClickNext;
			UIEventListener.Get( startButton ).onClick = OnClickStart;
			
			selectPage.SetActive( false );
			
			gameObject.SetActive( false );

			// Read once here; if the property file has not loaded yet the key is missing, GetBool
			// returns false, and the friend field stays hidden.
			ActiveDescription( BinaryProperty.GetBool("RecommendEnable") );
		}
		
		private	void ActiveDescription(bool active)
		{
			inputFriendNickname.gameObject.SetActive(active);
			descriptionText.enabled = active;
		}

		void OnDestroy()
		{
			NetworkStateEvent.Unregister( this );
		}

		public void	OnEvent( IEvent iEvent )
		{
			if( iEvent is NetworkStateEvent )
			{
				OnEvent( iEvent as NetworkStateEvent );
			}
		}

		private void OnEvent(NetworkStateEvent evt)
		{
			// Note : create page for first login
			switch( evt.action )
			{
			case Define.NetworkStateAction.NickNameIsNotRegistered:
				gameObject.SetActive(true);
				break;
			
			case Define.NetworkStateAction.NicknameRegisterFailed:
				title.text = RALNEZO.Content.Flyweight.Localize.POOL.Create("Please_choice_another_one").ToString();
				title.color = Color.red;
				TweenScale anim = title.gameObject.GetComponent<TweenScale>();
				if ( null != anim )
				{
					anim.ResetToBeginning();
					anim.PlayForward();
				}
				break;

			case Define.NetworkStateAction.NicknameRegisterSucceed:
				{
					// The success event may arrive while the page is hidden, so it is activated
					// before its select page is shown.
					if( false == gameObject.activeSelf ) gameObject.SetActive( true );
					selectPage.SetActive(true);
				}
				break;
			}
		}
		
		/**
		 * event callback
		 **/
		// The beginner setup ends here; the first car and driver come with the lobby's tutorial.
		private void OnClickStart(GameObject go)
		{
			BeginnerSettingEnd.EXECUTE();
		}

		private void OnClickNext(GameObject go)
		{
			// Shown right away; each failed check below overwrites it with its red message and
			// returns before any request.
			title.text = RALNEZO.Content.Flyweight.Localize.POOL.Create("Connecting_to_server").ToString();
			title.color = Color.white;
			
			string nickname = inputNickname.label.text;
			int strCount =  Utility.GetStringCount(nickname);
			
			RALNEZO.Content.Instance.Localize LZ_Title = RALNEZO.Content.Flyweight.Localize.POOL.Create( "DC_Mobile" );

			// More than 16 as counted by Utility.GetStringCount is rejected.
			if (strCount  > 16 )
			{
				RALNEZO.Content.Instance.Localize LZ_Desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("Nickname_is_too_long");

				MessageBox.Open( LZ_Title.ToString(), LZ_Desc.ToString(), MessageBox.Type.Message );
				title.text  = LZ_Desc.ToString();
				title.color = Color.red;
				return;
			}
			
			// A non-null result is the matched word, which is inserted into the message through
			// the <Etc> tag.
			string badword = RALNEZO.Content.Flyweight.TableLoaderSingle<RALNEZO.Content.Flyweight.NickFilterPool>.INST.GetBadword( nickname );
			if (badword != null)
			{
				RALNEZO.Content.Instance.Localize LZ_Desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_use_nickname_as_a_nickname");
				LZ_Desc.Set( "<Etc>" , badword );
				
				MessageBox.Open( LZ_Title.ToString(), LZ_Desc.ToString(), MessageBox.Type.Message );
				
				title.text  = LZ_Desc.ToString();
				title.color = Color.red;
				return;
			}
			
			if (Utility.HasSpecialChars(nickname) == true)
			{
				RALNEZO.Content.Instance.Localize LZ_Desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_use_special_characters");

				MessageBox.Open( LZ_Title.ToString(), LZ_Desc.ToString(), MessageBox.Type.Message );
				title.text = LZ_Desc.ToString();
				title.color = Color.red;
				return;
			}
		
			// On the Release server any nickname containing DEV_ is rejected, using the bad-word
			// message with DEV_ inserted.
			if ( BinaryProperty.currentServer == BinaryProperty.ServerType.Release &&
			     nickname.Contains( "DEV_" ) ) 
			{
				RALNEZO.Content.Instance.Localize LZ_MSG = RALNEZO.Content.Flyweight.Localize.POOL.Create( "Cannot_use_nickname_as_a_nickname" );
				LZ_MSG.Set( "<Etc>", "DEV_" );
				
				MessageBox.Open( LZ_Title.ToString(), LZ_MSG.ToString(), MessageBox.Type.Message );
				
				title.text  = LZ_MSG.ToString();
				title.color = Color.red;
				return;
			}
		
			// Needs a chosen country, because its ID is sent below.
			if( null == countrys.Value )
			{
				RALNEZO.Content.Instance.Localize LZ_MSG = RALNEZO.Content.Flyweight.Localize.POOL.Create( "Set_country_section" );

				MessageBox.Open( LZ_Title.ToString(), LZ_MSG.ToString(), MessageBox.Type.Message );

				title.text  = LZ_MSG.ToString();
				title.color = Color.red;
				return;
			}
			
			NetworkStateEvent evt = NetworkStateEvent.Instance();
			evt.action = Define.NetworkStateAction.Register;
			evt.nickName = nickname;
			
			if( Utility.HasSpecialChars(nickname) == false ) 
			{
				// The friend nickname is sent as typed; none of the nickname checks above are
				// applied to it.
				evt.friendNickname = inputFriendNickname.label.text;
			}
			evt.nation = countrys.Value.ID;
			evt.Execute();
		}
	}
}
