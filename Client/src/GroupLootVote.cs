/// <summary>
/// Signed-byte enum: None 0, then Pass 1, Greed 2 and Need 3.
/// </summary>
public enum GroupLootVote : sbyte
{
    None = 0,
    Pass = 1,
    Greed = 2,
    Need = 3
}
