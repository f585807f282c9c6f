using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// One kind of booster. Warmup starts it warming up; when the warmup has run (as long as the
    /// camera takes to come in, CameraPref.boosterWarmup) it raises BoostStart of its kind, and
    /// BoosterController then calls Start. While the boost lasts, each Update has the controller
    /// raise the car's boost speed and returns true.
    /// </summary>
    public abstract class IBooster
    {
        public interface IBoosterCtrl
        {
            void IncreaseSpeed();
            void DecreaseSpeed();
        }

        private float warmupLeft = -1f;
        private float boostLeft = 0f;
        private PlayerStock stock;

        protected abstract Define.BoosterType type { get; }

        public void Warmup()
        {
            var warmup = MonoSingletonUndying<Pref>.Inst.cam.boosterWarmup;
            warmupLeft = 0f < warmup.forwardSpeed ? warmup.maxOffset / warmup.forwardSpeed : 0f;
        }

        public void Start(float sec, PlayerStock stock)
        {
            warmupLeft = -1f;
            boostLeft = sec;
            this.stock = stock;
            stock.IsInBooster = true;
            OnStart(stock);
        }

        /// <summary>What this kind does to the car as it starts.</summary>
        protected virtual void OnStart(PlayerStock stock)
        {
        }

        public bool Update(IBoosterCtrl ctrl)
        {
            if (0f <= warmupLeft)
            {
                warmupLeft -= Time.deltaTime;
                if (warmupLeft < 0f)
                {
                    BoostStart boostStart = BoostStart.Instance();
                    boostStart.type = type;
                    boostStart.Execute();
                }
            }

            if (!IsActive())
            {
                return false;
            }

            ctrl.IncreaseSpeed();
            boostLeft -= Time.deltaTime;
            if (!IsActive())
            {
                End();
            }
            return true;
        }

        public bool IsActive()
        {
            return 0f < boostLeft;
        }

        public void ForceCancel()
        {
            warmupLeft = -1f;
            if (IsActive())
            {
                boostLeft = 0f;
                End();
            }
        }

        private void End()
        {
            if (null != stock)
            {
                stock.IsInBooster = false;
                stock = null;
            }
        }
    }
}
