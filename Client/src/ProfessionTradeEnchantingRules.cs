/*
 * Static rules that decide which items an enchant trade may hold, check each deposit, work out
 * success chances and apply finished enchants to stat totals. Tier and remove items are recognized
 * either by a name match against configured entry lists (through
 * ProfessionTradeBlacksmithRules.BonusItemNameMatches) or by item index lists. Tier entries split
 * into a trade set and a self-refine-only set by their SelfRefineOnly flag. Deposit validators
 * pass any item they do not govern and otherwise reject a second tier or remove item, or a mix of
 * the two. The success calculators reuse the same lookups, so a change to matching changes
 * validation and chance alike, and no state is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Pure trade-window rules for the Enchanter profession (TradeProfession 4):
/// DC/MC/SC personal enchants on ring, bracelet, and necklace items.
/// </summary>
public static class ProfessionTradeEnchantingRules
{
    /// <summary>
    /// Limit on super-enchanted items worn at once. CanEquipSuperEnchantItem refuses a new one when
    /// the other slots already hold this many.
    /// </summary>
    public const int MaxEquippedSuperEnchants = 1;

    /// <summary>
    /// Only these three types may receive an enchant. Both success calculators reject a target of
    /// any other type.
    /// </summary>
    public static bool IsReceiverJewelryType(ItemType type)
    {
        return type == ItemType.Ring
            || type == ItemType.Necklace
            || type == ItemType.Bracelet;
    }

    /// <summary>
    /// An item counts as enchanted when EnchantStat is anything but None, whatever its min and max
    /// values are. A null item counts as unenchanted.
    /// </summary>
    public static bool HasEnchant(UserItem item)
    {
        return item != null && item.EnchantStat != RefinedValue.None;
    }

    /// <summary>
    /// Copies the non-null entries whose SelfRefineOnly flag is false and keeps their input order.
    /// A null list gives an empty list, never null, so callers can loop over the result without a
    /// check.
    /// </summary>
    public static List<ProfessionTradeEnchantTierEntry> GetTradeTierEntries(IList<ProfessionTradeEnchantTierEntry> tiers)
    {
        List<ProfessionTradeEnchantTierEntry> result = new List<ProfessionTradeEnchantTierEntry>();
        if (tiers == null) return result;
        for (int i = 0; i < tiers.Count; i++)
        {
            ProfessionTradeEnchantTierEntry tier = tiers[i];
            if (tier == null || tier.SelfRefineOnly) continue;
            result.Add(tier);
        }
        return result;
    }

    /// <summary>
    /// Mirror of GetTradeTierEntries that keeps only the non-null entries flagged SelfRefineOnly.
    /// </summary>
    public static List<ProfessionTradeEnchantTierEntry> GetSelfRefineOnlyTierEntries(IList<ProfessionTradeEnchantTierEntry> tiers)
    {
        List<ProfessionTradeEnchantTierEntry> result = new List<ProfessionTradeEnchantTierEntry>();
        if (tiers == null) return result;
        for (int i = 0; i < tiers.Count; i++)
        {
            ProfessionTradeEnchantTierEntry tier = tiers[i];
            if (tier == null || !tier.SelfRefineOnly) continue;
            result.Add(tier);
        }
        return result;
    }

    /// <summary>
    /// Looks only at the first name match in the full tier list, so when one item name matches both
    /// a trade entry and a self-refine entry, list order decides. Items recognized only through an
    /// index list return false here.
    /// </summary>
    public static bool IsSelfRefineOnlyTierItem(UserItem item, IList<ProfessionTradeEnchantTierEntry> tiers)
    {
        if (item == null || tiers == null) return false;
        ProfessionTradeEnchantTierEntry entry;
        if (!TryGetMatchingTierEntry(item, tiers, out entry)) return false;
        return entry.SelfRefineOnly;
    }

    /// <summary>
    /// An item counts as a trade tier when it is a tier item, by index or by name in the full list,
    /// and its first name match is not self-refine-only. For example, an item whose index is listed
    /// but whose name first matches a self-refine entry is rejected.
    /// </summary>
    public static bool IsTradeTierItem(UserItem item, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        if (IsTierItem(item, tiers, tierItemIndexes) && !IsSelfRefineOnlyTierItem(item, tiers)) return true;
        // Without index lists, the first test has already decided the answer.
        if (tierItemIndexes == null || tierItemIndexes.Count == 0) return false;
        if (IsSelfRefineOnlyTierItem(item, tiers)) return false;
        return IsTierItem(item, GetTradeTierEntries(tiers), tierItemIndexes);
    }

    /// <summary>
    /// A super enchant is any enchant on a soul-bound item (SoulBoundId not zero). No separate flag
    /// marks it.
    /// </summary>
    public static bool IsSuperEnchant(UserItem item)
    {
        return item != null && HasEnchant(item) && item.SoulBoundId != 0;
    }

    /// <summary>
    /// excludeSlot skips one slot. A value outside the array makes the loop count every slot.
    /// </summary>
    public static int CountEquippedWithSuperEnchant(UserItem[] equipment, int excludeSlot)
    {
        if (equipment == null) return 0;
        int count = 0;
        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == excludeSlot) continue;
            UserItem item = equipment[i];
            if (item != null && IsSuperEnchant(item)) count++;
        }
        return count;
    }

    /// <summary>
    /// Items without a super enchant always pass. Otherwise the player's trade profession must be
    /// 4, and the other slots must hold fewer than MaxEquippedSuperEnchants such items. The target
    /// slot is left out of the count because its current item is being replaced. For example, with
    /// a limit of 1, a super-enchanted ring in another slot blocks a second one.
    /// </summary>
    public static bool CanEquipSuperEnchantItem(UserItem item, UserItem[] equipment, int targetSlot, byte playerTradeProfession)
    {
        if (item == null || !IsSuperEnchant(item)) return true;
        if (playerTradeProfession != 4) return false;
        if (CountEquippedWithSuperEnchant(equipment, targetSlot) >= MaxEquippedSuperEnchants) return false;
        return true;
    }

    /// <summary>
    /// Checks a material placed while self-refining. Items that are tier items neither by name nor
    /// by either index list pass untouched. The Super tier needs special material, and any other
    /// tier needs trade-tier material that is not special. The shared stacking and one-item checks
    /// then run against the entries and indexes of the chosen tier only.
    /// </summary>
    public static bool TryValidateSelfRefineEnchantTierItemDeposit(UserItem item, UserItem[] tradeSlots,
        int excludingSlot, IList<ProfessionTradeEnchantTierEntry> allTiers,
        ProfessionSelfRefineEnchantTier selectedTier, out string error,
        bool depositSingle = false, IList<int> tradeTierItemIndexes = null,
        IList<int> specialTierItemIndexes = null,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems = null, IList<int> removeItemIndexes = null)
    {
        error = null;
        ProfessionTradeEnchantTierEntry tierEntry;
        if (!TryGetMatchingTierEntry(item, allTiers, out tierEntry)
            && !IsTierItemByIndex(item, tradeTierItemIndexes)
            && !IsTierItemByIndex(item, specialTierItemIndexes)) return true;

        // Special means the first name match is self-refine-only or the item is in the special
        // index list.
        bool isSpecialTier = IsSelfRefineOnlyTierItem(item, allTiers)
            || IsTierItemByIndex(item, specialTierItemIndexes);
        bool isTradeTier = IsTradeTierItem(item, allTiers, tradeTierItemIndexes);

        if (selectedTier == ProfessionSelfRefineEnchantTier.Super)
        {
            if (!isSpecialTier)
            {
                error = "Super Enchant requires the special self-refine tier material.";
                return false;
            }
        }
        else
        {
            if (isSpecialTier)
            {
                error = "Special enchant tier items can only be used for Super Enchant self-refine.";
                return false;
            }
            if (!isTradeTier)
            {
                error = "An enchant tier item is required in the material slots.";
                return false;
            }
        }

        // Narrowing the lists here makes TryValidateTierItemDeposit count only tier items of the
        // same kind already in trade as conflicts.
        List<ProfessionTradeEnchantTierEntry> validationEntries = selectedTier == ProfessionSelfRefineEnchantTier.Super
            ? GetSelfRefineOnlyTierEntries(allTiers)
            : GetTradeTierEntries(allTiers);
        IList<int> validationIndexes = selectedTier == ProfessionSelfRefineEnchantTier.Super
            ? specialTierItemIndexes
            : tradeTierItemIndexes;

        return TryValidateTierItemDeposit(item, tradeSlots, excludingSlot, validationEntries, out error,
            depositSingle, validationIndexes, removeItems, removeItemIndexes);
    }

    /// <summary>
    /// The Super tier gets a "Super Enchant:" prefix with a dash range. Every other tier falls back
    /// to the plain enchantment label, so both show the same stat and range.
    /// </summary>
    public static string GetEnchantSelfRefineDisplayLabel(RefinedValue stat, byte minBonus, byte maxBonus,
        ProfessionSelfRefineEnchantTier tier)
    {
        if (tier == ProfessionSelfRefineEnchantTier.Super)
            return string.Format("Super Enchant: {0} {1}",
                GetStatLabel(stat), GetTierRangeLabel(minBonus, maxBonus));
        return GetEnchantDisplayLabel(stat, minBonus, maxBonus);
    }

    /// <summary>
    /// Returns the first entry whose non-blank name matches the item's Name or FriendlyName, with
    /// null names compared as empty. Null or blank entries are skipped.
    /// </summary>
    public static bool TryGetMatchingRemoveEntry(UserItem item, IList<ProfessionTradeEnchantRemoveEntry> removeItems,
        out ProfessionTradeEnchantRemoveEntry matchedEntry)
    {
        matchedEntry = null;
        if (item?.Info == null || removeItems == null || removeItems.Count == 0) return false;

        string infoName = item.Info.Name ?? string.Empty;
        string friendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeEnchantRemoveEntry entry in removeItems)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName)) continue;
            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, infoName, friendlyName)) continue;
            matchedEntry = entry;
            return true;
        }

        return false;
    }

    public static bool IsRemoveEnchantItem(UserItem item, IList<ProfessionTradeEnchantRemoveEntry> removeItems,
        IList<int> removeItemIndexes = null)
    {
        // Index lists are checked before names, so an indexed item is recognized even when no
        // entry name matches.
        if (IsRemoveEnchantItemByIndex(item, removeItemIndexes)) return true;
        ProfessionTradeEnchantRemoveEntry entry;
        return TryGetMatchingRemoveEntry(item, removeItems, out entry);
    }

    /// <summary>
    /// Matches either the item's own ItemIndex or its Info.Index, so a list may hold indexes of
    /// either kind.
    /// </summary>
    public static bool IsRemoveEnchantItemByIndex(UserItem item, IList<int> removeItemIndexes)
    {
        if (item == null || removeItemIndexes == null || removeItemIndexes.Count == 0) return false;
        if (removeItemIndexes.Contains(item.ItemIndex)) return true;
        return item.Info != null && removeItemIndexes.Contains(item.Info.Index);
    }

    /// <summary>
    /// Skips the destination slot, so the item already there is not counted as a conflict.
    /// </summary>
    public static bool TradeHasRemoveEnchantItem(UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems, IList<int> removeItemIndexes = null)
    {
        if (tradeSlots == null) return false;
        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot) continue;
            if (IsRemoveEnchantItem(tradeSlots[i], removeItems, removeItemIndexes)) return true;
        }
        return false;
    }

    /// <summary>
    /// Succeeds only when exactly one slot holds a remove item. With nothing to match against (no
    /// name list and no indexes), it returns false at once.
    /// </summary>
    public static bool TryFindRemoveEnchantItemInTrade(UserItem[] tradeSlots, IList<ProfessionTradeEnchantRemoveEntry> removeItems,
        out UserItem removeItem, IList<int> removeItemIndexes = null)
    {
        removeItem = null;
        if (tradeSlots == null) return false;
        if (removeItems == null && (removeItemIndexes == null || removeItemIndexes.Count == 0)) return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem item = tradeSlots[i];
            if (item == null) continue;
            if (!IsRemoveEnchantItem(item, removeItems, removeItemIndexes)) continue;
            // A second match returns false, the same result as no match, even though removeItem
            // still points at the first item found.
            if (removeItem != null) return false;
            removeItem = item;
        }

        return removeItem != null;
    }

    /// <summary>
    /// Service items are tier or remove materials. CalculateSuccessChance leaves them out of its
    /// percentage bonus sum.
    /// </summary>
    public static bool IsEnchantServiceItem(UserItem item, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems, IList<int> tierItemIndexes = null,
        IList<int> removeItemIndexes = null)
    {
        return IsTierItem(item, tiers, tierItemIndexes) || IsRemoveEnchantItem(item, removeItems, removeItemIndexes);
    }

    /// <summary>
    /// Items that are not remove items pass. A remove item must be placed singly, so a stack passes
    /// only with depositSingle. It must also be the only remove item outside the destination slot,
    /// and it cannot sit beside any tier item.
    /// </summary>
    public static bool TryValidateRemoveEnchantItemDeposit(UserItem item, UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems, IList<ProfessionTradeEnchantTierEntry> tiers,
        out string error, bool depositSingle = false, IList<int> removeItemIndexes = null,
        IList<int> tierItemIndexes = null)
    {
        error = null;
        if (!IsRemoveEnchantItem(item, removeItems, removeItemIndexes)) return true;
        // item is non-null here because IsRemoveEnchantItem only returns true for a non-null item.
        if (item.Count > 1 && !depositSingle)
        {
            error = "Remove-enchant items must be unstacked before placing them in trade.";
            return false;
        }
        if (TradeHasRemoveEnchantItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Only one remove-enchant item can be placed in the trade at a time.";
            return false;
        }
        if (TradeHasOtherTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Cannot combine remove-enchant items with enchant tier items.";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same first-match name lookup as TryGetMatchingRemoveEntry, applied to tier entries. Entry
    /// order decides which tier wins when names overlap.
    /// </summary>
    public static bool TryGetMatchingTierEntry(UserItem item, IList<ProfessionTradeEnchantTierEntry> tiers,
        out ProfessionTradeEnchantTierEntry matchedEntry)
    {
        matchedEntry = null;
        if (item?.Info == null || tiers == null || tiers.Count == 0) return false;

        string infoName = item.Info.Name ?? string.Empty;
        string friendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeEnchantTierEntry entry in tiers)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName)) continue;
            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, infoName, friendlyName)) continue;
            matchedEntry = entry;
            return true;
        }

        return false;
    }

    public static bool IsTierItem(UserItem item, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        // Index lists are checked first, so an indexed item counts as a tier item without any name
        // match.
        if (IsTierItemByIndex(item, tierItemIndexes)) return true;
        ProfessionTradeEnchantTierEntry entry;
        return TryGetMatchingTierEntry(item, tiers, out entry);
    }

    public static bool IsTierItemByIndex(UserItem item, IList<int> tierItemIndexes)
    {
        if (item == null || tierItemIndexes == null || tierItemIndexes.Count == 0) return false;
        if (tierItemIndexes.Contains(item.ItemIndex)) return true;
        return item.Info != null && tierItemIndexes.Contains(item.Info.Index);
    }

    /// <summary>
    /// Like TradeHasRemoveEnchantItem, skips the destination slot so its current item is not a
    /// conflict.
    /// </summary>
    public static bool TradeHasOtherTierItem(UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeEnchantTierEntry> tiers, IList<int> tierItemIndexes = null)
    {
        if (tradeSlots == null) return false;
        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot) continue;
            if (IsTierItem(tradeSlots[i], tiers, tierItemIndexes)) return true;
        }
        return false;
    }

    /// <summary>
    /// Counterpart of TryValidateRemoveEnchantItemDeposit for tier items. The remove-item conflict
    /// is checked only when a remove entry list is supplied; an index list given alone does not
    /// trigger it.
    /// </summary>
    public static bool TryValidateTierItemDeposit(UserItem item, UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeEnchantTierEntry> tiers, out string error,
        bool depositSingle = false, IList<int> tierItemIndexes = null,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems = null, IList<int> removeItemIndexes = null)
    {
        error = null;
        if (!IsTierItem(item, tiers, tierItemIndexes)) return true;
        if (item.Count > 1 && !depositSingle)
        {
            error = "Enchant tier items must be unstacked before placing them in trade.";
            return false;
        }
        if (TradeHasOtherTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Only one enchant tier item can be placed in the trade at a time.";
            return false;
        }
        if (removeItems != null && TradeHasRemoveEnchantItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Cannot combine enchant tier items with remove-enchant items.";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finds the single tier item in trade by name and returns its entry, so callers can read its
    /// bonus range and flat percent. Two matching slots return false, as in
    /// TryFindRemoveEnchantItemInTrade.
    /// </summary>
    public static bool TryFindTierItemInTrade(UserItem[] tradeSlots, IList<ProfessionTradeEnchantTierEntry> tiers,
        out ProfessionTradeEnchantTierEntry tierEntry, out UserItem tierItem,
        IList<int> tierItemIndexes = null)
    {
        tierEntry = null;
        tierItem = null;
        if (tradeSlots == null || tiers == null) return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem item = tradeSlots[i];
            if (item == null) continue;
            ProfessionTradeEnchantTierEntry match;
            if (!TryGetMatchingTierEntry(item, tiers, out match)) continue;
            if (tierItem != null) return false;
            tierItem = item;
            tierEntry = match;
        }

        return tierItem != null;
    }

    /// <summary>
    /// Service items add nothing. Any other item is scored by
    /// ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus.
    /// </summary>
    public static int CalculateProfessionItemBonusExcludingServiceItems(UserItem item,
        IList<ProfessionTradeBonusEntry> bonuses, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems,
        IList<int> tierItemIndexes = null, IList<int> removeItemIndexes = null)
    {
        if (IsEnchantServiceItem(item, tiers, removeItems, tierItemIndexes, removeItemIndexes)) return 0;
        return ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus(item, bonuses);
    }

    /// <summary>
    /// Like CalculateProfessionItemBonusExcludingServiceItems, but only tier items are scored as 0;
    /// remove items still get their bonus.
    /// </summary>
    public static int CalculateProfessionItemBonusExcludingTiers(UserItem item,
        IList<ProfessionTradeBonusEntry> bonuses, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        if (IsTierItem(item, tiers, tierItemIndexes)) return 0;
        return ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus(item, bonuses);
    }

    /// <summary>
    /// A trade is a remove trade only when the initiator's items include exactly one remove item.
    /// </summary>
    public static bool IsRemoveEnchantTrade(UserItem[] initiatorItems,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems, IList<int> removeItemIndexes = null)
    {
        UserItem removeItem;
        return TryFindRemoveEnchantItemInTrade(initiatorItems, removeItems, out removeItem, removeItemIndexes);
    }

    /// <summary>
    /// Flat percent bonus items qualify for every profession. Tier and remove items qualify only
    /// through index lists, using the lookups of the given profession. Any other profession returns
    /// false.
    /// </summary>
    public static bool IsSingleDepositProfessionTradeItem(UserItem item, TradeProfessionType profession,
        IList<ProfessionTradeBonusEntry> bonuses, IList<int> flatBonusItemIndexes,
        IList<int> tierItemIndexes, IList<int> removeItemIndexes)
    {
        if (item == null) return false;

        if (ProfessionTradeBlacksmithRules.IsFlatPercentBonusItem(item, bonuses, flatBonusItemIndexes)) return true;

        if (profession == TradeProfessionType.Enchanting)
        {
            if (IsTierItemByIndex(item, tierItemIndexes)) return true;
            return IsRemoveEnchantItemByIndex(item, removeItemIndexes);
        }

        if (profession == TradeProfessionType.JewelCrafting)
        {
            return ProfessionTradeJewelCraftingRules.IsJewelCraftTierItemByIndex(item, tierItemIndexes)
                || ProfessionTradeJewelCraftingRules.IsRemoveJewelCraftItemByIndex(item, removeItemIndexes);
        }

        if (profession == TradeProfessionType.ShardCrafting)
        {
            return ProfessionTradeShardCraftingRules.IsShardCraftTierItemByIndex(item, tierItemIndexes)
                || ProfessionTradeShardCraftingRules.IsRemoveShardCraftItemByIndex(item, removeItemIndexes);
        }

        return false;
    }

    /// <summary>
    /// Resets all three enchant fields, so HasEnchant then returns false and
    /// ApplyEnchantEquipmentStats adds nothing.
    /// </summary>
    public static void ClearEnchant(UserItem item)
    {
        if (item == null) return;
        item.EnchantStat = RefinedValue.None;
        item.EnchantMin = 0;
        item.EnchantMax = 0;
    }

    /// <summary>
    /// Checks run in this order, and the first failure sets error and returns 0: jewelry target, an
    /// existing enchant, valid flat bonus items, exactly one remove item, and no tier item. A trade
    /// that passes every check returns 100. The base, cap and bonus arguments do not change the
    /// result.
    /// </summary>
    public static int CalculateRemoveEnchantSuccessChance(UserItem targetItem, UserItem[] professionItems,
        IList<ProfessionTradeEnchantRemoveEntry> removeItems, int baseSuccessPercent, int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses, IList<ProfessionTradeEnchantTierEntry> tiers,
        IList<int> removeItemIndexes, IList<int> tierItemIndexes, out string error)
    {
        error = null;
        if (targetItem?.Info == null || !IsReceiverJewelryType(targetItem.Info.Type))
        {
            error = "A ring, bracelet, or necklace is required in trade slot 1.";
            return 0;
        }

        if (!HasEnchant(targetItem))
        {
            error = "The item must have an enchant to remove.";
            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        UserItem removeItem;
        if (!TryFindRemoveEnchantItemInTrade(professionItems, removeItems, out removeItem, removeItemIndexes))
        {
            error = "A remove-enchant item is required in the enchanter trade.";
            return 0;
        }

        ProfessionTradeEnchantTierEntry tierEntry;
        if (TryFindTierItemInTrade(professionItems, tiers, out tierEntry, out removeItem, tierItemIndexes))
        {
            error = "Cannot combine remove-enchant items with enchant tier items.";
            return 0;
        }

        return 100;
    }

    /// <summary>
    /// Uses the same ordered checks as the remove path, except that the target must be unenchanted
    /// and DC, MC or SC must be selected. The tier item found supplies tierMin and tierMax for the
    /// caller plus a flat percent. The chance is the base minus a level reduction, plus the tier
    /// flat percent, plus each non-service item's bonus, clamped to the range 0 to cap.
    /// </summary>
    public static int CalculateSuccessChance(UserItem targetItem, RefinedValue selectedStat,
        UserItem[] professionItems, IList<ProfessionTradeEnchantTierEntry> tiers,
        int baseSuccessPercent, int successCapPercent, IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> tierItemIndexes, IList<ProfessionTradeEnchantRemoveEntry> removeItems,
        IList<int> removeItemIndexes, out byte tierMin, out byte tierMax, out string error)
    {
        tierMin = 0;
        tierMax = 0;
        error = null;

        if (targetItem?.Info == null || !IsReceiverJewelryType(targetItem.Info.Type))
        {
            error = "A ring, bracelet, or necklace is required in trade slot 1.";
            return 0;
        }

        if (HasEnchant(targetItem))
        {
            error = "This item already has an enchant.";
            return 0;
        }

        if (selectedStat != RefinedValue.DC
            && selectedStat != RefinedValue.MC
            && selectedStat != RefinedValue.SC)
        {
            error = "Select DC, MC, or SC for the enchant.";
            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        UserItem conflictingRemoveItem;
        if (TryFindRemoveEnchantItemInTrade(professionItems, removeItems, out conflictingRemoveItem, removeItemIndexes))
        {
            error = "Cannot combine enchant tier items with remove-enchant items.";
            return 0;
        }

        ProfessionTradeEnchantTierEntry tierEntry;
        UserItem tierItem;
        if (!TryFindTierItemInTrade(professionItems, tiers, out tierEntry, out tierItem, tierItemIndexes))
        {
            error = "An enchant tier item is required in the enchanter trade.";
            return 0;
        }

        // The range is set only once a tier is found, so every failure leaves it at 0-0.
        tierMin = tierEntry.MinBonus;
        tierMax = tierEntry.MaxBonus;

        // Worked example: base 60, a level reduction of 10, a tier flat of 5 and two bonus items
        // at 8 each give 60 - 10 + 5 + 16 = 71, and a cap of 50 returns 50. A negative base counts
        // as 0 before the reductions.
        int chance = Math.Max(0, baseSuccessPercent);
        chance -= ProfessionTradeBlacksmithRules.GetLevelReduction(targetItem.Info.RequiredAmount);
        chance += tierEntry.FlatPercentPerItem;

        if (professionItems != null)
        {
            for (int i = 0; i < professionItems.Length; i++)
            {
                UserItem item = professionItems[i];
                if (item == null) continue;
                // Tier and remove items add 0 here, so the tier's share comes only from
                // FlatPercentPerItem above.
                chance += CalculateProfessionItemBonusExcludingServiceItems(item, bonuses, tiers,
                    removeItems, tierItemIndexes, removeItemIndexes);
            }
        }

        // A negative cap becomes 0, which forces the result to 0. The outer Max keeps large level
        // reductions from giving a negative chance.
        int cap = Math.Max(0, successCapPercent);
        return Math.Max(0, Math.Min(cap, chance));
    }

    /// <summary>
    /// Example: 2 and 5 give "2-5".
    /// </summary>
    public static string GetTierRangeLabel(byte minRoll, byte maxRoll)
    {
        return string.Format("{0}-{1}", minRoll, maxRoll);
    }

    /// <summary>
    /// Delegates so the enchant window uses the same colour scale as the blacksmith rules.
    /// </summary>
    public static Color GetSuccessChanceDisplayColor(int successChance)
    {
        return ProfessionTradeBlacksmithRules.GetSuccessChanceDisplayColor(successChance);
    }

    public static string GetStatLabel(RefinedValue stat)
    {
        return ProfessionTradeBlacksmithRules.GetStatLabel(stat);
    }

    /// <summary>
    /// Example: DC with 1 and 3 gives "Enchantment: " followed by the blacksmith stat label and
    /// "1-3".
    /// </summary>
    public static string GetEnchantDisplayLabel(RefinedValue stat, byte minBonus, byte maxBonus)
    {
        return string.Format("Enchantment: {0} {1}-{2}", GetStatLabel(stat), minBonus, maxBonus);
    }

    /// <summary>
    /// Adds the enchant's min and max to the matching pair of totals and leaves the other stats
    /// untouched. A null item or a None stat changes nothing.
    /// </summary>
    public static void ApplyEnchantEquipmentStats(UserItem item,
        ref ushort minDC, ref ushort maxDC,
        ref ushort minMC, ref ushort maxMC,
        ref ushort minSC, ref ushort maxSC)
    {
        if (item == null || item.EnchantStat == RefinedValue.None) return;

        switch (item.EnchantStat)
        {
            case RefinedValue.DC:
                // The addition happens in int, so capping at ushort.MaxValue before the cast
                // prevents wraparound. For example, 65530 + 10 gives 65535, not 4.
                minDC = (ushort)Math.Min(ushort.MaxValue, minDC + item.EnchantMin);
                maxDC = (ushort)Math.Min(ushort.MaxValue, maxDC + item.EnchantMax);
                break;
            case RefinedValue.MC:
                minMC = (ushort)Math.Min(ushort.MaxValue, minMC + item.EnchantMin);
                maxMC = (ushort)Math.Min(ushort.MaxValue, maxMC + item.EnchantMax);
                break;
            case RefinedValue.SC:
                minSC = (ushort)Math.Min(ushort.MaxValue, minSC + item.EnchantMin);
                maxSC = (ushort)Math.Min(ushort.MaxValue, maxSC + item.EnchantMax);
                break;
        }
    }
}
