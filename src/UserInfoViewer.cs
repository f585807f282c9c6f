/*
 * Popup dialog that shows a player's profile and vehicle render, plus a crew position control when
 * the viewer is a crew master. Only one instance is kept through Inst, and Create opens it through
 * PopupPrefabLoader only when none is open. Open sends UserInfo2Req and remembers the requested
 * user number. The matching UserInfo2Res fills the ability bar and requests the vehicle model. The
 * CarModelCompleted event for that same vehicle then draws it into renderTex and reveals it. A
 * position change passes a confirmation MessageBox before GrantGuildMemberPositionReq is sent.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Network;
using RALNEZO.Content.Instance;
using Define = DC.Define;
using Zenbeto.Network;
using Dev;


namespace RALNEZO
{
    public class UserInfoViewer : DCDialog, EventManager.IHandler
    {
        /// <summary>
        /// Permission values matched against crew stock.permission. Any value other than Manager or
        /// Master is shown as DRIVER.
        /// </summary>
        private const long CrewPositionStaff = 3;
        private const long CrewPositionManager = 4;
        private const long CrewPositionMaster = 5;

        public static UserInfoViewer Inst = null;
        
        /// <summary>
        /// Ignored while a viewer is already open, so only one request is made at a time.
        /// </summary>
        public static void Create(long userGID)
        {
            if (null != Inst)
            {
                return;
            }
            MonoSingletonUndyingPassive<PopupPrefabLoader>.INST.OpenUserInfoViewer(userGID);
        }
        
        public static void Create(Content.Instance.CrewMember member)
        {
            if (null != Inst)
            {
                return;
            }
            MonoSingletonUndyingPassive<PopupPrefabLoader>.INST.OpenUserInfoViewer(member);
        }
        
        public static bool IsEnable()
        {
            if (null == Inst)
            {
                return false;
            }
            return true;
        }
        
        public static void ForceClose()
        {
            if (null == Inst)
            {
                return;
            }
            Inst.Close();
        }



        public UITexture renderTex;
        public CrewMemeberPostion memberPos;
        
        /// <summary>
        /// Vehicle whose model is awaited. It is cleared when its CarModelCompleted arrives, so
        /// later events for it are ignored.
        /// </summary>
        private IContent asyncVehicle;
        private Content.Instance.CrewMember memberInfo;
        /// <summary>
        /// -1 means no response is awaited; otherwise it holds the user number the next
        /// UserInfo2Res must match.
        /// </summary>
        private long waitingUserNo = -1;
        
        protected override void _Awake()
        {
            Evaluation.ASSERT(null == Inst);
            Inst = this;
            
            Evaluation.ASSERT(renderTex);
            Evaluation.ASSERT(memberPos.root);
            Evaluation.ASSERT(memberPos.buttonColl);
            Evaluation.ASSERT(memberPos.buttonLabel);
            Evaluation.ASSERT(memberPos.popupList);
            
            // Replaces each popup item with its localized text, so popup values compare equal to
            // the localized strings used in OnChangeCrewMemberPosition.
            for (int i = 0; i < memberPos.popupList.items.Count; i++)
            {
                memberPos.popupList.items[i] = Content.Flyweight.Localize.POOL.Create(memberPos.popupList.items[i]).ToString();
            }
            memberPos.Active = false;
            
            UserInfo2Res.Register(this);
            CarModelCompleted.Register(this);

            // off at the first time.
            renderTex.gameObject.SetActive(false);
        }

        protected override void _OnDestroy()
        {
            UserInfo2Res.Unregister(this);
            CarModelCompleted.Unregister(this);
            
            // Releases the render texture that RTCamera drew into, if the texture field still
            // exists.
            if (null != renderTex) {
                Allocator.Release(renderTex.mainTexture as RenderTexture);
            }
            
            Inst = null;
            renderTex = null;
        }

		/// <summary>
		/// Any user choice on the dialog destroys it outright.
		/// </summary>
		protected override void _OnUserChoiced()
        {
            Destroy(gameObject);
		}

		protected override void _Hide()
        {
        }

        /// <summary>
        /// Zero or negative ids are ignored. A null member leaves the crew controls hidden because
        /// CheckCrewPermission returns early.
        /// </summary>
        public  void Open(long userGID, Content.Instance.CrewMember member)
        {
            if (0 >= userGID)
            {
                return;
            }

            var send = UserInfo2Req.Instance();
            send.infouserno = userGID;
            Proxy.Send(send);
            waitingUserNo = userGID;
            memberInfo = member;
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is UserInfo2Res)
            {
                UserInfo2Res packet = iEvent as UserInfo2Res;

                // Error responses and responses for any other user are dropped, so only the
                // awaited request opens the dialog.
                if (0 != packet.errorcode)
                {
                    return;
                }

                if (packet.info.UserNo != waitingUserNo)
                {
                    return;
                }

                CheckCrewPermission();
                Open();
                // Reset after handling, so a repeated response for the same user is ignored.
                waitingUserNo = -1;
                
                // The local account uses MyAccount and its vehicle. Any other user gets an
                // OtherAccount built from the packet, stored as the Stranger instant, with its
                // vehicle and items added to the multiplayer bags.
                if (packet.info.UserNo == MonoSingletonUndyingPassive<Manager>.INST.userNo)
                {
                    // off at the first time.
                    renderTex.gameObject.SetActive(false);
                    
                    var send = UpdateAbilityBar.Instance();
                    send.page = Define.AbilityPage.AccountInfo;
                    send.contents = Define.Contents.MyAccount;
                    send.iContent = Content.Instance.MyAccount.Inst;
                    send.Execute();
                    
                    asyncVehicle = Content.Instance.MyAccount.Inst.vehicle;
                    var createVehicle = GarageInfoEvent.Instance();
                    
                    createVehicle.page = Define.AbilityPage.AccountInfo;
                    createVehicle.action = Define.GarageInfoEvent.CreateVehicle;
                    createVehicle.content = asyncVehicle;
                    createVehicle.Execute();
                }
                else
                {
                    // off at the first time.
                    renderTex.gameObject.SetActive(false);
                    
                    Content.Instance.OtherAccount asyncTarget = new Content.Instance.OtherAccount(packet.info);
                    Content.Instance.Bag.Stranger.Inst.instant = asyncTarget;
                    SetMultiPlayerVehicleAndItem(packet, asyncTarget.vehicle);
                    
                    var send = UpdateAbilityBar.Instance();
                    send.page = Define.AbilityPage.AccountInfo;
                    send.contents = Define.Contents.OtherAccount;
                    send.iContent = asyncTarget;
                    send.Execute();
                    
                    asyncVehicle = asyncTarget.vehicle;
                    var createVehicle = GarageInfoEvent.Instance();
                    
                    createVehicle.page = Define.AbilityPage.AccountInfo;
                    createVehicle.action = Define.GarageInfoEvent.CreateVehicle;
                    createVehicle.content = asyncVehicle;
                    createVehicle.Execute();
                }
            }
            else if (iEvent is CarModelCompleted)
            {
                var async = iEvent as CarModelCompleted;
                // Only the model requested by this dialog is drawn; models finished for other
                // views are skipped.
                if (null != asyncVehicle && async.vehicle == asyncVehicle)
                {
                    // 다른 분 카트를 조회할 때 새로진입시 카트를 보여주지 않았다.
                    asyncVehicle = null;
                  
                    // Request() 2번 호출시 RT에 두개가 물리는걸 방지.
                    // ex1 : RT -> UIInarBox -> MODEL -(RT 취소)
                    // ex2 : RT -> UIInarBox -(Deactive) -(Active) -> RT -> UIInarBox -> MODEL
                    // ex3 : UIInarBox -> RT -> MODEL
                    // _DrawCall에 1개 이상이 있으면 Render 취소
                    RTCamera.Inst.Draw(renderTex, GetType().ToString());
                    
                    // ex3 순서에서 복수의 RT 문제 방지.
                    renderTex.gameObject.SetActive(true);
                }
            }
        }
        
        /// <summary>
        /// Adds the vehicle and every packet item to the shared multiplayer bags, notifying a
        /// content change after each bag is filled.
        /// </summary>
        private void SetMultiPlayerVehicleAndItem(UserInfo2Res packet, Vehicle vehicle)
        {
            var vehicleBag = Content.Instance.Bag.MultiPlayerVehicle.Inst;
            vehicleBag.Add(vehicle);
            Proxy.NotifyContentChanged(Define.Contents.MultiPlayerVehicleList, vehicleBag, packet);
            
            var itemBag = Content.Instance.Bag.MultiPlayerItem.Inst;
            foreach (var item in packet.item)
            {
                var newItem = new Content.Instance.Item(item);
                itemBag.Add(newItem);
            }
            Proxy.NotifyContentChanged(Define.Contents.MultiPlayerItemList, itemBag, packet);
        }



        /// <summary>
        /// Shows the member's position label whenever both crew records exist. Only a viewer whose
        /// own permission equals CrewPositionMaster gets the control shown, the button enabled and
        /// the click handler attached.
        /// </summary>
        private void CheckCrewPermission()
        {
            if (null == memberInfo)
            {
                return;
            }
            
            if ((null == Content.Instance.MyAccount.Inst.crewMyInfo) ||
                (null == Content.Instance.MyAccount.Inst.crew))
            {
                return;
            }
            
            var crewMyInfo = Content.Instance.MyAccount.Inst.crewMyInfo;
            memberPos.SetMemberPostion(memberInfo.stock.permission, true);

            if (crewMyInfo.stock.permission != CrewPositionMaster)
            {
                return;
            }

            memberPos.Active = true;
            memberPos.ButtonEnable = true;

            UIEventListener.Get(memberPos.buttonColl.gameObject).onClick += OnClickCrewMemberPosition;
        }

        /// <summary>
        /// On the first click this attaches the popup change handler and detaches itself, so the
        /// change handler is added once per attach.
        /// </summary>
        private void OnClickCrewMemberPosition(GameObject go)
        {
            EventDelegate.Add(memberPos.popupList.onChange, OnChangeCrewMemberPosition);
            UIEventListener.Get(memberPos.buttonColl.gameObject).onClick -= OnClickCrewMemberPosition;
        }

        private void OnChangeCrewMemberPosition()
        {
            if (null == memberInfo)
            {
                return;
            }
            
            if ((null == Content.Instance.MyAccount.Inst.crewMyInfo) ||
                (null == Content.Instance.MyAccount.Inst.crew))
            {
                return;
            }

            // The popup text decides the grade: localized MASTER gives 5, localized MANAGER gives
            // 4, and anything else stays 3.
            var gradeValue = CrewPositionStaff;
            var master = Content.Flyweight.Localize.POOL.Create("MASTER").ToString();
            var manager = Content.Flyweight.Localize.POOL.Create("MANAGER").ToString();
            
            if (master == memberPos.popupList.value)
            {
                gradeValue = CrewPositionMaster;
            }
            else if (manager == memberPos.popupList.value)
            {
                gradeValue = CrewPositionManager;
            }

            var warning = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            var textBody = Content.Flyweight.Localize.POOL.Create("Crew_SetMemberPosition");

            textBody.Set("<Etc>", memberPos.popupList.value);
            // Confirming sends the grant. Cancelling restores the button label from the member's
            // current permission but leaves the popup selection unchanged.
            MessageBox.Open(warning.ToString(),
                            textBody.ToString(),
                            () =>
 {
                var send = GrantGuildMemberPositionReq.Instance();
                send.memberuserno = memberInfo.stock.ID;
                send.position = gradeValue;
                Proxy.Send(send);

                // After granting master, the crew UI is closed and this dialog is destroyed.
                if (master == memberPos.popupList.value)
                {
                    var packet = CrewActionEvent.Instance();
                    packet.action = Define.CrewAction.Close;
                    packet.Execute();
                    Destroy(gameObject);
                }
            }, () =>
 {
                memberPos.SetMemberPostion(memberInfo.stock.permission, false);
            });
        }

        
        /// <summary>
        /// Serializable so the fields can be assigned in the inspector; the properties tolerate
        /// missing references.
        /// </summary>
        [System.Serializable]
        public class CrewMemeberPostion
        {            
            public GameObject root;
            public BoxCollider buttonColl;
            public UILabel buttonLabel;
            public UIPopupList popupList;

            public bool Active
            {
                get { return null == root ? false : root.activeSelf; }
                set { if (null != root) root.SetActive(value); }
            }

            public bool ButtonEnable
            {
                get { return null == buttonColl ? false : buttonColl.enabled; }
                set { if (null != buttonColl) buttonColl.enabled = value; }
            }
            
            /// <summary>
            /// Maps permission to a localization key (4 to MANAGER, 5 to MASTER, any other to
            /// DRIVER) and shows the localized text on the button. The popup selection is moved to
            /// that text only when isInit is true.
            /// </summary>
            public void SetMemberPostion(long permission, bool isInit)
            {
                // Does nothing unless the popup, collider and label are all assigned.
                if (null == popupList || null == buttonColl || null == buttonLabel)
                {
                    return;
                }
                
                switch (permission)
                {
                    case CrewPositionManager:
                        buttonLabel.text = "MANAGER";
                        break;

                    case CrewPositionMaster:
                        buttonLabel.text = "MASTER";
                        break;

                    default:
                        buttonLabel.text = "DRIVER";
                        break;
                }
                
                var position = Content.Flyweight.Localize.POOL.Create(buttonLabel.text);
                buttonLabel.text = position.ToString();
                
                if (isInit)
                {
                    popupList.value = buttonLabel.text;
                }
            }
        }
    }
}
