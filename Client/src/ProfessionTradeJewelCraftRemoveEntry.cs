/// <summary>
/// Holds one item name, which defaults to empty rather than null.
/// </summary>
public sealed class ProfessionTradeJewelCraftRemoveEntry
{
    public string ItemName = string.Empty;
}
