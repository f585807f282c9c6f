using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The player's car state on top of CarStock: steering, booster gauge and boost speed, combo,
    /// fuel and the next checkpoint. While the car moves its fuel burns, sub fuel first, one unit a
    /// second; passing the next checkpoint's distance raises PlayerPassCheckPoint, which fills the
    /// main fuel again, to a capacity that shrinks by PlayerPref.fuel.decreasingPerCheckPont at each
    /// checkpoint (by maxDecreasingCapacity at most). Running dry raises RunOutFuel once; when no
    /// handler put fuel back (an item, or the tutorial's checkpoint), the run is over as soon as the
    /// car has stopped.
    /// </summary>
    public class PlayerStock : CarStock, EventManager.IHandler
    {
        public static PlayerStock Inst = null;

        public int CurComboCount;
        public bool IsInBooster;
        public float AddBoostSpeed;
        public float AddBoostAccel;

        /// <summary>Steering, in degrees a second: negative to the left.</summary>
        public float LocalWheelDir;
        /// <summary>The accelerator held (from EngineStart on): AccelPedalController presses the pedal when it turns on and lets it go when it turns off.</summary>
        public bool drive;
        public float braking;
        public float distFromCenterLineOnImpact;

        public double nextCheckPontPos;
        public uint nextCheckPontIndex;

        public float MaxMainFuel;
        public float CurMainFuel;
        public float MaxSubFuel;
        public float CurSubFuel;

        private float curBooster;
        private bool ranOutOfFuel;
        private bool gameOver;
        private int curKM = -1;

        /// <summary>The booster gauge, kept between 0 and PlayerPref.booster.maxBooster.</summary>
        public float CurBooster
        {
            get { return curBooster; }
            set { curBooster = Mathf.Clamp(value, 0f, MonoSingletonUndying<Pref>.Inst.player.booster.maxBooster); }
        }

        protected override void Awake()
        {
            base.Awake();
            Inst = this;
            mType = Define.Car.Player;

            var pref = MonoSingletonUndying<Pref>.Inst;
            // The car's top speed is its speed stat (car level, parts, driver) in km/h.
            maxSpeed = Utility.KMH2MSec(PlayerAbilityWrapper.GetStat().speedAbstract);
            MaxMainFuel = CurMainFuel = pref.player.fuel.startingCapacity;
            nextCheckPontPos = pref.checkPoint.distance;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            PlayerPassCheckPoint.Register(this);
            EngineStart.Register(this);
        }

        protected override void OnDisable()
        {
            PlayerPassCheckPoint.Unregister(this);
            EngineStart.Unregister(this);
            base.OnDisable();
        }

        public void OnEvent(IEvent iEvent)
        {
            // There is no pedal: the accelerator goes down when the countdown starts the engine.
            if (iEvent is EngineStart)
            {
                drive = true;
            }
            else if (iEvent is PlayerPassCheckPoint)
            {
                var fuel = MonoSingletonUndying<Pref>.Inst.player.fuel;
                MaxMainFuel = fuel.startingCapacity - Mathf.Min(nextCheckPontIndex * fuel.decreasingPerCheckPont, fuel.maxDecreasingCapacity);
                CurMainFuel = MaxMainFuel;
                ranOutOfFuel = false;
                NotifyFuel();
            }
        }

        protected override void OnDestroy()
        {
            if (this == Inst)
            {
                Inst = null;
            }
            base.OnDestroy();
        }

        public void OnUserInput(Define.UserInput userInput)
        {
            float angularSpeed = MonoSingletonUndying<Pref>.Inst.player.drive.angularSpeed;
            switch (userInput)
            {
            case Define.UserInput.LeftTurn:
                LocalWheelDir = -angularSpeed;
                break;
            case Define.UserInput.RightTurn:
                LocalWheelDir = angularSpeed;
                break;
            case Define.UserInput.Straight:
                LocalWheelDir = 0f;
                break;
            }
        }

        /// <summary>The pedal's share of the top speed (no more than forcedMaxSpeed), plus the boost speed.</summary>
        public override void UpdateSpeed()
        {
            float top = Mathf.Min(maxSpeed * speedModifyFactor, forcedMaxSpeed);
            curSpeed = top * accelPedal + Utility.KMH2MSec(AddBoostSpeed);
            SpeedFactor = 0f < maxSpeed ? curSpeed / maxSpeed : 0f;
            // The speed label hears of each whole km/h the speed changes by.
            if ((int)(curSpeed * 3.6f) != curKM)
            {
                curKM = (int)(curSpeed * 3.6f);
                SpeedChanged speedChanged = SpeedChanged.Instance();
                speedChanged.maxKM = maxSpeed * 3.6f;
                speedChanged.curKM = curKM;
                speedChanged.Execute();
            }
        }

        private void FixedUpdate()
        {
            if (ranOutOfFuel)
            {
                // A handler of RunOutFuel may have put fuel back; otherwise the run ends once the
                // released pedal has brought the car to a stop.
                if (0f < CurMainFuel + CurSubFuel)
                {
                    ranOutOfFuel = false;
                    NotifyFuel();
                }
                else if (curSpeed <= float.Epsilon && false == gameOver)
                {
                    gameOver = true;
                    GameOver.EXECUTE();
                }
                return;
            }

            if (curSpeed <= float.Epsilon || null == cell)
            {
                return;
            }

            if (nextCheckPontPos <= TotalMoved)
            {
                PlayerPassCheckPoint.EXECUTE();
            }

            float burn = Time.deltaTime;
            float fromSub = Mathf.Min(CurSubFuel, burn);
            CurSubFuel -= fromSub;
            CurMainFuel = Mathf.Max(0f, CurMainFuel - (burn - fromSub));
            NotifyFuel();

            if (CurMainFuel + CurSubFuel <= 0f)
            {
                ranOutOfFuel = true;
                RunOutFuel.Instance().Execute();
            }
        }

        private void NotifyFuel()
        {
            FuelChanged fuelChanged = FuelChanged.Instance();
            fuelChanged.mainMax = MaxMainFuel;
            fuelChanged.mainCurrent = CurMainFuel;
            fuelChanged.subMax = MaxSubFuel;
            fuelChanged.subCurrent = CurSubFuel;
            fuelChanged.warning = CurMainFuel + CurSubFuel < MaxMainFuel * 0.2f;
            fuelChanged.Execute();
        }
    }
}
