/// <summary>
/// Holds one item name as a remove entry, defaulting to empty.
/// </summary>
public sealed class ProfessionTradeShardCraftRemoveEntry
{
    public string ItemName = string.Empty;
}

/// <summary>
/// Pairs an item name with a flat percent value for a tier entry.
/// </summary>
public sealed class ProfessionTradeShardCraftTierEntry
{
    public int FlatPercentPerItem;
    public string ItemName = string.Empty;
}
