namespace RALNEZO
{
    /// <summary>
    /// A traffic car's state on top of CarStock; dead once it has been wrecked.
    /// </summary>
    public class TrafficStock : CarStock
    {
        public bool dead;

        protected override void Awake()
        {
            base.Awake();
            mType = Define.Car.Traffic;
        }
    }
}
