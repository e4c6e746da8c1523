/// <summary>
/// Holds three item names, one per DC, MC and SC stat, as default field values.
/// </summary>
public sealed class ProfessionTradeCraftersShardConfig
{
    public string DcItemName = "CraftersShard(DC)";
    public string McItemName = "CraftersShard(MC)";
    public string ScItemName = "CraftersShard(SC)";
}
