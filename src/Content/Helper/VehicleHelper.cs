namespace RALNEZO.Content.Helper
{
    public static class VehicleHelper
    {
        /// <summary>
        /// Levels per car grade: a car goes up a grade at levels 21, 41, 61... (SynthClassUpBoard
        /// plays on those).
        /// </summary>
        public const int LevelsPerGrade = 20;

        /// <summary>
        /// 1 for levels 1 to 20, 2 for 21 to 40, and so on.
        /// </summary>
        public static int Grade(long level)
        {
            return (int)((System.Math.Max(1, level) - 1) / LevelsPerGrade) + 1;
        }

        /// <summary>
        /// The sprite of a car's grade mark: the big mark for popups, rewards and shop lists, the
        /// small one for the lobby's ability bar.
        /// </summary>
        public static string GetGradeIconName(long level, bool big = true)
        {
            return string.Format(big ? "Grade_Big_{0}" : "Grade_{0}", Grade(level));
        }
    }
}
