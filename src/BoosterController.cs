/*
 * Manages the player's booster gauge and four booster kinds: manual, instant, skid-rush and item.
 * A BoostWarmUp event cancels the current booster, selects the requested one and locks charging. A
 * BoostStart event unlocks charging, starts the booster sound and starts the requested booster
 * with a duration. FixedUpdate updates all four boosters each tick and lets the added boost speed
 * decay while none is active. When activity ends it clears the boost additions, raises BoostEnd
 * and stops the sound. Charge and Lose adjust PlayerStock.CurBooster, and each change is broadcast
 * as BoostChanged.
 */
using UnityEngine;

namespace RALNEZO
{
    public class BoosterController : MonoBehaviour, EventManager.IHandler, IBooster.IBoosterCtrl
    {
        /// <summary>
        /// Single instance, set in Awake under an assertion that none exists yet and cleared in
        /// OnDestroy.
        /// </summary>
        public static BoosterController Inst = null;
        /// <summary>
        /// True from BoostWarmUp until BoostStart; every Charge and Lose call is ignored in that
        /// window.
        /// </summary>
        private bool locked;
        private Effect boostSFX;
        /// <summary>
        /// Whether any booster was active on the previous FixedUpdate. It is used to detect the end
        /// of a boost and to refuse charging during one.
        /// </summary>
        private bool wasBoosterActive;
        /// <summary>
        /// Null until the first BoostWarmUp, so IsActiveBooster needs a warm-up to have happened
        /// before it is read.
        /// </summary>
        private IBooster curBooster;
        private ManualBooster manualBooster = new ManualBooster();
        private InstantBooster instantBooster = new InstantBooster();
        private SkidrushBooster skidrushBooster = new SkidrushBooster();
        private ItemBooster itemBooster = new ItemBooster();

        public bool IsActiveBooster
        {
            get
            {
                return curBooster.IsActive();
            }
        }

        private void Awake()
        {
            Evaluation.ASSERT(null == Inst);
            Inst = this;
        }

        private void OnEnable()
        {
            PerfectDrift.Register(this);
            DriftInput.Register(this);
            BoostWarmUp.Register(this);
            BoostStart.Register(this);
            PlayerAbilityExecuted.Register(this);
        }

        private void OnDisable()
        {
            PerfectDrift.Unregister(this);
            DriftInput.Unregister(this);
            BoostWarmUp.Unregister(this);
            BoostStart.Unregister(this);
            PlayerAbilityExecuted.Unregister(this);
        }

        private void OnDestroy()
        {
            boostSFX = null;
            Inst = null;
        }

        private void FixedUpdate()
        {
            // All four boosters are updated separately so each Update runs every tick whatever
            // curBooster is. Each one receives this controller so it can call IncreaseSpeed and
            // DecreaseSpeed.
            bool flag = instantBooster.Update(this);
            bool flag2 = manualBooster.Update(this);
            bool flag3 = skidrushBooster.Update(this);
            bool flag4 = itemBooster.Update(this);
            if (!flag && !flag2 && !flag3 && !flag4)
            {
                DecreaseSpeed();
            }
            bool flag5 = flag || flag2 || flag3 || flag4;
            // Falling edge of booster activity: the boost additions are zeroed and the end is
            // announced once, not on every idle tick.
            if (wasBoosterActive && !flag5)
            {
                PlayerStock inst = PlayerStock.Inst;
                inst.AddBoostAccel = 0f;
                inst.AddBoostSpeed = 0f;
                BoostEnd.EXECUTE();
                StopBoosterSound();
            }
            wasBoosterActive = flag5;
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is PerfectDrift)
            {
                OnPerfectDriftFinished();
            }
            else if (iEvent is DriftInput)
            {
                DriftInput driftInput = iEvent as DriftInput;
                switch (driftInput.input)
                {
                // Drift inputs add whole amounts from Pref through the int overload, which
                // respects the active-booster block.
                case Define.UserInput.NormalDrift:
                    Charge(MonoSingletonUndying<Pref>.Inst.interAct.boosterCharge.onNormalDrift);
                    break;
                case Define.UserInput.PerfectDrift:
                    Charge(MonoSingletonUndying<Pref>.Inst.interAct.boosterCharge.onPerfectDrift);
                    break;
                }
            }
            else if (iEvent is BoostWarmUp)
            {
                // Locks charging until the booster starts and cancels whatever booster was
                // current, so the newly chosen one replaces it.
                locked = true;
                BoostWarmUp boostWarmUp = iEvent as BoostWarmUp;
                if (curBooster != null)
                {
                    curBooster.ForceCancel();
                }
                if (boostWarmUp.type == Define.BoosterType.Manual)
                {
                    curBooster = manualBooster;
                    manualBooster.Warmup();
                }
                else if (boostWarmUp.type == Define.BoosterType.Instant)
                {
                    curBooster = instantBooster;
                    instantBooster.Warmup();
                }
                else if (boostWarmUp.type == Define.BoosterType.SkidRush)
                {
                    curBooster = skidrushBooster;
                    skidrushBooster.Warmup();
                }
                else if (boostWarmUp.type == Define.BoosterType.UsableItem)
                {
                    curBooster = itemBooster;
                    itemBooster.Warmup();
                }
            }
            else if (iEvent is BoostStart)
            {
                locked = false;
                PlayBoosterSound();
                BoostStart boostStart = iEvent as BoostStart;
                if (boostStart.type == Define.BoosterType.Manual)
                {
                    Status stat = PlayerAbilityWrapper.GetStat();
                    manualBooster.Start(stat.BoostSec, PlayerStock.Inst);
                }
                else if (boostStart.type == Define.BoosterType.Instant)
                {
                    Status stat2 = PlayerAbilityWrapper.GetStat();
                    instantBooster.Start(stat2.BoostSec, PlayerStock.Inst);
                }
                else if (boostStart.type == Define.BoosterType.SkidRush)
                {
                    // Skid-rush runs for a fixed 5 seconds instead of the stat's BoostSec.
                    skidrushBooster.Start(5f, PlayerStock.Inst);
                }
                else if (boostStart.type == Define.BoosterType.UsableItem)
                {
                    Status stat3 = PlayerAbilityWrapper.GetStat();
                    itemBooster.Start(stat3.BoostSec, PlayerStock.Inst);
                }
            }
            else if (iEvent is PlayerAbilityExecuted)
            {
                PlayerAbilityExecuted playerAbilityExecuted = iEvent as PlayerAbilityExecuted;
                if (playerAbilityExecuted.ability is Ability.BoosterCharge)
                {
                    Ability.BoosterCharge boosterCharge = playerAbilityExecuted.ability as Ability.BoosterCharge;
                    // Ability charges are percentages and pass force, so they still apply during
                    // an active boost. They are still refused while locked or while SkidRush
                    // exists.
                    Charge((float)boosterCharge.chargePercent, true);
                }
                else if (playerAbilityExecuted.ability is Ability.SkidRush)
                {
                    // The SkidRush ability starts its booster directly, with no warm-up step.
                    BoostStart boostStart2 = BoostStart.Instance();
                    boostStart2.type = Define.BoosterType.SkidRush;
                    boostStart2.Execute();
                }
            }
        }

        /// <summary>
        /// A perfect drift warms up the instant booster; the start follows from the BoostStart
        /// event.
        /// </summary>
        public void OnPerfectDriftFinished()
        {
            BoostWarmUp boostWarmUp = BoostWarmUp.Instance();
            boostWarmUp.type = Define.BoosterType.Instant;
            boostWarmUp.Execute();
        }

        public void IncreaseSpeed()
        {
            PlayerStock inst = PlayerStock.Inst;
            float speedKM = MonoSingletonUndying<Pref>.Inst.player.booster.speedKM;
            float num = inst.AddBoostSpeed;
            // Grows by speedKM spread over 1.5 s and is capped at speedKM. With speedKM 30 and a
            // 0.02 s frame, it adds 0.4 per call and goes from 0 to full in 1.5 s.
            num += speedKM * (Time.deltaTime / 1.5f);
            if (speedKM <= num)
            {
                num = speedKM;
            }
            inst.AddBoostSpeed = num;
        }

        public void DecreaseSpeed()
        {
            PlayerStock inst = PlayerStock.Inst;
            float speedKM = MonoSingletonUndying<Pref>.Inst.player.booster.speedKM;
            float num = inst.AddBoostSpeed;
            // Decays at half the rise rate, taking 3 s from full to 0, and is floored at 0.
            num -= speedKM * (Time.deltaTime / 3f);
            if (num <= 0f)
            {
                num = 0f;
            }
            inst.AddBoostSpeed = num;
        }

        private void PlayBoosterSound()
        {
            // Stops the previous effect first, so at most one booster sound is held at a time.
            StopBoosterSound();
            boostSFX = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.PlayerBoosterSound);
            EffectInput effectInput;
            effectInput = new EffectInput();
            effectInput.Init();
            effectInput.owner.Target = Player.Inst.transform;
            effectInput.location = Define.Attachement.Root;
            effectInput.managed = true;
            effectInput.followOwner = true;
            boostSFX.Open(effectInput);
            boostSFX.Play();
        }

        private void StopBoosterSound()
        {
            // Nothing is playing; this happens before the first boost or after an earlier stop.
            if (null == boostSFX)
            {
                return;
            }
            boostSFX.Stop();
            MonoSingleton<FXManager>.Inst.Release(boostSFX);
            boostSFX = null;
        }

        public void Charge(int charge)
        {
            if (locked)
            {
                return;
            }
            if (wasBoosterActive)
            {
                return;
            }
            if (PlayerAbilityWrapper.IsExist(Ability.Type.SkidRush))
            {
                return;
            }
            PlayerStock inst = PlayerStock.Inst;
            // No clamping happens here; the value is taken as stored and reported by
            // OnBoostChanged.
            inst.CurBooster += charge;
            OnBoostChanged();
        }

        public void Charge(float chargeRate, bool force)
        {
            if (locked)
            {
                return;
            }
            // force lets percentage charges through during a boost; the lock and the SkidRush
            // check still apply.
            if (wasBoosterActive && !force)
            {
                return;
            }
            if (PlayerAbilityWrapper.IsExist(Ability.Type.SkidRush))
            {
                return;
            }
            PlayerStock inst = PlayerStock.Inst;
            int maxBooster = MonoSingletonUndying<Pref>.Inst.player.booster.maxBooster;
            // Converts a percentage of the gauge maximum, rounding up. With maxBooster 1000, a
            // rate of 25 gives 250 and a rate of 0.05 gives ceil(0.5) = 1.
            int num = Mathf.CeilToInt(maxBooster * (chargeRate * 0.01f));
            inst.CurBooster += num;
            OnBoostChanged();
        }

        public void Lose(int loseBoost)
        {
            if (locked)
            {
                return;
            }
            if (wasBoosterActive)
            {
                return;
            }
            PlayerStock inst = PlayerStock.Inst;
            inst.CurBooster -= loseBoost;
            OnBoostChanged();
        }

        public void OnBoostChanged()
        {
            int maxBooster = MonoSingletonUndying<Pref>.Inst.player.booster.maxBooster;
            // The gauge is rounded to the nearest integer for the event.
            int num = Mathf.RoundToInt(PlayerStock.Inst.CurBooster);
            BoostChanged boostChanged = BoostChanged.Instance();
            boostChanged.cur = num;
            boostChanged.max = maxBooster;
            boostChanged.Execute();
        }
    }
}
