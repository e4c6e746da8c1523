/*
 * The item enums shared by the packets, the rule classes and the dialogs: what an item is, its
 * grade, the set it belongs to, the grid a cell stands in, the equipment slots and the
 * jewelcraft stats. All are stored as bytes.
 */
public enum ItemType : byte
{
    Nothing = 0,
    Weapon,
    Armour,
    Helmet,
    Necklace,
    Bracelet,
    Ring,
    Belt,
    Boots,
    Stone,
    ItemShard,
}

public enum ItemGrade : byte
{
    None = 0,
    Common,
    Rare,
    Legendary,
    Mythical,
    Godly,
}

/// <summary>
/// Ids 1 to 20 are the paragon paths and ranges of the rest decide the piece count
/// (ItemSetHelper.GetMaxPieces); Recall takes the one id those ranges leave out.
/// </summary>
public enum ItemSet : byte
{
    None = 0,
    Recall = 150,
}

public enum MirGridType : byte
{
    None = 0,
    Inventory,
    Equipment,
    Trade,
    Storage,
    Inspect,
    QuestInventory,
    Crafting,
    ProfessionInventory,
    TradeProfessionCrafting,
    TradeProfessionPreview,
    StatUpgradeEquipment,
    ItemSockets,
}

/// <summary>
/// The character page reaches the cells by these values as literal indexes (Weapon 0 … Medalion
/// 16), and every grid keyed by slot has one cell per name.
/// </summary>
public enum EquipmentSlot : byte
{
    Weapon = 0,
    Armour = 1,
    Helmet = 2,
    Torch = 3,
    Necklace = 4,
    BraceletL = 5,
    BraceletR = 6,
    RingL = 7,
    RingR = 8,
    Amulet = 9,
    Belt = 10,
    Boots = 11,
    Stone = 12,
    Mount = 13,
    Crystal = 14,
    ShoulderPads = 15,
    Medalion = 16,
    Badge = 17,
}

/// <summary>
/// DC, MC and SC take RefinedValue's numbers, since a refine stat is cast to a jewelcraft stat.
/// </summary>
public enum JewelCraftStat : byte
{
    None = 0,
    DC = 1,
    MC = 2,
    SC = 3,
    Accuracy = 4,
    Agility = 5,
    Storm = 6,
}

public enum JewelCraftItemCategory : byte
{
    None = 0,
    ArmorGroup,
    Stone,
}
