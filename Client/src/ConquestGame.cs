/// <summary>
/// Byte enum of five members, numbered zero to four in declaration order.
/// </summary>
public enum ConquestGame : byte
{
    CapturePalace,
    KingOfHill,
    Random,
    Classic,
    Sabuk
}
