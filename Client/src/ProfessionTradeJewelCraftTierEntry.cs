/// <summary>
/// Pairs an item name, empty by default, with a flat percent value.
/// </summary>
public sealed class ProfessionTradeJewelCraftTierEntry
{
    public int FlatPercentPerItem;
    public string ItemName = string.Empty;
}
