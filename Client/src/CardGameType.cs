/// <summary>
/// Int-backed enum with two members: TexasPoker is zero and BlackJack is one.
/// </summary>
public enum CardGameType
{
    TexasPoker,
    BlackJack
}
