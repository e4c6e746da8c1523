/// <summary>
/// Byte enum of three members, implicitly numbered zero, one and two.
/// </summary>
public enum DefaultNPCBountyType : byte
{
    Reward,
    RewardItem,
    RewardLevel
}
