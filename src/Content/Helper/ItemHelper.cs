namespace RALNEZO.Content.Helper
{
    public static class ItemHelper
    {
        /// <summary>
        /// Which cars a part fits, by its Class: 1 the A-grade cars, 2 the B-grade ones, any other
        /// class by number; items without a class (decoration, usable items) fit any car and get an
        /// empty text. Takes an owned item, an item entry or a shop product.
        /// </summary>
        public static string EquipableDesc(IContent iContent)
        {
            Flyweight.Item item = Instance.Item.GetFlyweight(iContent);
            if (iContent is Flyweight.Shop)
                item = Flyweight.Item.POOL.Get((iContent as Flyweight.Shop).ItemId);

            if (null == item || 0 == item.Class)
                return string.Empty;

            switch (item.Class)
            {
                case 1: return Flyweight.Localize.POOL.Create(UIConsts.AVAILABLE_FOR_A_GRADE_CAR).ToString();
                case 2: return Flyweight.Localize.POOL.Create(UIConsts.AVAILABLE_FOR_B_GRADE_CAR).ToString();
                default: return string.Format(Consts.EquipableFormat, item.Class);
            }
        }
    }
}
