namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Character

    /// <summary>
    /// The characters (drivers) the player owns.
    /// </summary>
    public class Character : IBag<Instance.Character>
    {
        public static Character Inst;

        public Character()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds a character, or replaces the one with the same id.
        /// </summary>
        public override void Add(Instance.Character character)
        {
            RemoveAll(c => c.stock.ID == character.stock.ID);
            base.Add(character);
        }

        public Instance.Character Get(string id)
        {
            return Find(character => character.stock.ID == id);
        }
    }
}
