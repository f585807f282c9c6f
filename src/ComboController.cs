/*
 * Counts a combo of perfect drifts. Each PerfectDrift increments PlayerStock.CurComboCount, caps
 * it at maxCombo and broadcasts ComboSuccess. Update runs the worker delegate, which is either
 * Nothing or TimeChecking. While TimeChecking runs, time builds up outside drifts; once it reaches
 * ComboExpireAtSec, Reset raises ComboFailed, zeroes the count and returns the worker to Nothing.
 */
using UnityEngine;

namespace RALNEZO
{
    public class ComboController : MonoBehaviour, EventManager.IHandler
    {
        public static ComboController Inst = null;
        private float time;
        private Worker worker;

        private void Awake()
        {
            Evaluation.ASSERT(null == Inst);
            Inst = this;
            // Starts idle so no expiry time builds up before the first combo.
            worker = Nothing;
        }

        private void Start()
        {
            float comboExpireAtSec = MonoSingletonUndying<Pref>.Inst.combo.ComboExpireAtSec;
            float comboRepeatAt = MonoSingletonUndying<Pref>.Inst.combo.comboRepeatAt;
            // Only warns about the configured ComboExpireAtSec and comboRepeatAt values; nothing
            // else depends on the check here.
            if (comboExpireAtSec <= comboRepeatAt)
            {
                Dev.Log.Warning("[DC] ComboExpireAtSec is less than or equal to ComboRepeatAt");
            }
        }

        private void OnEnable()
        {
            PerfectDrift.Register(this);
        }

        private void OnDisable()
        {
            PerfectDrift.Unregister(this);
        }

        private void Update()
        {
            worker();
        }

        private void OnDestroy()
        {
            Inst = null;
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent.GetType() == typeof(PerfectDrift))
            {
                Add();
            }
            else
            {
                // Only PerfectDrift is registered, so any other event type is asserted against.
                Evaluation.ASSERT(false);
            }
        }

        private void Nothing()
        {
        }

        private void TimeChecking()
        {
            // The expiry timer pauses during a drift, so a combo cannot run out mid-drift.
            if (null != PlayerStock.Inst && PlayerStock.Inst.IsInDrift)
            {
                return;
            }
            float comboExpireAtSec = MonoSingletonUndying<Pref>.Inst.combo.ComboExpireAtSec;
            time += Time.deltaTime;
            // With ComboExpireAtSec 3, the combo fails after 3 s of accumulated non-drift time
            // since the last perfect drift.
            if (comboExpireAtSec <= time)
            {
                Reset();
            }
        }

        public void Add()
        {
            PlayerStock inst = PlayerStock.Inst;
            int maxCombo = MonoSingletonUndying<Pref>.Inst.combo.maxCombo;
            inst.CurComboCount++;
            time = 0f;
            worker = TimeChecking;
            // Increments first, then clamps. At the cap, each new perfect drift still restarts the
            // timer and still sends ComboSuccess with cur equal to max.
            if (maxCombo <= inst.CurComboCount)
            {
                inst.CurComboCount = maxCombo;
            }
            ComboSuccess comboSuccess = ComboSuccess.Instance();
            comboSuccess.max = maxCombo;
            comboSuccess.cur = inst.CurComboCount;
            comboSuccess.Execute();
        }

        public void Reset()
        {
            // ComboFailed is raised before the count is cleared.
            ComboFailed.EXECUTE();
            PlayerStock inst = PlayerStock.Inst;
            if (null != inst)
            {
                inst.CurComboCount = 0;
            }
            time = 0f;
            worker = Nothing;
        }

        private delegate void Worker();
    }
}
