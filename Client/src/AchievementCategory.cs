/// <summary>
/// Byte-backed enum of eleven categories, numbered from zero in declaration order.
/// </summary>
public enum AchievementCategory : byte
{
    Exploration,
    Combat,
    Collection,
    Level,
    Profession,
    Milestones,
    BossHunter,
    Social,
    Special,
    ClassSpecific,
    ServerFirst
}
