namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Words that may not be used, from the slang lists of every service country (one word a row).
    /// </summary>
    public class SlangFilterPool : WordFilterPool<SlangFilterPool>
    {
        void Awake()
        {
            LoadWords(Consts.wordFilterUSslang, Consts.wordFilterKRslang, Consts.wordFilterTWslang);
        }
    }
}
