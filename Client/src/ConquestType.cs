/// <summary>
/// Byte enum with three members, valued zero, one and two in order.
/// </summary>
public enum ConquestType : byte
{
    Request,
    Auto,
    Forced
}
