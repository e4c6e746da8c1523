/// <summary>
/// Byte enum whose member values match their names: 5, 10, 25, 50, 100.
/// </summary>
public enum AchievementPoints : byte
{
    Five = 5,
    Ten = 10,
    TwentyFive = 25,
    Fifty = 50,
    Hundred = 100,
}
