/// <summary>
/// Signed-byte enum numbered from one, so zero matches no member.
/// </summary>
public enum InstanceDifficulty : sbyte
{
    Normal = 1,
    Heroic = 2,
    Insane = 3
}
