/// <summary>
/// Byte enum with explicit values: Walk 0, HighWall 1, LowWall 2.
/// </summary>
public enum CellAttribute : byte
{
    Walk = 0,
    HighWall = 1,
    LowWall = 2
}
