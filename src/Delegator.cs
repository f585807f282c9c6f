/*
 * Declares shared callback delegate types, plus DoNothing, a no-op that matches the VOID
 * signature.
 */
namespace RALNEZO
{
    public class Delegator
    {
        public delegate void VOID();
        public delegate bool BOOL();
        public delegate int INT();
        public delegate void LoadingStep(Loading.Step step);
        public delegate void CSV(CSVRow row);

        public static void DoNothing() {}
    }
}
