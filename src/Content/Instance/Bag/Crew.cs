namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Crew

    /// <summary>
    /// Every crew known so far (the player's, searched, ranked, battle rivals), by crew id.
    /// </summary>
    public class Crew : IBag<Instance.Crew>
    {
        public static Crew Inst;

        public Crew()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds a crew, or replaces the one with the same id.
        /// </summary>
        public override void Add(Instance.Crew crew)
        {
            RemoveAll(c => c.stock.ID == crew.stock.ID);
            base.Add(crew);
        }

        public bool Get(long id, out Instance.Crew crew)
        {
            crew = Find(c => c.stock.ID == id);
            return null != crew;
        }
    }
}
