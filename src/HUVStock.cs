/*
 * Holds per-car HUV state: flee and dead flags, spawn and flee times, a guard rail link, and hit
 * points clamped at zero. Open resets it for a fresh run. UpdateSpeed ties the car's speed to the
 * player's current speed through two fixed multipliers.
 */
using RALNEZO.Content.Flyweight;
namespace RALNEZO
{
    using UnityEngine;

    public class HUVStock : CarStock
    {
        public bool flee = false;
        public bool dead = false;
        public float spawnAt = 0.0f;
        public float fleeAt = 0.0f;
        public GuardRail guardRail = null;

        float slowThenPlayer = 0.8f;
        float fasterThenPlayer = 1.3f;

        bool boosterOn = false;

        // HIT POINT
        int mCurHitPoint = 0;
        /// <summary>
        /// Negative values clamp to 0, so setting 5 - 8 stores 0.
        /// </summary>
        public int curHitPoint
        {
            get
            {
                return mCurHitPoint;
            }

            set
            {
                mCurHitPoint = value;

                if (mCurHitPoint < 0)
                {
                    mCurHitPoint = 0;
                }
            }
        }

        int mMaxHitPoint = 0;
        public int maxHitPoint
        {
            get
            {
                return mMaxHitPoint;
            }

            set
            {
                mMaxHitPoint = value;

                if (mMaxHitPoint < 0)
                {
                    mMaxHitPoint = 0;
                }
            }
        }

        /// <summary>
        /// Derived from lane width, lane count and the lateral shift, and writes are ignored. Width
        /// 4, count 3 and shift -2 give (12 - 2) / 4 = 2.5, which truncates to 2.
        /// </summary>
        public override int laneNum
        {
#region hard dependency
            //  Cell.lanes을 여기서 사용할 수 없음. test 8에서 lane 개수가 변경됨에 따라
            //  Cell에서 lane의 개수를 5개로 대응한다해도 없앨 수 없는 문제
#endregion
            get
            {
                TrackPref.BuildTime buildTimePref = Pref.Inst.track.buildtime;
                float laneWidth = buildTimePref.laneWidth;
                float laneCount = buildTimePref.laneCount;
                float dist = (laneWidth * laneCount + posInfo.shiftDist) / laneWidth;
                return (int)dist;
            }

            set
            {
            }
        }

        protected override void OnDestroy()
        {
            Close();

            guardRail = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Shows the guard rail, refills hit points from the flyweight's HP, sets max speed to 0.8
        /// times the player's speed, and clears the boost and flee flags.
        /// </summary>
        public void Open()
        {
            if (null != guardRail)
                guardRail.gameObject.SetActive(true);

            var _iFlyweight = iFlyweight as RALNEZO.Content.Flyweight.HUV;
            mMaxHitPoint = _iFlyweight.HP;
            mCurHitPoint = mMaxHitPoint;

            mMaxSpeed = PlayerStock.Inst.curSpeed * slowThenPlayer;

            boosterOn = false;
            flee = false;
            dead = false;
        }

        public void Close()
        {
            if (null != guardRail)
                guardRail.gameObject.SetActive(false);
        }

        /// <summary>
        /// A fleeing car keeps any higher current speed but never drops below 1.3 times the
        /// player's speed. Boosting uses exactly 1.3 times, otherwise 0.8 times, and any result
        /// under 20 is raised to 20. With the player at 20, the normal 16 becomes 20.
        /// </summary>
        public override void UpdateSpeed()
        {
            if (flee)
            {
                PlayerStock playerStock = PlayerStock.Inst;
                curSpeed = Mathf.Max(curSpeed, playerStock.curSpeed * fasterThenPlayer);
            }
            else if (boosterOn)
            {
                curSpeed = PlayerStock.Inst.curSpeed * fasterThenPlayer;
            }
            else
            {
                curSpeed = PlayerStock.Inst.curSpeed * slowThenPlayer;
            }

            if (curSpeed < 20)
                curSpeed = 20;

            mSpeedFactor = Mathf.Min(1.0f, mCurSpeed / PlayerStock.Inst.maxSpeed);
        }

        public override void InstancBoost()
        {
            boosterOn = true;
        }

        public override void BoostCancel()
        {
            boosterOn = false;
        }
    }
}
