/// <summary>
/// Byte enum with TeamOne 1 and TeamTwo 2, so zero matches no member.
/// </summary>
public enum GameTeam : byte
{
    TeamOne = 1,
    TeamTwo = 2
}
