/// <summary>
/// Holds three item names, one per DC, MC and SC stat, as default field values.
/// </summary>
public sealed class ProfessionTradeSuperShardConfig
{
    public string DcItemName = "SuperShard(DC)";
    public string McItemName = "SuperShard(MC)";
    public string ScItemName = "SuperShard(SC)";
}
