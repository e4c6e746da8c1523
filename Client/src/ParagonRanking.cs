/// <summary>
/// Plain record of player names, account name and paragon level.
/// </summary>
public class ParagonRanking
{
    public string PlayerNames { get; set; }
    public string AccountName { get; set; }
    public int ParagonLevel { get; set; }
}
