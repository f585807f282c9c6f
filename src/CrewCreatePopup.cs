/*
 * Popup for founding a crew. It stays hidden until an OpenCreateCrewPopup action arrives, checks
 * the entered name and introduction, and sends a CreateGuildReq. The CreateGuildRes handler
 * confirms success only when the name sent in the request still matches the name field.
 * CreateSuccess then requests fresh guild and user state and closes the popup.
 */
using UnityEngine;
using RALNEZO;
using static RALNEZO.Define;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class CrewCreatePopup : ICrewUI, EventManager.IHandler
	{
		public CrewCreatePopup() { }

        /// <summary>
        /// Registering in Awake before hiding keeps the popup listening while inactive, so the open
        /// action can still reach it.
        /// </summary>
        private void Awake()
		{
			CrewActionEvent.Register(this);
			CreateGuildRes.Register(this);

            gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			CrewActionEvent.Unregister(this);
			CreateGuildRes.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is CrewActionEvent) 
			{
				CrewActionEvent action = iEvent as CrewActionEvent;

				if (action.action == CrewAction.OpenCreateCrewPopup)
				{
                    // When the account's crew permission equals 2, the join-cancel message is
                    // shown instead and the popup does not open.
                    if(RALNEZO.Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission == 2)
                    {
                        RALNEZO.Content.Instance.Localize diffMessage = Localize.POOL.Create("Crew_Must_Cancel_Join");
                        MessageBox.Open("DC_Mobile", diffMessage.ToString(), () => { return; }, MessageBox.Type.Message);
                        return;
                    }

                    gameObject.SetActive(true);
                }
			}
			else if (iEvent is CreateGuildRes)
			{
				OnPacket(iEvent as CreateGuildRes);
			}
		}

		protected override void _OnInit()
		{
			Build();
		}

        /// <summary>
        /// Returns the named child's component of type T, adding one when absent; a missing child
        /// fails the assert.
        /// </summary>
        private T Setup<T>(string childName) where T : MonoBehaviour
		{
			GameObject obj = FindChild(childName);
			Evaluation.ASSERT(obj, childName);
			
			T panel = obj.GetComponent<T>();
			
			if(null == panel)
			{
				panel = obj.AddComponent<T>();
			}
			return panel;
		}

        private void Build()
		{
			FindChild<UILabel>("LABEL.CrewNaming").text = string.Empty;
			FindChild<UILabel>("LABEL.CrewPromotion").text = string.Empty;
			FindChild<UILabel>("LABEL.CrewPrice").text = Localize.POOL.Create("Crew_Activation_Cost").ToString();
			
			GameObject focusObj = FindChild("BT.CreateCrew");
			UIEventListener.Get(focusObj).onClick = OnClickCreateCrew;

            GameObject closeBtn = FindChild("BT.ClosePopup");
            UIEventListener.Get(closeBtn).onClick = OnClickClosePopup;
		}
		
		private void OnClickCreateCrew(GameObject go)
		{			
			// Name and introduction are read from the labels, not from the UIInput values.
			string guildName = FindChild<UILabel>("LABEL.CrewNaming").text;
			string guildIntroduce = FindChild<UILabel>("LABEL.CrewPromotion").text;

			int guildNameCount = Utility.GetStringCount(guildName);
            RALNEZO.Content.Instance.Localize dcMobile = Localize.POOL.Create("DC_Mobile");

			// Names longer than 16 by GetStringCount are refused, so 17 is rejected and exactly 16
			// is accepted.
			if(16 < guildNameCount)
			{
                RALNEZO.Content.Instance.Localize res = Localize.POOL.Create("The inserted text exceeded the maximum length(16) of this text field.");
                MessageBox.Open(dcMobile.ToString(), res.ToString(), () => { return; }, MessageBox.Type.Message);

                return;
			}
			
			// Both texts are checked before any message is shown. A hit in the name is reported
			// first, with the found word placed into <Etc>.
			string nameBadword = TableLoaderSingle<SlangFilterPool>.INST.GetBadword(guildName);
			string introduceBadword = TableLoaderSingle<SlangFilterPool>.INST.GetBadword(guildIntroduce);

			if (nameBadword != null)
			{
				RALNEZO.Content.Instance.Localize res = Localize.POOL.Create("Can not use crew name.");
                res.Set("<Etc>", nameBadword);
                MessageBox.Open(dcMobile.ToString(), res.ToString(), MessageBox.Type.Message);
				return;
			}

			if (introduceBadword != null)
			{
                RALNEZO.Content.Instance.Localize res = Localize.POOL.Create("Can not use word.");
                res.Set("<Etc>", introduceBadword);
                MessageBox.Open(dcMobile.ToString(), res.ToString(), MessageBox.Type.Message);
                return;
			}

			CreateGuildReq createGuildReq = CreateGuildReq.Instance();
			createGuildReq.guildname = guildName;
			createGuildReq.introduce = guildIntroduce;
            Network.Proxy.Send(createGuildReq);
		}

         private void OnClickClosePopup(GameObject go)
        {
			// Clears both inputs and their labels so a reopened popup starts blank, then hides the
			// popup.
			FindChild<UIInput>("INPUT.CrewNaming").value = string.Empty;
			FindChild<UIInput>("INPUT.CrewPromote").value = string.Empty;

			FindChild<UILabel>("LABEL.CrewNaming").text = string.Empty;
			FindChild<UILabel>("LABEL.CrewPromotion").text = string.Empty;

			this.gameObject.SetActive(false);
		}

		private void OnPacket(CreateGuildRes packet)
		{
			// Failed replies are ignored, and the popup stays open.
			if (packet.errorcode != 0) return;

			CreateGuildReq createGuildReq = packet.trigger as CreateGuildReq;
			string guildName = FindChild<UILabel>("LABEL.CrewNaming").text;
			
			// The success message appears only when the name field still equals the name sent in
			// the triggering request.
			if (guildName.CompareTo(createGuildReq.guildname) == 0)
			{
                RALNEZO.Content.Instance.Localize diffMessage = Localize.POOL.Create("Crew_Create");
				diffMessage.Set("<Etc>", guildName);
                MessageBox.Open("DC_Mobile", diffMessage.ToString(), CreateSuccess, MessageBox.Type.Message);
			}
		}

        private void CreateSuccess()
        {
            RALNEZO.Network.Proxy.Send(GetMyGuildStateReq.Instance());
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
            OnClickClosePopup(null);
        }
    }	
}
