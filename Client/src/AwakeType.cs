/// <summary>
/// Ushort enum with None at zero, then six members valued one to six.
/// </summary>
public enum AwakeType : ushort
{
    None,
    DC,
    MC,
    SC,
    AC,
    MAC,
    HPMP,
}
