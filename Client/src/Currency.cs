/// <summary>
/// Signed-byte enum of four members, valued zero through three in order.
/// </summary>
public enum Currency : sbyte
{
    Profession,
    Valor,
    Honor,
    Conquest,
}
