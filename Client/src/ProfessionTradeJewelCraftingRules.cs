/*
 * Rules for adding, removing, showing and equipping a jewelcraft bonus on boots, belts, helmets
 * and stones. Item type sets the category: stones take Accuracy, Agility or Storm, and the armor
 * group takes DC, MC or SC. Tier and remove-jewelcraft items are service materials, found first by
 * index lists and then by name through ProfessionTradeBlacksmithRules. The deposit checks allow
 * one of either kind in a trade, never both. The success-chance methods run a fixed order of
 * checks and return 0 with an error message at the first failure; otherwise they return a
 * percentage. The equip checks allow one jewelcrafted item per category and limit super jewels.
 */
using System;
using System.Collections.Generic;

public static class ProfessionTradeJewelCraftingRules
{
    /// <summary>
    /// IsSuperJewel treats a JewelCraftMax at or above this as a super jewel. It is also the top of
    /// the fixed 0..2 range used for the Super tier.
    /// </summary>
    public const byte SuperJewelBonus = 2;
    /// <summary>
    /// CanEquipJewelCraftItem refuses a super jewel when this many other equipped slots already
    /// hold one, so with 1 only a single super jewel can be worn.
    /// </summary>
    public const int MaxEquippedSuperJewels = 1;

    /// <summary>
    /// These are exactly the types that GetItemCategory maps to something other than None, so the
    /// two switches must be kept in step.
    /// </summary>
    public static bool IsReceiverItemType(ItemType type)
    {
        switch (type)
        {
            case ItemType.Boots:
            case ItemType.Belt:
            case ItemType.Helmet:
            case ItemType.Stone:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Stone is handled before the switch, which then only sorts the three armor types. Any other
    /// type gives None, and IsValidStatForCategory rejects every stat for None.
    /// </summary>
    public static JewelCraftItemCategory GetItemCategory(ItemType type)
    {
        if (type == ItemType.Stone)
            return JewelCraftItemCategory.Stone;
        switch (type)
        {
            case ItemType.Boots:
            case ItemType.Belt:
            case ItemType.Helmet:
                return JewelCraftItemCategory.ArmorGroup;
            default:
                return JewelCraftItemCategory.None;
        }
    }

    public static bool IsArmorGroupType(ItemType type)
    {
        return GetItemCategory(type) == JewelCraftItemCategory.ArmorGroup;
    }

    public static bool IsStoneType(ItemType type)
    {
        return type == ItemType.Stone;
    }

    /// <summary>
    /// A stat of None means no jewelcraft, whatever JewelCraftMin and JewelCraftMax hold.
    /// </summary>
    public static bool HasJewelCraft(UserItem item)
    {
        return item != null && item.JewelCraftStat != JewelCraftStat.None;
    }

    /// <summary>
    /// Resets all three fields so that HasJewelCraft and IsSuperJewel both report false afterwards.
    /// </summary>
    public static void ClearJewelCraft(UserItem item)
    {
        if (item == null)
            return;
        item.JewelCraftStat = JewelCraftStat.None;
        item.JewelCraftMin = 0;
        item.JewelCraftMax = 0;
    }

    /// <summary>
    /// Example: stat DC with Min 0 and Max 2 counts as super. Stat None with Max 2 does not,
    /// because HasJewelCraft fails first.
    /// </summary>
    public static bool IsSuperJewel(UserItem item)
    {
        return item != null && HasJewelCraft(item) && item.JewelCraftMax >= SuperJewelBonus;
    }

    /// <summary>
    /// excludeSlot skips the slot being replaced, so an item does not count against itself when
    /// swapped. An index outside the array counts every slot.
    /// </summary>
    public static int CountEquippedWithSuperJewel(UserItem[] equipment, int excludeSlot)
    {
        if (equipment == null)
            return 0;
        int count = 0;
        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == excludeSlot)
                continue;
            UserItem eq = equipment[i];
            if (eq != null && IsSuperJewel(eq))
                count++;
        }
        return count;
    }

    /// <summary>
    /// The Super tier ignores the configured bounds and gives 0..SuperJewelBonus. Every other tier
    /// passes configMin and configMax through unchanged.
    /// </summary>
    public static void GetSelfRefineBonusRange(ProfessionSelfRefineJewelTier tier, byte configMin, byte configMax, out byte minBonus, out byte maxBonus)
    {
        if (tier == ProfessionSelfRefineJewelTier.Super)
        {
            minBonus = 0;
            maxBonus = SuperJewelBonus;
        }
        else
        {
            minBonus = configMin;
            maxBonus = configMax;
        }
    }

    /// <summary>
    /// For the Super tier, minBonus and maxBonus are ignored and the label is always the fixed
    /// range, e.g. "Super Jewel: DC 0-2".
    /// </summary>
    public static string GetJewelCraftSelfRefineDisplayLabel(JewelCraftStat stat, byte minBonus, byte maxBonus, ProfessionSelfRefineJewelTier tier)
    {
        if (tier == ProfessionSelfRefineJewelTier.Super)
            return string.Format("Super Jewel: {0} {1}", GetStatLabel(stat), GetBonusRangeLabel(0, SuperJewelBonus));

        return GetJewelCraftDisplayLabel(stat, minBonus, maxBonus);
    }

    /// <summary>
    /// Returns the first entry, in list order, whose name matches the item's Name or FriendlyName
    /// under BonusItemNameMatches. Null or blank entries are skipped, and null item names become
    /// empty strings before matching.
    /// </summary>
    public static bool TryGetMatchingRemoveEntry(
        UserItem item,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        out ProfessionTradeJewelCraftRemoveEntry matchedEntry)
    {
        matchedEntry = null;
        if (item == null || item.Info == null || removeItems == null || removeItems.Count == 0)
            return false;

        string itemName = item.Info.Name ?? string.Empty;
        string itemFriendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeJewelCraftRemoveEntry entry in removeItems)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName))
                continue;
            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, itemName, itemFriendlyName))
                continue;

            matchedEntry = entry;
            return true;
        }

        return false;
    }

    /// <summary>Item def index match, falling back to a name match.</summary>
    public static bool IsRemoveJewelCraftItem(
        UserItem item,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> removeItemIndexes = null)
    {
        // Either source is enough: the index lists are checked first, and name matching only runs
        // when they find nothing.
        if (IsRemoveJewelCraftItemByIndex(item, removeItemIndexes))
            return true;
        ProfessionTradeJewelCraftRemoveEntry match;
        return TryGetMatchingRemoveEntry(item, removeItems, out match);
    }

    /// <summary>Remove list includes this item's ItemIndex.</summary>
    public static bool IsRemoveJewelCraftItemByIndex(
        UserItem item,
        IList<int> removeItemIndexes)
    {
        // Checks both the item's own ItemIndex and its definition's Info.Index, so the list may
        // hold either kind of number.
        if (item == null || removeItemIndexes == null || removeItemIndexes.Count == 0)
            return false;
        if (removeItemIndexes.Contains(item.ItemIndex))
            return true;
        return item.Info != null && removeItemIndexes.Contains(item.Info.Index);
    }

    /// <summary>
    /// excludingSlot skips the slot being deposited into, so replacing an item there does not count
    /// it as already present.
    /// </summary>
    public static bool TradeHasRemoveJewelCraftItem(
        UserItem[] tradeSlots,
        int excludingSlot,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> removeItemIndexes = null)
    {
        if (tradeSlots == null)
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot)
                continue;
            if (IsRemoveJewelCraftItem(tradeSlots[i], removeItems, removeItemIndexes))
                return true;
        }

        return false;
    }

    public static bool TryFindRemoveJewelCraftItemInTrade(
        UserItem[] tradeSlots,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        out UserItem removeItem,
        IList<int> removeItemIndexes = null)
    {
        removeItem = null;
        // Returns early only when both the name list and the index list are unusable. A non-null
        // but empty removeItems still lets the loop run, and name matching then finds nothing.
        if (tradeSlots == null || (removeItems == null && (removeItemIndexes == null || removeItemIndexes.Count == 0)))
            return false;

        // The first match in slot order wins.
        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem slotItem = tradeSlots[i];
            if (slotItem == null)
                continue;
            if (!IsRemoveJewelCraftItem(slotItem, removeItems, removeItemIndexes))
                continue;

            removeItem = slotItem;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same name matching as the remove entries, because the matched entry is needed for
    /// its FlatPercentPerItem.
    /// </summary>
    public static bool TryGetMatchingJewelCraftTierEntry(
        UserItem item,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        out ProfessionTradeJewelCraftTierEntry matchedEntry)
    {
        matchedEntry = null;
        if (item == null || item.Info == null || tiers == null || tiers.Count == 0)
            return false;

        string itemName = item.Info.Name ?? string.Empty;
        string itemFriendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeJewelCraftTierEntry entry in tiers)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName))
                continue;
            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, itemName, itemFriendlyName))
                continue;

            matchedEntry = entry;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Like the remove index check, this accepts either the item's ItemIndex or its Info.Index.
    /// </summary>
    public static bool IsJewelCraftTierItemByIndex(UserItem item, IList<int> tierItemIndexes)
    {
        if (item == null || tierItemIndexes == null || tierItemIndexes.Count == 0)
            return false;
        if (tierItemIndexes.Contains(item.ItemIndex))
            return true;
        return item.Info != null && tierItemIndexes.Contains(item.Info.Index);
    }

    public static bool IsJewelCraftTierItem(
        UserItem item,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        if (IsJewelCraftTierItemByIndex(item, tierItemIndexes))
            return true;
        ProfessionTradeJewelCraftTierEntry match;
        return TryGetMatchingJewelCraftTierEntry(item, tiers, out match);
    }

    /// <summary>
    /// Used by both deposit checks to keep tier materials to one per trade, ignoring the slot being
    /// filled.
    /// </summary>
    public static bool TradeHasOtherJewelCraftTierItem(
        UserItem[] tradeSlots,
        int excludingSlot,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        if (tradeSlots == null)
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot)
                continue;
            if (IsJewelCraftTierItem(tradeSlots[i], tiers, tierItemIndexes))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Succeeds only when exactly one slot holds a tier item. A second match returns false at once,
    /// with the outputs still set from the first match.
    /// </summary>
    public static bool TryFindJewelCraftTierItemInTrade(
        UserItem[] tradeSlots,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        out ProfessionTradeJewelCraftTierEntry tierEntry,
        out UserItem tierItem,
        IList<int> tierItemIndexes = null)
    {
        tierEntry = null;
        tierItem = null;
        // This search matches by entry name only, so null or empty tiers make it return false.
        if (tradeSlots == null || tiers == null || tiers.Count == 0)
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem slotItem = tradeSlots[i];
            if (slotItem == null)
                continue;

            ProfessionTradeJewelCraftTierEntry entry;
            if (!TryGetMatchingJewelCraftTierEntry(slotItem, tiers, out entry))
                continue;

            // A second tier material makes the whole lookup fail, which enforces one tier material
            // per trade.
            if (tierItem != null)
                return false;

            tierItem = slotItem;
            tierEntry = entry;
        }

        return tierItem != null;
    }

    /// <summary>
    /// An item that is not a tier material passes with no error, so this can run on every deposit.
    /// For a tier material the checks run in order: stack size, another tier item, then any remove
    /// item.
    /// </summary>
    public static bool TryValidateJewelCraftTierItemDeposit(
        UserItem item,
        UserItem[] tradeSlots,
        int excludingSlot,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        out string error,
        bool depositSingle = false,
        IList<int> tierItemIndexes = null,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems = null,
        IList<int> removeItemIndexes = null)
    {
        error = null;
        if (!IsJewelCraftTierItem(item, tiers, tierItemIndexes))
            return true;

        // A stack of two or more passes only when depositSingle marks a one-unit placement. For
        // example, Count 5 with depositSingle false fails.
        if (item.Count > 1u && !depositSingle)
        {
            error = "Right-click jewelcraft tier items to place one from a stack.";
            return false;
        }

        if (TradeHasOtherJewelCraftTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Only one jewelcraft tier material can be placed in the trade at a time.";
            return false;
        }

        // Mirrors the tier check in TryValidateRemoveJewelCraftItemDeposit, so the two kinds
        // cannot be mixed whichever is deposited first.
        if (TradeHasRemoveJewelCraftItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Cannot combine jewelcraft tier materials with remove-jewelcraft items.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Jewelcraft tier and remove-jewelcraft items are service materials, not profession bonus items.
    /// Their listed Profession Trade Bonus values must not count toward success chance.
    /// </summary>
    public static int CalculateProfessionItemBonusExcludingJewelCraftServiceItems(
        UserItem item,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> tierItemIndexes = null,
        IList<int> removeItemIndexes = null)
    {
        // Either service check makes the item worth 0, even when it also appears in bonuses. Every
        // other item uses the blacksmith bonus calculation.
        if (IsJewelCraftTierItem(item, tiers, tierItemIndexes))
            return 0;
        if (IsRemoveJewelCraftItem(item, removeItems, removeItemIndexes))
            return 0;

        return ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus(item, bonuses);
    }

    /// <summary>
    /// Counterpart of the tier deposit check, with the two exclusivity checks swapped. When tiers
    /// and tierItemIndexes are null, the tier check finds nothing and passes.
    /// </summary>
    public static bool TryValidateRemoveJewelCraftItemDeposit(
        UserItem item,
        UserItem[] tradeSlots,
        int excludingSlot,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        out string error,
        bool depositSingle = false,
        IList<int> removeItemIndexes = null,
        IList<ProfessionTradeJewelCraftTierEntry> tiers = null,
        IList<int> tierItemIndexes = null)
    {
        error = null;
        if (!IsRemoveJewelCraftItem(item, removeItems, removeItemIndexes))
            return true;

        if (item.Count > 1u && !depositSingle)
        {
            error = "Right-click remove-jewelcraft items to place one from a stack.";
            return false;
        }

        if (TradeHasRemoveJewelCraftItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Only one remove-jewelcraft item can be placed in the trade at a time.";
            return false;
        }

        if (TradeHasOtherJewelCraftTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Cannot combine remove-jewelcraft items with jewelcraft tier materials.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// A trade counts as a removal trade when any initiator slot holds a remove item, matched by
    /// index or by name.
    /// </summary>
    public static bool IsRemoveJewelCraftTrade(
        UserItem[] initiatorItems,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> removeItemIndexes = null)
    {
        UserItem removeItem;
        return TryFindRemoveJewelCraftItemInTrade(initiatorItems, removeItems, out removeItem, removeItemIndexes);
    }

    /// <summary>
    /// Checks run in order: receiver type, an existing jewelcraft, flat-percent bonus items, a
    /// remove item present, then no tier item. The first failure sets error and returns 0. When
    /// every check passes the result is a fixed 100.
    /// </summary>
    public static int CalculateRemoveJewelCraftSuccessChance(
        UserItem targetItem,
        UserItem[] professionItems,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        IList<int> tierItemIndexes,
        out string error)
    {
        error = null;
        if (targetItem == null || targetItem.Info == null || !IsReceiverItemType(targetItem.Info.Type))
        {
            error = "A boot, belt, helmet, or stone is required in trade slot 1.";
            return 0;
        }

        if (!HasJewelCraft(targetItem))
        {
            error = "The item must have a jewelcraft bonus to remove.";
            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        UserItem removeItem;
        if (!TryFindRemoveJewelCraftItemInTrade(professionItems, removeItems, out removeItem, removeItemIndexes))
        {
            error = "A remove-jewelcraft item is required in the jewelcrafter trade.";
            return 0;
        }

        ProfessionTradeJewelCraftTierEntry tierEntry;
        // A tier material alongside the remove item blocks removal. With tiers null the lookup
        // returns false, so this check passes.
        if (TryFindJewelCraftTierItemInTrade(professionItems, tiers, out tierEntry, out removeItem, tierItemIndexes))
        {
            error = "Cannot combine remove-jewelcraft items with jewelcraft tier materials.";
            return 0;
        }

        return 100;
    }

    /// <summary>
    /// Passes null for both tier lists, so the tier-conflict check in the full overload never
    /// triggers.
    /// </summary>
    public static int CalculateRemoveJewelCraftSuccessChance(
        UserItem targetItem,
        UserItem[] professionItems,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes,
        out string error)
    {
        return CalculateRemoveJewelCraftSuccessChance(
            targetItem,
            professionItems,
            removeItems,
            baseSuccessPercent,
            successCapPercent,
            bonuses,
            removeItemIndexes,
            null,
            null,
            out error);
    }

    /// <summary>
    /// Example: Stone with DC is false, and ArmorGroup with Storm is false. None is rejected for
    /// every category.
    /// </summary>
    public static bool IsValidStatForCategory(JewelCraftStat stat, JewelCraftItemCategory category)
    {
        if (stat == JewelCraftStat.None)
            return false;

        if (category == JewelCraftItemCategory.ArmorGroup)
        {
            return stat == JewelCraftStat.DC
                || stat == JewelCraftStat.MC
                || stat == JewelCraftStat.SC;
        }

        if (category == JewelCraftItemCategory.Stone)
        {
            return stat == JewelCraftStat.Accuracy
                || stat == JewelCraftStat.Agility
                || stat == JewelCraftStat.Storm;
        }

        return false;
    }

    /// <summary>
    /// Allows the item at once when it has no jewelcraft, has no Info, or the equipment array is
    /// null. A super jewel also needs tradeProfession 3 and no other equipped super jewel. After
    /// that, any other equipped jewelcrafted item of the same category blocks the item. targetSlot
    /// is skipped so the item being replaced does not block itself.
    /// </summary>
    public static bool CanEquipJewelCraftItem(
        UserItem item,
        UserItem[] equipment,
        int targetSlot,
        byte tradeProfession = 0)
    {
        if (item == null || item.Info == null || !HasJewelCraft(item) || equipment == null)
            return true;

        if (IsSuperJewel(item))
        {
            // Super jewels are refused unless tradeProfession is 3, so the default of 0 always
            // refuses them.
            if (tradeProfession != 3)
                return false;
            if (CountEquippedWithSuperJewel(equipment, targetSlot) >= MaxEquippedSuperJewels)
                return false;
        }

        JewelCraftItemCategory itemCategory = GetItemCategory(item.Info.Type);
        // A jewelcrafted item of any other type skips the category check.
        if (itemCategory == JewelCraftItemCategory.None)
            return true;

        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == targetSlot)
                continue;

            UserItem equipped = equipment[i];
            if (equipped == null || equipped.Info == null || !HasJewelCraft(equipped))
                continue;

            JewelCraftItemCategory equippedCategory = GetItemCategory(equipped.Info.Type);
            // Example: a jewelcrafted helmet fails while jewelcrafted boots are in another slot,
            // but a jewelcrafted stone next to those boots passes.
            if (itemCategory == JewelCraftItemCategory.Stone && equippedCategory == JewelCraftItemCategory.Stone)
                return false;
            if (itemCategory == JewelCraftItemCategory.ArmorGroup && equippedCategory == JewelCraftItemCategory.ArmorGroup)
                return false;
        }

        return true;
    }

    /// <summary>
    /// None or an unknown stat gives an empty string, which leaves a double space in the labels,
    /// e.g. "Jewelcraft:  1-2".
    /// </summary>
    public static string GetStatLabel(JewelCraftStat stat)
    {
        switch (stat)
        {
            case JewelCraftStat.DC:
                return "DC";
            case JewelCraftStat.MC:
                return "MC";
            case JewelCraftStat.SC:
                return "SC";
            case JewelCraftStat.Accuracy:
                return "Accuracy";
            case JewelCraftStat.Agility:
                return "Agility";
            case JewelCraftStat.Storm:
                return "Storm";
            default:
                return string.Empty;
        }
    }

    public static string GetBonusRangeLabel(byte minBonus, byte maxBonus)
    {
        return string.Format("{0}-{1}", minBonus, maxBonus);
    }

    public static string GetJewelCraftDisplayLabel(JewelCraftStat stat, byte minBonus, byte maxBonus)
    {
        return string.Format("Jewelcraft: {0} {1}-{2}", GetStatLabel(stat), minBonus, maxBonus);
    }

    /// <summary>
    /// Item name suffix for jewelcrafted gear, e.g. "Chainmail(+2) JewelCraft".
    /// </summary>
    public static string GetJewelCraftBonusSuffix(byte minBonus, byte maxBonus)
    {
        // Only maxBonus appears in the suffix: Min 1 and Max 2 give "(+2) JewelCraft".
        return string.Format("(+{0}) JewelCraft", maxBonus);
    }

    /// <summary>
    /// Returns null when the item carries a different stat, so callers can ask per stat and add the
    /// suffix only to the matching one.
    /// </summary>
    public static string GetJewelCraftBonusSuffixIfStat(UserItem item, JewelCraftStat stat)
    {
        if (item == null || item.JewelCraftStat != stat)
            return null;
        return GetJewelCraftBonusSuffix(item.JewelCraftMin, item.JewelCraftMax);
    }

    public static System.Drawing.Color GetSuccessChanceDisplayColor(int successChance)
    {
        return ProfessionTradeBlacksmithRules.GetSuccessChanceDisplayColor(successChance);
    }

    /// <summary>
    /// Checks run in order: receiver type, no existing jewelcraft, no remove item, a valid stat for
    /// the category, flat-percent bonus items, then a tier item. The first failure sets error and
    /// returns 0. The chance is max(0, base), minus the level reduction, plus the tier's flat
    /// percent, plus each non-service item's bonus, clamped to 0..max(0, cap). tierMin and tierMax
    /// simply echo bonusMin and bonusMax.
    /// </summary>
    public static int CalculateSuccessChance(
        UserItem targetItem,
        JewelCraftStat selectedStat,
        UserItem[] professionItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        byte bonusMin,
        byte bonusMax,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> removeItemIndexes,
        IList<ProfessionTradeJewelCraftTierEntry> tiers,
        IList<int> tierItemIndexes,
        out byte tierMin,
        out byte tierMax,
        out string error)
    {
        tierMin = bonusMin;
        tierMax = bonusMax;
        error = null;

        if (targetItem == null || targetItem.Info == null || !IsReceiverItemType(targetItem.Info.Type))
        {
            error = "A boot, belt, helmet, or stone is required in trade slot 1.";
            return 0;
        }

        if (HasJewelCraft(targetItem))
        {
            error = "This item already has a jewelcraft bonus.";
            return 0;
        }

        UserItem removeItem;
        if (TryFindRemoveJewelCraftItemInTrade(professionItems, removeItems, out removeItem, removeItemIndexes))
        {
            error = "Cannot combine remove-jewelcraft items with add-jewelcraft.";
            return 0;
        }

        JewelCraftItemCategory category = GetItemCategory(targetItem.Info.Type);
        if (!IsValidStatForCategory(selectedStat, category))
        {
            error = category == JewelCraftItemCategory.Stone
                ? "Select Accuracy, Agility, or Storm for the jewelcraft."
                : "Select DC, MC, or SC for the jewelcraft.";
            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        ProfessionTradeJewelCraftTierEntry tierEntry = null;
        // When both tier lists are null the tier material is optional; tierEntry stays null and
        // adds nothing.
        if ((tiers != null || tierItemIndexes != null)
            && !TryFindJewelCraftTierItemInTrade(professionItems, tiers, out tierEntry, out removeItem, tierItemIndexes))
        {
            error = "A jewelcraft tier material is required in the jewelcrafter trade.";
            return 0;
        }

        // Example: base 60, level reduction 10, tier flat 15, one bonus item worth 5 and cap 90
        // give 60 - 10 + 15 + 5 = 70. Bonus items worth 40 would reach 105, which is clamped to
        // 90. A negative base counts as 0.
        int chance = Math.Max(0, baseSuccessPercent);
        chance -= ProfessionTradeBlacksmithRules.GetLevelReduction(targetItem.Info.RequiredAmount);
        chance += tierEntry != null ? tierEntry.FlatPercentPerItem : 0;

        if (professionItems != null)
        {
            for (int i = 0; i < professionItems.Length; i++)
            {
                UserItem professionItem = professionItems[i];
                if (professionItem == null)
                    continue;
                // Service items are excluded here, so the tier's FlatPercentPerItem, already added
                // above, is not added again through a bonus entry.
                chance += CalculateProfessionItemBonusExcludingJewelCraftServiceItems(
                    professionItem, bonuses, tiers, removeItems, tierItemIndexes, removeItemIndexes);
            }
        }

        // A negative cap becomes 0, which forces the result to 0.
        int cap = Math.Max(0, successCapPercent);
        return Math.Max(0, Math.Min(cap, chance));
    }

    /// <summary>
    /// Passes null for both tier lists, so no tier material is required and none adds a flat
    /// percent.
    /// </summary>
    public static int CalculateSuccessChance(
        UserItem targetItem,
        JewelCraftStat selectedStat,
        UserItem[] professionItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        byte bonusMin,
        byte bonusMax,
        IList<ProfessionTradeJewelCraftRemoveEntry> removeItems,
        IList<int> removeItemIndexes,
        out byte tierMin,
        out byte tierMax,
        out string error)
    {
        return CalculateSuccessChance(
            targetItem,
            selectedStat,
            professionItems,
            baseSuccessPercent,
            successCapPercent,
            bonuses,
            bonusMin,
            bonusMax,
            removeItems,
            removeItemIndexes,
            null,
            null,
            out tierMin,
            out tierMax,
            out error);
    }

    /// <summary>
    /// Adds the item's jewelcraft to the one matching running total, clamping at the type's limits
    /// instead of wrapping. DC, MC and SC add Min to the min stat and Max to the max stat.
    /// Accuracy, Agility and Storm add only Max, and Storm feeds attackSpeed.
    /// </summary>
    public static void ApplyJewelCraftEquipmentStats(
        UserItem item,
        ref ushort minDC,
        ref ushort maxDC,
        ref ushort minMC,
        ref ushort maxMC,
        ref ushort minSC,
        ref ushort maxSC,
        ref ushort accuracy,
        ref ushort agility,
        ref sbyte attackSpeed)
    {
        if (item == null || item.JewelCraftStat == JewelCraftStat.None)
            return;

        switch (item.JewelCraftStat)
        {
            case JewelCraftStat.DC:
                // Example: minDC 65535 plus 1 stays 65535 instead of wrapping to 0.
                minDC = (ushort)Math.Min(ushort.MaxValue, minDC + item.JewelCraftMin);
                maxDC = (ushort)Math.Min(ushort.MaxValue, maxDC + item.JewelCraftMax);
                break;
            case JewelCraftStat.MC:
                minMC = (ushort)Math.Min(ushort.MaxValue, minMC + item.JewelCraftMin);
                maxMC = (ushort)Math.Min(ushort.MaxValue, maxMC + item.JewelCraftMax);
                break;
            case JewelCraftStat.SC:
                minSC = (ushort)Math.Min(ushort.MaxValue, minSC + item.JewelCraftMin);
                maxSC = (ushort)Math.Min(ushort.MaxValue, maxSC + item.JewelCraftMax);
                break;
            case JewelCraftStat.Accuracy:
                accuracy = (ushort)Math.Min(ushort.MaxValue, accuracy + item.JewelCraftMax);
                break;
            case JewelCraftStat.Agility:
                agility = (ushort)Math.Min(ushort.MaxValue, agility + item.JewelCraftMax);
                break;
            case JewelCraftStat.Storm:
                // Clamped on both sides because sbyte is signed: attackSpeed 126 plus 2 becomes
                // 127.
                attackSpeed = (sbyte)Math.Max(sbyte.MinValue, Math.Min(sbyte.MaxValue, attackSpeed + item.JewelCraftMax));
                break;
        }
    }
}
