/// <summary>
/// Signed-byte enum: None is zero, and the four others are valued one to four.
/// </summary>
public enum EventType : sbyte
{
    None = 0,
    MonsterSlay = 1,
    Invasion = 2,
    DailyBoss = 3,
    WeeklyBoss = 4,
}
