/*
 * Drives a UISlider gauge from game events in one of two modes chosen by isMainGuage. A main gauge
 * shows main fuel against its max, also writes the durability of PlayerStock.Inst into the same
 * slider, and plays a scale tween once when fuel enters warning. A sub gauge shows sub fuel,
 * starts hidden, opens when a QualityFuel or EmergencyFuel ability executes and hides when sub
 * fuel is near zero. Listeners are registered in Awake and removed in OnDestroy.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 燃料残量を表示する
    /// FuelChangedを受け取る
    /// </summary>
    public class FuelInfo : MonoBehaviour, EventManager.IHandler
    {
        #region メンバ変数
        UISlider slider = null;
        TweenScale tween = null;
        /// <summary>
        /// True once the warning tween has started, so repeated warning events don't restart it.
        /// </summary>
        bool warning = false;

        /// <summary>
        /// メインゲージか否か
        /// </summary>
        public bool isMainGuage = true;
        #endregion

        // lifecycle
        void Awake()
        {
            FuelChanged.Register(this);
            DurabilityChanged.Register(this);
            // isMainGuage is read here and again in OnDestroy, so it must be set before Awake and
            // stay the same for registration and removal to match.
            if (!isMainGuage)
            {
                PlayerAbilityExecuted.Register(this);
            }
        }
        void OnDestroy()
        {
            tween = null;
            slider = null;
            FuelChanged.Unregister(this);
            DurabilityChanged.Unregister(this);
            if (!isMainGuage)
            {
                PlayerAbilityExecuted.Unregister(this);
            }
        }
        void Start()
        {
            tween = GetComponent<TweenScale>();
            slider = GetComponent<UISlider>();
            Evaluation.ASSERT(tween);
            Evaluation.ASSERT(slider);

            slider.value = 1;

            //当初は隠しておく
            if (!isMainGuage)
            {
                // Hide only deactivates the object and leaves the listeners registered, so the
                // hidden gauge can still be reopened by an ability event.
                Hide();
            }
        }

        void OnEnable()
        {
        }
        void OnDisable()
        {
            // Clearing the flag lets the tween play again at the next warning after the object is
            // re-enabled.
            warning = false;
        }

        // メッセージハンドラ
        public void OnEvent(IEvent iEvent)
        {
            if (typeof(FuelChanged) == iEvent.GetType())
            {
                FuelChanged e = iEvent as FuelChanged;
                if (isMainGuage)
                {
                    slider.value = e.mainCurrent / e.mainMax;

                    //最後の一滴ならば
                    if (e.warning)
                    {
                        if (!warning)
                        {
                            warning = true;
                            tween.PlayForward();
                        }
                    }
                    else
                    {
                        warning = false;
                        tween.ResetToBeginning();
                    }
                }
                else
                {
                    // Sub fuel is scaled by the main max, so subCurrent 30 with mainMax 100 gives
                    // a bar of 0.3.
                    float barRate = e.subCurrent / e.mainMax;
                    slider.value = barRate;
                    if (e.subCurrent < 0.001f)
                    {
                        Hide();
                    }

                }
            }
            else if (iEvent is DurabilityChanged)
            {
                if (isMainGuage)
                {
                    DurabilityChanged e = iEvent as DurabilityChanged;
                    if (e.stock != PlayerStock.Inst)
                    {
                        return;
                    }
                    // The cast makes the division floating point, so cur 3 and max 4 give 0.75
                    // rather than 0.
                    slider.value = (float)e.cur / e.max;
                }
            }
            else if (iEvent is PlayerAbilityExecuted)
            {
                if (!isMainGuage)
                {
                    PlayerAbilityExecuted e = iEvent as PlayerAbilityExecuted;
                    //豊潤燃料ならば
                    if (e.ability is RALNEZO.Ability.QualityFuel)
                    {
                        Open();
                    }
                    //緊急用代替燃料ならば
                    else if (e.ability is RALNEZO.Ability.EmergencyFuel)
                    {
                        Open();
                    }
                }
            }
        }

        /// <summary>
        /// 非表示にする
        /// </summary>
        void Hide()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 表示にする
        /// </summary>
        void Open()
        {
            gameObject.SetActive(true);
        }
    }
}
