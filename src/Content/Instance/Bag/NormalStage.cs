using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ NormalStage

    /// <summary>
    /// The normal stages the player has a record of, from the server's stage list.
    /// </summary>
    public class NormalStage : IBag<Instance.NormalStage>
    {
        public static NormalStage Inst;

        public NormalStage()
        {
            Inst = this;
        }

        public Instance.NormalStage Get(string id)
        {
            return Find(stage => stage.stock.ID == id);
        }

        /// <summary>
        /// Puts a changed stage in place of the one with its id (adds it when there is none).
        /// </summary>
        public void OnChange(Instance.NormalStage stage)
        {
            int index = list.FindIndex(s => s.stock.ID == stage.stock.ID);
            if (index < 0)
                list.Add(stage);
            else
                list[index] = stage;
            Dirty();
        }

        /// <summary>
        /// The stages of one nation, in the order of the stage table.
        /// </summary>
        public List<IStage> Collect(string nationID)
        {
            List<Instance.NormalStage> stages = list.FindAll(stage =>
                null != stage.stock.flyweight && stage.stock.flyweight.NationFly.ID == nationID);
            stages.Sort((a, b) => a.stock.flyweight.IDNum.CompareTo(b.stock.flyweight.IDNum));
            return stages.ConvertAll<IStage>(stage => stage);
        }
    }
}
