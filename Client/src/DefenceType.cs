/// <summary>
/// Byte enum of eight members; None comes last, with value seven, not zero.
/// </summary>
public enum DefenceType : byte
{
    ACAgility,
    AC,
    MACAgility,
    MAC,
    Agility,
    Repulsion,
    ACCutShield,
    None,
}
