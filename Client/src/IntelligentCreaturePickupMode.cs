/// <summary>
/// Byte enum with two explicit values: Automatic 0 and SemiAutomatic 1.
/// </summary>
public enum IntelligentCreaturePickupMode : byte
{
    Automatic = 0,
    SemiAutomatic = 1
}
