using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// A PvP rival's car state on top of CarStock: its account's car and ability stat (its top speed
    /// from it), opened on the player's cell when the rival joins the race.
    /// </summary>
    public class RivalStock : CarStock
    {
        public Ability.Status stat;
        public bool engineStarted;
        public bool missionFinished;
        public bool dead;

        public void Open(Content.Instance.OtherAccount account, Define.Car carType, Cell startCell)
        {
            mType = carType;
            iFlyweight = Content.Flyweight.Vehicle.Extract(account);
            // Its car's and driver's stats, as the player's own; the top speed is the speed stat in km/h.
            stat = account.vehicle.GetStat();
            stat.Append(account.character.GetStatWithSkill());
            maxSpeed = Utility.KMH2MSec(stat.speedAbstract);
            posInfo.Open();
            posInfo.cell = startCell;
            engineStarted = false;
            missionFinished = false;
            dead = false;
        }

        public void Close()
        {
            engineStarted = false;
            posInfo.Close();
        }
    }
}
