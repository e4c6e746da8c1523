/// <summary>
/// Byte enum of five slots, explicitly valued zero through four.
/// </summary>
public enum FishingSlot : byte
{
    Hook = 0,
    Float = 1,
    Bait = 2,
    Finder = 3,
    Reel = 4,
}
