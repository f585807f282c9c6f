namespace RALNEZO
{
    /// <summary>
    /// Plain (non-MonoBehaviour) singleton: the instance is made on first use of Inst or INST().
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T inst;

        public static T Inst
        {
            get
            {
                if (null == inst)
                {
                    inst = new T();
                }
                return inst;
            }
        }

        public static T INST()
        {
            return Inst;
        }
    }
}
