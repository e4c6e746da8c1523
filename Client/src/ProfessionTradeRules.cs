/*
 * Maps each trade profession to whether it may start a player-to-player profession trade, along
 * with its display name and display color. CanInitiate refuses None, Alchemy and Herbalism, and
 * allows Blacksmithing, JewelCrafting, Enchanting and ShardCrafting. Any other value is refused
 * with a generic message. The refusal text for Alchemy and Herbalism is built from GetDisplayName.
 */
using System.Drawing;

public static class ProfessionTradeRules
{
    /// <summary>
    /// errorMessage is null exactly when true is returned; every refusal sets a message.
    /// </summary>
    public static bool CanInitiate(TradeProfessionType type, out string errorMessage)
    {
        switch (type)
        {
            case TradeProfessionType.None:
                errorMessage = "You must choose a trade profession before you can use profession trade.";
                return false;
            case TradeProfessionType.Alchemy:
            case TradeProfessionType.Herbalism:
                // For example, Herbalism yields "Herbalism does not support player-to-player
                // profession trade."
                errorMessage = GetDisplayName(type) + " does not support player-to-player profession trade.";
                return false;
            case TradeProfessionType.Blacksmithing:
            case TradeProfessionType.JewelCrafting:
            case TradeProfessionType.Enchanting:
            case TradeProfessionType.ShardCrafting:
                errorMessage = null;
                return true;
            default:
                errorMessage = "You cannot use profession trade.";
                return false;
        }
    }

    public static string GetDisplayName(TradeProfessionType type)
    {
        switch (type)
        {
            case TradeProfessionType.Blacksmithing:
                return "Blacksmithing";
            case TradeProfessionType.Alchemy:
                return "Alchemy";
            case TradeProfessionType.JewelCrafting:
                return "Jewelcrafting";
            case TradeProfessionType.Enchanting:
                return "Enchanting";
            case TradeProfessionType.Herbalism:
                return "Herbalism";
            case TradeProfessionType.ShardCrafting:
                return "Shardcrafting";
            // None and any unlisted value both show as "None".
            default:
                return "None";
        }
    }

    public static Color GetDisplayColor(TradeProfessionType type)
    {
        switch (type)
        {
            case TradeProfessionType.Blacksmithing:
                return Color.Orange;
            case TradeProfessionType.Alchemy:
                return Color.Purple;
            case TradeProfessionType.JewelCrafting:
                return Color.Pink;
            case TradeProfessionType.Enchanting:
                return Color.Blue;
            case TradeProfessionType.Herbalism:
                return Color.LimeGreen;
            case TradeProfessionType.ShardCrafting:
                return Color.Firebrick;
            // None and unlisted values show as white.
            default:
                return Color.White;
        }
    }
}
