namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A chased car (HUV): its model, hit points, the exp it gives and the HUV group it is in.
    /// </summary>
    public class HUV : Entity
    {
        public static HUVPool POOL { get { return TableLoaderSingle<HUVPool>.INST; } }

        public string Model { get; private set; }
        public int HP { get; private set; }
        public int Exp { get; private set; }
        public string Group { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string model, group;
            int hp, exp;
            row.Get(Consts.model, out model);
            row.Get(Consts.hp, out hp);
            row.Get(Consts.exp, out exp);
            row.Get(Consts.huv_group, out group);

            Model = model;
            HP = hp;
            Exp = exp;
            Group = group;
        }
    }
}
