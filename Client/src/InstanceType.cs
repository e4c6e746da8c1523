/// <summary>
/// Signed-byte enum of eleven members valued one through eleven, so zero matches none.
/// </summary>
public enum InstanceType : sbyte
{
    PVE = 1,
    TimedPVE = 2,
    PVPArena = 3,
    PVPArenaRated = 4,
    PVPLMS = 5,
    PVPMoba = 6,
    Waves = 7,
    MoneyEntry = 8,
    PVPGrid = 9,
    PVPGridTimer = 10,
    SoloArena = 11,
}
