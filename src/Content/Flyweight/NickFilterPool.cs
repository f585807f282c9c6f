namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Words that may not be used, from the nickname lists of every service country (one word a row).
    /// </summary>
    public class NickFilterPool : WordFilterPool<NickFilterPool>
    {
        void Awake()
        {
            LoadWords(Consts.wordFilterUSnickname, Consts.wordFilterKRnickname, Consts.wordFilterTWnickname);
        }
    }
}
