/// <summary>
/// Byte enum with eight explicitly numbered members, zero through seven.
/// </summary>
public enum DamageType : byte
{
    Hit = 0,
    Miss = 1,
    Critical = 2,
    Absorbed = 3,
    Regen = 4,
    Resisted = 5,
    Dodged = 6,
    DistanceMiss = 7
}
