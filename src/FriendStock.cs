/*
 * Keeps the companion car's speed tied to the player's current speed and reports its lane from its
 * sideways shift. Open and Close handle an optional guard rail and reset the boost and mission
 * flags, and InstancBoost and BoostCancel switch which speed rule UpdateSpeed applies.
 */
using System.Linq;
using UnityEngine;

namespace RALNEZO
{
    public class FriendStock : CarStock
    {
        /// <summary>
        /// Set by InstancBoost and cleared only by BoostCancel or Open.
        /// </summary>
        bool boosterOn;

        /// <summary>
        /// Speed multipliers against the player: at player speed 100 the car runs 90 normally and
        /// 110 when boosted.
        /// </summary>
        float slowThenPlayer = 0.9f;
        float fasterThenPlayer = 1.1f;

        public bool missionFinished;

        public GuardRail guardRail = null;

        public override int laneNum
        {
            get
            {
                TrackPref.BuildTime buildtimePref = MonoSingletonUndying<Pref>.Inst.track.buildtime;
                float laneWidth = buildtimePref.laneWidth;
                float laneCount = buildtimePref.laneCount;
                // Counts lanes from the track's edge: laneWidth 4, laneCount 3 and shiftDist -2
                // give (12 - 2) / 4 = 2.5, truncated to 2.
                float laneNum = (laneWidth * laneCount + posInfo.shiftDist) / laneWidth;
                return (int)laneNum;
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

        public void Open()
        {
            if (null != guardRail)
            {
                guardRail.gameObject.SetActive(true);
            }

            mMaxSpeed = PlayerStock.Inst.curSpeed * fasterThenPlayer;
            boosterOn = false;
            missionFinished = false;
        }

        public void Close()
        {
            if (null != guardRail)
            {
                Destroy(guardRail.gameObject);
                guardRail = null;
            }
        }

        public override void UpdateSpeed()
        {
            if (missionFinished)
            {
                PlayerStock playerStock = PlayerStock.Inst;
                // After the mission, speed only rises and never falls below 1.1 times the
                // player's.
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

            if (curSpeed < 30f)
                curSpeed = 20f;

            // Ratio to the player's top speed, capped at 1.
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
