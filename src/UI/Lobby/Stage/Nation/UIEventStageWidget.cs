/*
 * Displays one event stage in a lobby list and starts that stage when the player picks it. Open
 * binds an EventStage to stageInst and fills in the name, description, lock overlay, reward rate,
 * gift reward and new mark. OnClick and Unlock both read stageInst, so Open must run before either
 * is used. OnClick, and Unlock (reached through the lock overlay's confirm box), both send the
 * shared StageButtonEvent with OpenEventEquipment for the bound stage. Only OnClick also sets or
 * clears the scenario first.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;
using RALNEZO.Content.Instance;
using EventStage = RALNEZO.Content.Instance.EventStage;

namespace RALNEZO.UI.Lobby.Stage.Nation
{
    public class UIEventStageWidget : MonoBehaviour
    {
        public UILabel     uiName;
        public UILabel     uiDesc;
        public UILabel     uiLifeLabel;
        public UISprite    uiLifeIcon;
        public GameObject  uiNewMark;
        public UIItemWidget   uiGiftWidget;
        public GameObject  uiLocker;
        public UILabel     uiUnlockTimer;
        public UILabel     uiRewardRate;
        public UILabel     uiLockMsg;

        EventStage stageInst;

        public void Awake()
        {
            Evaluation.ASSERT(uiName);
            Evaluation.ASSERT(uiDesc);
            Evaluation.ASSERT(uiLifeLabel);
            Evaluation.ASSERT(uiLifeIcon);
            Evaluation.ASSERT(uiGiftWidget);
            Evaluation.ASSERT(uiNewMark);
            Evaluation.ASSERT(uiLocker);
            Evaluation.ASSERT(uiUnlockTimer);
            Evaluation.ASSERT(uiLockMsg);
            
            // The unlock timer is hidden here on every Awake, and nothing else in this class turns
            // it back on.
            Dev.Log.Warning("시간 처리 확정시까지 스테이지 언락까지 남은시간 비활성화.");
            uiUnlockTimer.gameObject.SetActive(false);

            // The handler is registered once, in Awake, and stays for the object's lifetime.
            // Clicks on the lock overlay then go to TryUnlock.
            UIEventListener.Get(uiLocker).onClick += TryUnlock;
        }

        public void Open(EventStage iNewStage, int index)
        {
            // This value exists only for the assert below, which requires the bound stage to be an
            // event stage.
            bool reservedState = true;

            Evaluation.ASSERT(iNewStage);
            this.stageInst = iNewStage;

            this.gameObject.SetActive(true);

            Evaluation.ASSERT(iNewStage);
            Evaluation.ASSERT(reservedState == iNewStage.isEventStage);

            this.uiName.text = StageHelper.Name(this.stageInst);
            this.uiDesc.text = StageHelper.Desc(this.stageInst);

            // Any state other than None shows the lock overlay with its localized replay message.
            // Clicking that overlay leads to TryUnlock.
            if (stageInst.stock.state != Define.StageState.None)
            {
                RALNEZO.Content.Instance.Localize l = RALNEZO.Content.Flyweight.Localize.POOL.Create("Play_again_now_with_40_Cash");
                uiLockMsg.text = l.ToString();
                uiLocker.SetActive(true);
            }
            else
            {
                uiLocker.SetActive(false);
            }

            // This replaces the text set a few lines above: the value from StageHelper.Desc is
            // used as a localization key.
            uiDesc.text = RALNEZO.Content.Flyweight.Localize.POOL.Create(StageHelper.Desc(stageInst)).ToString();

            // The list position picks the shown reward rate: 0 gives 10%, 1 gives 30%, 2 gives
            // 50%, and any other index, negative ones included, gives 80%.
            switch (index)
            {
                case 0:
                    uiRewardRate.text = "10%";
                    break;
                case 1:
                    uiRewardRate.text = "30%";
                    break;
                case 2:
                    uiRewardRate.text = "50%";
                    break;
                default:
                    uiRewardRate.text = "80%";
                    break;
            }

            uiGiftWidget.Open(StageHelper.Reward(stageInst));
            // The new mark appears only when StageHelper reports the state None.
            bool isNew = StageHelper.State(stageInst) == Define.StageState.None;
            uiNewMark.SetActive(isNew ? true : false);
        }

        public void OnClick()
        {
            // A never-played stage gets the scenario whose ID matches its flyweight. Otherwise the
            // scenario is set to null, so one left from an earlier stage does not carry over.
            if (this.stageInst.IsPlayedNever())
            {
                Singleton<ScenarioProcess>.Inst.Scenario = Scenario.POOL.Get(stageInst.stock.flyweight.ID);
            }
            else
            {
                Singleton<ScenarioProcess>.Inst.Scenario = null;
            }
            // The shared event instance is filled in first, then executed.
            var stageButtonEvent = StageButtonEvent.Instance();
            stageButtonEvent.action    = Define.StageAction.OpenEventEquipment;
            stageButtonEvent.iStageInst = this.stageInst;
            stageButtonEvent.Execute();
        }

        public void TryUnlock(GameObject go)
        {
            if (stageInst == null)
                return;
            var l = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            // The message depends on the daily event stage count and the VIP bonus for the
            // account's VIP level. For example, with bonus 3 and count 3 the difference is 0, so
            // the first message is used; any other difference, including a negative one, gives the
            // second. Confirming calls Unlock; cancelling does nothing.
            var count = MyAccount.Inst.stock.dailyreset_eventstagecount;
            string msg = string.Empty;
            var vipSturts = VIP.Pool.Get(MyAccount.Inst.stock.viplevel);
            int vipCount = vipSturts.GetEffectValue("ve_daily_eventstage_count_bonus");
            
            if (vipCount - count == 0)
            {
                msg = RALNEZO.Content.Flyweight.Localize.POOL.Create("Starting_game_will_requires_1Cash_and_Stamina_Start_Game").ToString();
            }
            else
            {
                msg = RALNEZO.Content.Flyweight.Localize.POOL.Create("Playing_the_game_will_use").ToString();
            }
            MessageBox.Open(l.ToString(), msg,
                Unlock, () => { }, MessageBox.Type.Message);
        }

        /// <summary>
        /// Sends the same event as OnClick but leaves the scenario unchanged. It does nothing if no
        /// stage was bound.
        /// </summary>
        public void Unlock()
        {
            if (this.stageInst == null)
                return;


            var stageButtonEvent = StageButtonEvent.Instance();
            stageButtonEvent.action    = Define.StageAction.OpenEventEquipment;
            stageButtonEvent.iStageInst = this.stageInst;
            stageButtonEvent.Execute();
        }
     
    }
}
