/*
 * Builds client mission progress either from a mission definition alone or from main and daily
 * mission list entries. Each is linked to its definition through the main or daily pool, depending
 * on whether a day ID is set. Completion and the progress ratio are derived from the current and
 * end values whenever state is set, and the ++ operator advances progress by one, clamped at the
 * end value.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Mission

    public class Mission : IInstance
    {
        private Stock mStock;

        public Mission(RALNEZO.Content.Flyweight.Mission fly)
        {
            // Clear gives ID an empty string and flyweight null before the fields are filled.
            mStock.Clear();

            mStock.ID = fly.ID;
            // Built from a definition only: the current value stays 0 and ValueRate keeps its
            // default of 0.
            mStock.endValue = (int)fly.Value;
            mStock.flyweight = fly;
            Dirty();
        }

        public Mission(ListMainMissionRes.Missions mission)
        {
            mStock.Clear();

            mStock.ID = mission.missionid;
            mStock.curValue = (int)mission.curvalue;
            mStock.endValue = (int)mission.endvalue;

            mStock.isClear = (mission.curvalue >= mission.endvalue) ? true : false;
            // Main missions count as rewarded only when the server flag equals 1, while daily
            // missions count as rewarded as soon as they are cleared.
            mStock.isGetReward = (1 == mission.rewarded) ? true : false;

            // Progress ratio capped at 1; for example, 3 of 5 gives 0.6 and 7 of 5 gives 1.
            ValueRate = Mathf.Min(1, (float)mStock.curValue / (float)mStock.endValue);

            Link(ref mStock);

            Dirty();
        }

        public Mission(ListDailyMissionRes.Missions mission)
        {
            mStock.Clear();

            mStock.ID = mission.missionid;
            mStock.curValue = (int)mission.curvalue;
            mStock.endValue = (int)mission.endvalue;

            mStock.dayID = mission.dayid;
            mStock.endTime = mission.endtime;

            mStock.isClear = (mission.curvalue >= mission.endvalue) ? true : false;
            mStock.isGetReward = mStock.isClear; // 즉시보상

            ValueRate = Mathf.Min(1, (float)mStock.curValue / (float)mStock.endValue);

            Link(ref mStock);

            Dirty();
        }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;

                // The setter recomputes isClear and ValueRate from the new counts, so a stored
                // cleared flag always matches them.
                mStock.isClear = (mStock.curValue >= mStock.endValue) ? true : false;
                ValueRate = Mathf.Min(1, (float)mStock.curValue / (float)mStock.endValue);

                Dirty();
            }
        }

        public bool IsActMission
        {
            get { return 0 < mStock.curValue; }
        }

        public string Type
        {
            get
            {
                if (null == stock.flyweight)
                {
                    return string.Empty;
                }
                return stock.flyweight.Type;
            }
        }

        public float ValueRate { get; private set; }

        private void Link(ref Stock stock)
        {
            // A day ID of 0 marks a main mission; the lookup fills mStock.flyweight from the
            // matching pool.
            if (0 == mStock.dayID)
            {
                Flyweight.Mission.MAIN_POOL.Get(mStock.ID, out mStock.flyweight);
            }
            else
            {
                Flyweight.Mission.DAILY_POOL.Get(mStock.ID, out mStock.flyweight);
            }
        }

        public struct Stock
        {
            public string ID;
            public RALNEZO.Content.Flyweight.Mission flyweight;

            public int curValue;
            public int endValue;

            public long dayID;
            public float endTime;

            public bool isClear;
            public bool isGetReward;

            public Stock(Stock s)
            {
                ID = s.ID;
                flyweight = s.flyweight;
                curValue = s.curValue;
                endValue = s.endValue;
                dayID = s.dayID;
                endTime = s.endTime;
                isClear = s.isClear;
                isGetReward = s.isGetReward;
            }

            public void Clear()
            {
                flyweight = null;
                ID = string.Empty;
                curValue = 0;
                endValue = 0;
                
                dayID = 0;
                endTime = 0f;

                isClear = false;
                isGetReward = false;
            }

            public static Stock operator ++ (Stock s)
            {
                // Example with end value 3: 2 becomes 3 and clears, and another ++ gives 4, which
                // is clamped back to 3. The result is returned as a new copy.
                ++s.curValue;

                s.isClear = (s.curValue >= s.endValue) ? true : false;

                if (s.isClear)
                {
                    s.curValue = s.endValue;
                }
                return new Stock(s);
            }
        }
    }
}
