namespace RALNEZO.Ability
{
    /// <summary>
    /// Kinds of ability. Container keeps one list of dynamic abilities per kind, indexed by this
    /// value, so the count (17) must match its array.
    /// </summary>
    public enum Type
    {
        // stats
        Speed,
        Accel,
        Crash,
        Boost,
        AllStat,

        // reward amplifiers
        MitoAmp,
        ExpAmp,
        ScoreAmp,
        ComboAmp,

        // usable items and skills
        BoosterFull,
        EmergencyFuel,
        TurboOnImpact,
        QualityFuel,
        BoosterCharge,
        SkidRush,
        Magnetic,
        Shield,
    }
}
