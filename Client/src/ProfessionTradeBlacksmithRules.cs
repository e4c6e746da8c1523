/*
 * Computes the odds of a blacksmith refine done through profession trade, where slot 1 holds a
 * weapon and slot 2 an accessory whose strongest stat decides what is upgraded.
 * CalculateSuccessChance starts from a base percent, subtracts a level reduction and a penalty for
 * points already added to the weapon, and adds twice the accessory's maximum of the winning stat.
 * It then adds configured bonuses from extra profession items and clamps the total between zero
 * and the cap. Bonus items are matched by configured name or by item index, and both the deposit
 * check and the chance check allow at most one unstacked flat-percent bonus item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Configured bonus for one named profession item: a fixed percent for the item, plus a percent for
/// each whole chunk of StackChunkSize in its stack.
/// </summary>
public sealed class ProfessionTradeBonusEntry
{
    public string ItemName = string.Empty;
    public int FlatPercentPerItem;
    public int PercentPerStackChunk;
    public int StackChunkSize;
}

public sealed class ProfessionTradeEnchantTierEntry
{
    public byte MinBonus;
    public byte MaxBonus;
    public int FlatPercentPerItem;
    public bool SelfRefineOnly;
    public string ItemName = string.Empty;
}

public sealed class ProfessionTradeEnchantRemoveEntry
{
    public string ItemName = string.Empty;
}

/// <summary>
/// BaseSuccessPercent defaults to DefaultBaseSuccessPercent; CalculateSuccessChance takes the base
/// and the cap as plain arguments rather than this object.
/// </summary>
public sealed class ProfessionTradeSuccessSettings
{
    public int BaseSuccessPercent = 25;
    public int SuccessCapPercent = 90;
}

public static class ProfessionTradeBlacksmithRules
{
    public const int DefaultBaseSuccessPercent = 25;
    public const int AccessoryStatBonusPerPoint = 2;
    public const int WeaponAddedStatPenaltyPerPoint = 5;
    /// <summary>Inverse odds of a +2 refine on a successful trade (1/200 = 0.5%).</summary>
    public const int TradeDoubleUpgradeRollDenominator = 200;
    public const int SelfDoubleUpgradeSuccessPercent = 3;

    /// <summary>
    /// A failure still returns 1. On success, a self refine gives 2 when the roll is 3 or less, and
    /// a trade refine gives 2 only on a roll of exactly 1, so a trade roll from 1 to 200 doubles
    /// one time in 200; the roll's range is set by the caller.
    /// </summary>
    public static byte RollPendingRefineAmount(bool success, int doubleUpgradeRoll, bool selfRefine = false)
    {
        if (!success)
            return 1;

        if (selfRefine)
            return doubleUpgradeRoll <= 3 ? (byte)2 : (byte)1;

        return doubleUpgradeRoll == 1
            ? (byte)2
            : (byte)1;
    }

    /// <summary>
    /// Counts stat points added on top of the weapon's base info; CalculateSuccessChance charges
    /// WeaponAddedStatPenaltyPerPoint for each one, e.g. DC 1 and MC 1 cost 10 percent.
    /// </summary>
    public static int GetWeaponAddedStatCount(UserItem weapon)
    {
        if (weapon == null)
            return 0;

        return weapon.DC + weapon.MC + weapon.SC;
    }

    /// <summary>
    /// Required amounts up to 5 cost nothing, and above that every 5 steps cost 2 percent: 6 gives
    /// (5/5)*2 = 2, 10 gives 2, 11 gives 4, and 40 gives (39/5)*2 = 14.
    /// </summary>
    public static int GetLevelReduction(ushort requiredAmount)
    {
        if (requiredAmount <= 5)
            return 0;

        return ((requiredAmount - 1) / 5) * 2;
    }

    /// <summary>
    /// Ring, necklace, bracelet and stone types count as accessories; any other type returns false.
    /// </summary>
    public static bool IsReceiverAccessoryType(ItemType type)
    {
        return type == ItemType.Ring
            || type == ItemType.Necklace
            || type == ItemType.Bracelet
            || type == ItemType.Stone;
    }

    public static bool TryResolveAccessoryStat(UserItem accessory, out RefinedValue stat, out string error)
    {
        stat = RefinedValue.None;
        error = null;

        if (accessory == null || accessory.Info == null)
        {
            error = "An accessory is required in trade slot 2.";
            return false;
        }

        // Each stat's weight is its base minimum plus its base maximum plus its added points, e.g.
        // MinDC 1, MaxDC 3 and DC 2 give a DC weight of 6.
        short accessoryDc = (short)(accessory.Info.MinDC + accessory.Info.MaxDC + accessory.DC);
        short accessoryMc = (short)(accessory.Info.MinMC + accessory.Info.MaxMC + accessory.MC);
        short accessorySc = (short)(accessory.Info.MinSC + accessory.Info.MaxSC + accessory.SC);

        // If all three weights are zero or below, there is no stat to upgrade.
        if (accessoryDc <= 0 && accessoryMc <= 0 && accessorySc <= 0)
        {
            error = "The accessory must have DC, MC, or SC stats.";
            return false;
        }

        // A stat wins only when it is strictly greater than both others, so a tie at the top, such
        // as DC 6, MC 6, SC 2, is rejected rather than resolved.
        if (accessoryDc > accessoryMc && accessoryDc > accessorySc)
            stat = RefinedValue.DC;
        else if (accessoryMc > accessoryDc && accessoryMc > accessorySc)
            stat = RefinedValue.MC;
        else if (accessorySc > accessoryDc && accessorySc > accessoryMc)
            stat = RefinedValue.SC;
        else
        {
            error = "The accessory has tied stats. Use an accessory with a clear primary stat.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns only the base maximum of the chosen stat, without added points, so the bonus can
    /// differ from the weight that chose the stat; None or any other value gives 0.
    /// </summary>
    public static int GetWinningMaxStat(UserItem accessory, RefinedValue stat)
    {
        if (accessory == null || accessory.Info == null)
            return 0;

        switch (stat)
        {
            case RefinedValue.DC:
                return accessory.Info.MaxDC;
            case RefinedValue.MC:
                return accessory.Info.MaxMC;
            case RefinedValue.SC:
                return accessory.Info.MaxSC;
        }

        return 0;
    }

    public static string GetStatLabel(RefinedValue stat)
    {
        switch (stat)
        {
            case RefinedValue.DC:
                return "DC";
            case RefinedValue.MC:
                return "MC";
            case RefinedValue.SC:
                return "SC";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Bands: 20 or less is red, 21 to 49 orange, 50 to 59 yellow, 60 to 70 green, and above 70
    /// cyan.
    /// </summary>
    public static Color GetSuccessChanceDisplayColor(int successChance)
    {
        if (successChance <= 20)
            return Color.Red;
        if (successChance <= 49)
            return Color.Orange;
        if (successChance <= 59)
            return Color.Yellow;
        if (successChance <= 70)
            return Color.Green;
        return Color.Cyan;
    }

    /// <summary>
    /// Compares case-insensitively against the item name and the friendly name, first as written
    /// and then with every space removed, so "Iron Ore" matches "IronOre"; a blank configured name
    /// never matches.
    /// </summary>
    public static bool BonusItemNameMatches(string configuredName, string itemName, string friendlyName)
    {
        if (string.IsNullOrWhiteSpace(configuredName))
            return false;

        if (string.Equals(configuredName, itemName, StringComparison.OrdinalIgnoreCase))
            return true;

        if (string.Equals(configuredName, friendlyName, StringComparison.OrdinalIgnoreCase))
            return true;

        string configuredNoSpace = configuredName.Replace(" ", string.Empty);
        if (!string.IsNullOrEmpty(itemName)
            && string.Equals(configuredNoSpace, itemName.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase))
            return true;
        if (!string.IsNullOrEmpty(friendlyName)
            && string.Equals(configuredNoSpace, friendlyName.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }

    /// <summary>
    /// Returns the first matching entry in list order and skips null or blank entries, so when two
    /// entries name the same item only the earlier one applies.
    /// </summary>
    public static bool TryGetMatchingBonusEntry(UserItem item, IList<ProfessionTradeBonusEntry> bonuses, out ProfessionTradeBonusEntry matchedEntry)
    {
        matchedEntry = null;

        if (item == null || item.Info == null || bonuses == null || bonuses.Count == 0)
            return false;

        string itemName = item.Info.Name ?? string.Empty;
        string friendlyName = item.Info.FriendlyName ?? string.Empty;

        for (int i = 0; i < bonuses.Count; i++)
        {
            ProfessionTradeBonusEntry entry = bonuses[i];
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName))
                continue;

            if (!BonusItemNameMatches(entry.ItemName, itemName, friendlyName))
                continue;

            matchedEntry = entry;
            return true;
        }

        return false;
    }

    public static bool IsFlatPercentBonusItem(UserItem item, IList<ProfessionTradeBonusEntry> bonuses)
    {
        return IsFlatPercentBonusItem(item, bonuses, null);
    }

    /// <summary>
    /// An item counts as flat-bonus if it is in the index list, or if its matching named entry has
    /// a nonzero FlatPercentPerItem; an entry with only a stack-chunk bonus does not count.
    /// </summary>
    public static bool IsFlatPercentBonusItem(UserItem item, IList<ProfessionTradeBonusEntry> bonuses, IList<int> flatBonusItemIndexes)
    {
        if (IsFlatPercentBonusItemByIndex(item, flatBonusItemIndexes))
            return true;

        ProfessionTradeBonusEntry entry;
        if (!TryGetMatchingBonusEntry(item, bonuses, out entry))
            return false;

        return entry.FlatPercentPerItem != 0;
    }

    /// <summary>
    /// Both the item's own ItemIndex and its Info.Index are checked, so either id appearing in the
    /// list is enough.
    /// </summary>
    public static bool IsFlatPercentBonusItemByIndex(UserItem item, IList<int> flatBonusItemIndexes)
    {
        if (item == null || flatBonusItemIndexes == null || flatBonusItemIndexes.Count == 0)
            return false;

        if (flatBonusItemIndexes.Contains(item.ItemIndex))
            return true;

        return item.Info != null && flatBonusItemIndexes.Contains(item.Info.Index);
    }

    /// <summary>
    /// Checks the index list only; named bonus entries are not consulted here.
    /// </summary>
    public static bool IsFlatPercentBonusItemForTrade(UserItem item, IList<int> flatBonusItemIndexes)
    {
        return IsFlatPercentBonusItemByIndex(item, flatBonusItemIndexes);
    }

    /// <summary>
    /// excludingSlot skips the slot being filled; a value outside the array skips nothing, so every
    /// slot is checked.
    /// </summary>
    public static bool TradeHasOtherFlatPercentBonusItem(UserItem[] tradeSlots, int excludingSlot, IList<ProfessionTradeBonusEntry> bonuses, IList<int> flatBonusItemIndexes = null)
    {
        if (tradeSlots == null)
            return false;

        for (int slot = 0; slot < tradeSlots.Length; slot++)
        {
            if (slot == excludingSlot)
                continue;

            if (IsFlatPercentBonusItem(tradeSlots[slot], bonuses, flatBonusItemIndexes))
                return true;
        }

        return false;
    }

    public static bool TryValidateFlatPercentBonusDeposit(
        UserItem item,
        UserItem[] tradeSlots,
        int excludingSlot,
        IList<ProfessionTradeBonusEntry> bonuses,
        out string error,
        bool depositSingle = false,
        IList<int> flatBonusItemIndexes = null)
    {
        error = null;
        // Items that are not flat-bonus pass at once; the stack and uniqueness rules below apply
        // only to flat-bonus items.
        if (!IsFlatPercentBonusItem(item, bonuses, flatBonusItemIndexes))
            return true;

        // A stack above 1 is refused unless depositSingle is set.
        if (item.Count > 1 && !depositSingle)
        {
            error = "Flat bonus profession items must be unstacked before placing them in trade.";
            return false;
        }

        if (TradeHasOtherFlatPercentBonusItem(tradeSlots, excludingSlot, bonuses, flatBonusItemIndexes))
        {
            error = "Only one flat bonus profession item can be placed in the trade at a time.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks the whole set when the chance is computed, using named entries only and no index
    /// list. Each flat-bonus item must be a single unit, and more than one such item fails; a null
    /// array or null bonus list passes.
    /// </summary>
    public static bool TryValidateFlatPercentBonusItems(UserItem[] professionItems, IList<ProfessionTradeBonusEntry> bonuses, out string error)
    {
        error = null;
        if (professionItems == null || bonuses == null)
            return true;

        int flatBonusItemCount = 0;
        for (int i = 0; i < professionItems.Length; i++)
        {
            UserItem item = professionItems[i];
            if (!IsFlatPercentBonusItem(item, bonuses))
                continue;

            if (item.Count > 1)
            {
                error = "Flat bonus profession items must be unstacked before placing them in trade.";
                return false;
            }

            flatBonusItemCount++;
        }

        if (flatBonusItemCount > 1)
        {
            error = "Only one flat bonus profession item can be placed in the trade at a time.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds the entry's flat percent to its chunk percent times the number of whole chunks in the
    /// stack. For example, flat 0 and 3 per chunk of 10 with a count of 25 gives 3 * (25/10) = 6. A
    /// chunk size of zero or less turns off the chunk part.
    /// </summary>
    public static int CalculateProfessionItemBonus(UserItem item, IList<ProfessionTradeBonusEntry> bonuses)
    {
        if (item == null || item.Info == null || bonuses == null || bonuses.Count == 0)
            return 0;

        ProfessionTradeBonusEntry entry;
        if (!TryGetMatchingBonusEntry(item, bonuses, out entry))
            return 0;

        int percent = 0;

        if (entry.FlatPercentPerItem != 0)
            percent += entry.FlatPercentPerItem;

        if (entry.PercentPerStackChunk != 0 && entry.StackChunkSize > 0)
            percent += entry.PercentPerStackChunk * ((int)item.Count / entry.StackChunkSize);

        return percent;
    }

    /// <summary>
    /// Example: base 25, required amount 11 costs 4, a winning MaxDC of 5 adds 10, one added weapon
    /// point costs 5, and profession items add 6, giving 32, which stays under a cap of 90. Any
    /// failed check returns 0 with error set.
    /// </summary>
    public static int CalculateSuccessChance(
        UserItem weapon,
        UserItem accessory,
        UserItem[] professionItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        out RefinedValue upgradeStat,
        out string error)
    {
        upgradeStat = RefinedValue.None;
        error = null;

        if (weapon == null || weapon.Info == null || weapon.Info.Type != ItemType.Weapon)
        {
            error = "A weapon is required in trade slot 1.";
            return 0;
        }

        // TryResolveAccessoryStat sets both upgradeStat and error, so a failure here returns 0
        // with the accessory message.
        if (!TryResolveAccessoryStat(accessory, out upgradeStat, out error))
            return 0;

        if (!TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        // A negative base is raised to 0 first; the running total may drop below zero along the
        // way and is clamped only at the end.
        int successChance = Math.Max(0, baseSuccessPercent);
        successChance -= GetLevelReduction(weapon.Info.RequiredAmount);
        successChance += GetWinningMaxStat(accessory, upgradeStat) * AccessoryStatBonusPerPoint;

        int weaponAddedStatCount = GetWeaponAddedStatCount(weapon);
        if (weaponAddedStatCount > 0)
            successChance -= weaponAddedStatCount * WeaponAddedStatPenaltyPerPoint;

        if (professionItems != null)
        {
            for (int i = 0; i < professionItems.Length; i++)
            {
                UserItem item = professionItems[i];
                if (item == null)
                    continue;

                successChance += CalculateProfessionItemBonus(item, bonuses);
            }
        }

        // A negative cap becomes 0, which forces every result to 0.
        int cap = Math.Max(0, successCapPercent);
        return Math.Max(0, Math.Min(cap, successChance));
    }
}
