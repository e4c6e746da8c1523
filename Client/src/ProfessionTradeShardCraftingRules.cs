/*
 * Client-side rules for shardcrafting a custom shard (a crafters shard or a super shard) into an
 * equipment socket, and for placing ordinary shards by hand. A shard counts as custom in two ways:
 * its ItemIndex or Info.Index appears in a configured index list, or its type is ItemShard and its
 * name holds a crafters or super phrase. The index form drives the equip limits and the
 * single-custom-shard rule, and the wider name-aware form drives display and socket fit. The trade
 * helpers sort what a player puts in the materials slots into tier materials, remove-shardcraft
 * items and bonus items. CalculateSuccessChance runs a fixed chain of checks before it adds up the
 * chance. All state lives in the passed items, and the only writes set or clear
 * ItemSocket.EquippedShard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

public static class ProfessionTradeShardCraftingRules
{
    /// <summary>
    /// Shared cap on worn items that carry a custom shard. CanEquipItemWithCustomShard and
    /// CanAddCustomShardToEquipment count crafters and super shards together against it, and the
    /// crafters-only checks count crafters shards alone.
    /// </summary>
    public const int MaxEquippedItemsWithCraftersShard = 2;
    /// <summary>
    /// Super shards have their own cap of one worn item, checked in CanEquipItemWithCustomShard
    /// before the shared cap of two also applies.
    /// </summary>
    public const int MaxEquippedSuperShards = 1;
    /// <summary>
    /// GetSocketDisplayLabel shows these labels instead of the socket type name when a custom shard
    /// sits in the socket.
    /// </summary>
    public const string CraftersShardSocketLabel = "Special";
    public const string SuperShardSocketLabel = "Super";

    /// <summary>
    /// The same nine types that IsSocketableHostItem accepts. This one gates the shardcraft target
    /// in trade slot one, and that one gates manual socketing and equipped-shard validity.
    /// </summary>
    public static bool IsReceiverItemType(ItemType type)
    {
        return type == ItemType.Weapon
            || type == ItemType.Armour
            || type == ItemType.Ring
            || type == ItemType.Bracelet
            || type == ItemType.Helmet
            || type == ItemType.Necklace
            || type == ItemType.Belt
            || type == ItemType.Boots
            || type == ItemType.Stone;
    }

    /// <summary>
    /// Only these three stats have a shard output item. Any other stat makes CalculateSuccessChance
    /// stop with a selection error.
    /// </summary>
    public static bool IsValidShardCraftStat(RefinedValue stat)
    {
        return stat == RefinedValue.DC || stat == RefinedValue.MC || stat == RefinedValue.SC;
    }

    /// <summary>
    /// Any other stat gives an empty string, so GetShardCraftDisplayLabel then shows empty
    /// parentheses.
    /// </summary>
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
    /// Picks the output item name configured for the stat. A null config, an unhandled stat or a
    /// null name all give an empty string, so callers never get null.
    /// </summary>
    public static string GetShardItemNameForStat(RefinedValue stat, ProfessionTradeCraftersShardConfig config)
    {
        if (config == null)
            return string.Empty;

        switch (stat)
        {
            case RefinedValue.DC:
                return config.DcItemName ?? string.Empty;
            case RefinedValue.MC:
                return config.McItemName ?? string.Empty;
            case RefinedValue.SC:
                return config.ScItemName ?? string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// Same rules as the crafters lookup, read from the super-shard config.
    /// </summary>
    public static string GetSuperShardItemNameForStat(RefinedValue stat, ProfessionTradeSuperShardConfig config)
    {
        if (config == null)
            return string.Empty;

        switch (stat)
        {
            case RefinedValue.DC:
                return config.DcItemName ?? string.Empty;
            case RefinedValue.MC:
                return config.McItemName ?? string.Empty;
            case RefinedValue.SC:
                return config.ScItemName ?? string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads the super config only for the Super tier; every other tier value reads the crafters
    /// config.
    /// </summary>
    public static string GetShardItemNameForStat(RefinedValue stat, ProfessionTradeCraftersShardConfig craftersConfig,
        ProfessionTradeSuperShardConfig superConfig, ProfessionSelfRefineShardTier tier)
    {
        return tier == ProfessionSelfRefineShardTier.Super
            ? GetSuperShardItemNameForStat(stat, superConfig)
            : GetShardItemNameForStat(stat, craftersConfig);
    }

    /// <summary>
    /// Example: MC with the default tier gives "CraftersShard(MC)", and DC with Super gives
    /// "SuperShard(DC)". A stat outside DC/MC/SC gives "CraftersShard()".
    /// </summary>
    public static string GetShardCraftDisplayLabel(RefinedValue stat,
        ProfessionSelfRefineShardTier tier = ProfessionSelfRefineShardTier.Crafters)
    {
        string family = tier == ProfessionSelfRefineShardTier.Super ? "SuperShard" : "CraftersShard";
        return string.Format("{0}({1})", family, GetStatLabel(stat));
    }

    /// <summary>
    /// Checks both ids a user item carries, its own ItemIndex and its Info.Index, and either one
    /// matching is enough. A null shard or a null or empty list is never a match. Unlike the name
    /// tests, this one ignores the item type.
    /// </summary>
    public static bool IsCraftersShardItem(UserItem shard, IList<int> craftersShardIndexes)
    {
        if (shard == null || craftersShardIndexes == null || craftersShardIndexes.Count == 0)
            return false;

        if (craftersShardIndexes.Contains(shard.ItemIndex))
            return true;

        return shard.Info != null && craftersShardIndexes.Contains(shard.Info.Index);
    }

    public static bool IsSuperShardItem(UserItem shard, IList<int> superShardIndexes)
    {
        if (shard == null || superShardIndexes == null || superShardIndexes.Count == 0)
            return false;

        if (superShardIndexes.Contains(shard.ItemIndex))
            return true;

        return shard.Info != null && superShardIndexes.Contains(shard.Info.Index);
    }

    /// <summary>
    /// Either kind counts. A null list for one kind only makes that half false.
    /// </summary>
    public static bool IsCustomShardItem(UserItem shard, IList<int> craftersShardIndexes, IList<int> superShardIndexes)
    {
        return IsCraftersShardItem(shard, craftersShardIndexes) || IsSuperShardItem(shard, superShardIndexes);
    }

    /// <summary>
    /// Looks only at sockets that report IsEquipped and hold a shard, and only the index list
    /// decides. A shard known by name alone is missed here; HasHostCustomShard adds that case.
    /// </summary>
    public static bool HasCraftersShard(UserItem host, IList<int> craftersShardIndexes)
    {
        if (host == null || host.ItemSockets == null || craftersShardIndexes == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || !socket.IsEquipped || socket.EquippedShard == null)
                continue;

            if (IsCraftersShardItem(socket.EquippedShard, craftersShardIndexes))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same socket walk as HasCraftersShard, run against the super-shard index list.
    /// </summary>
    public static bool HasSuperShard(UserItem host, IList<int> superShardIndexes)
    {
        if (host == null || host.ItemSockets == null || superShardIndexes == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || !socket.IsEquipped || socket.EquippedShard == null)
                continue;

            if (IsSuperShardItem(socket.EquippedShard, superShardIndexes))
                return true;
        }

        return false;
    }

    public static bool HasCustomShard(UserItem host, IList<int> craftersShardIndexes, IList<int> superShardIndexes)
    {
        return HasCraftersShard(host, craftersShardIndexes) || HasSuperShard(host, superShardIndexes);
    }

    /// <summary>
    /// Tries the index-based check first, then walks the equipped sockets again with the name-aware
    /// IsCustomShardDisplayItem. A shard whose index is missing from the lists but whose name reads
    /// as a crafters or super shard therefore still counts.
    /// </summary>
    public static bool HasHostCustomShard(UserItem host, IList<int> craftersShardIndexes, IList<int> superShardIndexes)
    {
        if (HasCustomShard(host, craftersShardIndexes, superShardIndexes))
            return true;

        if (host == null || host.ItemSockets == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || !socket.IsEquipped || socket.EquippedShard == null)
                continue;

            if (IsCustomShardDisplayItem(socket.EquippedShard, craftersShardIndexes, superShardIndexes))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Counts worn items, not shards, so an item holding two crafters shards counts once.
    /// excludeSlot skips the slot about to be replaced, and -1 counts every slot.
    /// </summary>
    public static int CountEquippedWithCraftersShard(UserItem[] equipment, int excludeSlot, IList<int> craftersShardIndexes)
    {
        if (equipment == null || craftersShardIndexes == null)
            return 0;

        int count = 0;
        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == excludeSlot)
                continue;

            UserItem item = equipment[i];
            if (item != null && HasCraftersShard(item, craftersShardIndexes))
                count++;
        }

        return count;
    }

    /// <summary>
    /// Super-shard version of the count, with the same excludeSlot meaning.
    /// </summary>
    public static int CountEquippedWithSuperShard(UserItem[] equipment, int excludeSlot, IList<int> superShardIndexes)
    {
        if (equipment == null || superShardIndexes == null)
            return 0;

        int count = 0;
        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == excludeSlot)
                continue;

            UserItem item = equipment[i];
            if (item != null && HasSuperShard(item, superShardIndexes))
                count++;
        }

        return count;
    }

    /// <summary>
    /// With both lists null the count is zero, because HasCraftersShard and HasSuperShard both
    /// return false for a null list.
    /// </summary>
    public static int CountEquippedWithCustomShard(UserItem[] equipment, int excludeSlot,
        IList<int> craftersShardIndexes, IList<int> superShardIndexes)
    {
        if (equipment == null)
            return 0;

        int count = 0;
        for (int i = 0; i < equipment.Length; i++)
        {
            if (i == excludeSlot)
                continue;

            UserItem item = equipment[i];
            if (item != null && HasCustomShard(item, craftersShardIndexes, superShardIndexes))
                count++;
        }

        return count;
    }

    /// <summary>
    /// A missing item, equipment array or list does not block equipping, and neither does an item
    /// without a crafters shard. Example: with crafters-shard items in slots 0 and 5, equipping
    /// another into slot 0 counts only slot 5, and 1 &lt; 2 allows it. Equipping it into slot 7
    /// counts 2 and is refused.
    /// </summary>
    public static bool CanEquipItemWithCraftersShard(UserItem item, UserItem[] equipment, int targetSlot,
        IList<int> craftersShardIndexes)
    {
        if (item == null || item.Info == null || equipment == null || craftersShardIndexes == null)
            return true;

        if (!HasCraftersShard(item, craftersShardIndexes))
            return true;

        return CountEquippedWithCraftersShard(equipment, targetSlot, craftersShardIndexes) < MaxEquippedItemsWithCraftersShard;
    }

    /// <summary>
    /// Checks run in order. An item holding a super shard is refused unless tradeProfession is 6,
    /// and also refused if another slot already wears a super shard. Then any custom shard, super
    /// included, must fit under the shared cap of two. Example: with one worn super item and one
    /// worn crafters item, a crafters item going into a third slot counts 2 and is refused. Going
    /// into the crafters item's own slot counts 1 and passes.
    /// </summary>
    public static bool CanEquipItemWithCustomShard(UserItem item, UserItem[] equipment, int targetSlot,
        IList<int> craftersShardIndexes, IList<int> superShardIndexes, byte tradeProfession)
    {
        if (item == null || item.Info == null || equipment == null)
            return true;

        if (HasSuperShard(item, superShardIndexes))
        {
            if (tradeProfession != 6)
                return false;

            if (CountEquippedWithSuperShard(equipment, targetSlot, superShardIndexes) >= MaxEquippedSuperShards)
                return false;
        }

        if (HasCustomShard(item, craftersShardIndexes, superShardIndexes))
        {
            return CountEquippedWithCustomShard(equipment, targetSlot, craftersShardIndexes, superShardIndexes)
                < MaxEquippedItemsWithCraftersShard;
        }

        return true;
    }

    /// <summary>
    /// Asks whether one more worn item could gain a custom shard. Passing -1 excludes no slot, so
    /// this is true while fewer than two worn items already carry one.
    /// </summary>
    public static bool CanAddCustomShardToEquipment(UserItem[] equipment, IList<int> craftersShardIndexes,
        IList<int> superShardIndexes)
    {
        if (equipment == null)
            return true;

        return CountEquippedWithCustomShard(equipment, -1, craftersShardIndexes, superShardIndexes)
            < MaxEquippedItemsWithCraftersShard;
    }

    /// <summary>
    /// Crafters-only version of the same question, also excluding no slot.
    /// </summary>
    public static bool CanAddCraftersShardToEquipment(UserItem[] equipment, IList<int> craftersShardIndexes)
    {
        if (equipment == null || craftersShardIndexes == null)
            return true;

        return CountEquippedWithCraftersShard(equipment, -1, craftersShardIndexes) < MaxEquippedItemsWithCraftersShard;
    }

    /// <summary>
    /// Crafters and super shards, known by type and name, fit any socket. Other shards fit when
    /// their Shape is 0 or the socket is Any. Otherwise Shape must equal the socket type's byte
    /// value, so a shard of Shape 3 fits only a socket whose SocketType value is 3.
    /// </summary>
    public static bool CanShardFitSocket(ItemInfo shardInfo, SocketType socketType)
    {
        if (shardInfo == null)
            return false;

        if (IsCraftersShardItemInfo(shardInfo) || IsSuperShardItemInfo(shardInfo))
            return true;

        if (shardInfo.Shape == 0 || socketType == SocketType.Any)
            return true;

        return shardInfo.Shape == (byte)socketType;
    }

    /// <summary>
    /// A null info is never a crafters shard. Otherwise only type and names decide, and index lists
    /// play no part.
    /// </summary>
    public static bool IsCraftersShardItemInfo(ItemInfo info)
    {
        if (info == null)
            return false;

        return IsCraftersShardItemName(info.Type, info.Name, info.FriendlyName);
    }

    public static bool IsSuperShardItemInfo(ItemInfo info)
    {
        if (info == null)
            return false;

        return IsSuperShardItemName(info.Type, info.Name, info.FriendlyName);
    }

    /// <summary>
    /// Needs the ItemShard type, then runs a case-insensitive substring test on either name. Null
    /// names are read as empty, so an item with no names never matches.
    /// </summary>
    public static bool IsSuperShardItemName(ItemType type, string name, string friendlyName)
    {
        if (type != ItemType.ItemShard)
            return false;

        name = name ?? string.Empty;
        friendlyName = friendlyName ?? string.Empty;
        return name.IndexOf("SuperShard", StringComparison.OrdinalIgnoreCase) >= 0
            || name.IndexOf("Super Shard", StringComparison.OrdinalIgnoreCase) >= 0
            || friendlyName.IndexOf("SuperShard", StringComparison.OrdinalIgnoreCase) >= 0
            || friendlyName.IndexOf("Super Shard", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Same form as the super test, with three phrases. Any ItemShard whose name or friendly name
    /// contains "ShardCraft" in any case also counts.
    /// </summary>
    public static bool IsCraftersShardItemName(ItemType type, string name, string friendlyName)
    {
        if (type != ItemType.ItemShard)
            return false;

        name = name ?? string.Empty;
        friendlyName = friendlyName ?? string.Empty;
        return name.IndexOf("CraftersShard", StringComparison.OrdinalIgnoreCase) >= 0
            || name.IndexOf("Crafters Shard", StringComparison.OrdinalIgnoreCase) >= 0
            || name.IndexOf("ShardCraft", StringComparison.OrdinalIgnoreCase) >= 0
            || friendlyName.IndexOf("CraftersShard", StringComparison.OrdinalIgnoreCase) >= 0
            || friendlyName.IndexOf("Crafters Shard", StringComparison.OrdinalIgnoreCase) >= 0
            || friendlyName.IndexOf("ShardCraft", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// The widest crafters test, used for display and socket fit. It tries the index list when one
    /// is given and not empty, then the name through Info. A shard with no Info can only be found
    /// by index.
    /// </summary>
    public static bool IsCraftersShardDisplayItem(UserItem shard, IList<int> craftersShardIndexes = null)
    {
        if (shard == null)
            return false;

        if (craftersShardIndexes != null && craftersShardIndexes.Count > 0 && IsCraftersShardItem(shard, craftersShardIndexes))
            return true;

        if (shard.Info != null && IsCraftersShardItemInfo(shard.Info))
            return true;

        return LooksLikeCraftersShardItem(shard);
    }

    /// <summary>
    /// Same order for super shards: index list first, then the name through Info.
    /// </summary>
    public static bool IsSuperShardDisplayItem(UserItem shard, IList<int> superShardIndexes = null)
    {
        if (shard == null)
            return false;

        if (superShardIndexes != null && superShardIndexes.Count > 0 && IsSuperShardItem(shard, superShardIndexes))
            return true;

        if (shard.Info != null && IsSuperShardItemInfo(shard.Info))
            return true;

        return shard.Info != null && IsSuperShardItemInfo(shard.Info);
    }

    public static bool IsCustomShardDisplayItem(UserItem shard, IList<int> craftersShardIndexes = null,
        IList<int> superShardIndexes = null)
    {
        return IsCraftersShardDisplayItem(shard, craftersShardIndexes)
            || IsSuperShardDisplayItem(shard, superShardIndexes);
    }

    /// <summary>
    /// A shard with no Info can never be socketed. Custom shards, by index or by name, may go into
    /// any socket type, and other shards fall back to UserItem.CanEquipToSocket for the colour
    /// rule.
    /// </summary>
    public static bool CanEquipShardToSocket(UserItem shard, SocketType socketType,
        IList<int> craftersShardIndexes = null, IList<int> superShardIndexes = null)
    {
        if (shard == null || shard.Info == null)
            return false;

        if (IsCustomShardDisplayItem(shard, craftersShardIndexes, superShardIndexes))
            return true;

        return shard.CanEquipToSocket(socketType);
    }

    /// <summary>
    /// The super check runs first, so a shard that matches both kinds is labelled Super. With no
    /// shard, or an ordinary one, the socket type name is shown.
    /// </summary>
    public static string GetSocketDisplayLabel(SocketType socketType, UserItem equippedShard = null,
        IList<int> craftersShardIndexes = null, IList<int> superShardIndexes = null)
    {
        if (equippedShard != null && IsSuperShardDisplayItem(equippedShard, superShardIndexes))
            return SuperShardSocketLabel;

        if (equippedShard != null && IsCraftersShardDisplayItem(equippedShard, craftersShardIndexes))
            return CraftersShardSocketLabel;

        return socketType.ToString();
    }

    /// <summary>
    /// Shard kind outranks socket type here as well: orange for super, hot pink for crafters.
    /// Otherwise the colour follows the socket type, and tooltipText picks the lighter tooltip
    /// shade. Yellow is the same in both modes, and an unknown type is white.
    /// </summary>
    public static Color GetSocketDisplayColor(SocketType socketType, UserItem equippedShard = null,
        IList<int> craftersShardIndexes = null, IList<int> superShardIndexes = null, bool tooltipText = false)
    {
        if (equippedShard != null && IsSuperShardDisplayItem(equippedShard, superShardIndexes))
            return Color.Orange;

        if (equippedShard != null && IsCraftersShardDisplayItem(equippedShard, craftersShardIndexes))
            return Color.HotPink;

        switch (socketType)
        {
            case SocketType.Any:
                return tooltipText ? Color.Gold : Color.Purple;
            case SocketType.Green:
                return tooltipText ? Color.LightGreen : Color.Green;
            case SocketType.Red:
                return tooltipText ? Color.IndianRed : Color.Red;
            case SocketType.Yellow:
                return Color.Yellow;
            case SocketType.Blue:
                return tooltipText ? Color.LightSkyBlue : Color.Blue;
            case SocketType.Purple:
                return tooltipText ? Color.Pink : Color.Purple;
            default:
                return Color.White;
        }
    }

    /// <summary>
    /// An empty socket is an entry that exists but is not IsEquipped. Null entries are not sockets
    /// at all.
    /// </summary>
    public static bool HasAnyEmptySocket(UserItem host)
    {
        if (host == null || host.ItemSockets == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket != null && !socket.IsEquipped)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when at least one socket entry is not null, so an array holding only nulls counts as no
    /// sockets.
    /// </summary>
    public static bool HasSocketSlots(UserItem host)
    {
        if (host == null || host.ItemSockets == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            if (host.ItemSockets[i] != null)
                return true;
        }

        return false;
    }

    public static bool LooksLikeCraftersShardItem(UserItem item)
    {
        if (item == null || item.Info == null)
            return false;

        return IsCraftersShardItemInfo(item.Info);
    }

    /// <summary>
    /// Checks run in order, so the first failure names the problem: no sockets, then no empty
    /// socket, then no empty socket that any of the given shard infos fits. With no shard infos,
    /// having an empty socket is enough.
    /// </summary>
    public static bool CanAcceptShardCraftReceiverItem(UserItem host, IList<ItemInfo> craftersShardInfos, out string error)
    {
        error = null;

        if (!HasSocketSlots(host))
        {
            error = "The item has no sockets.";
            return false;
        }

        if (!HasAnyEmptySocket(host))
        {
            error = "The item has no empty sockets.";
            return false;
        }

        if (craftersShardInfos == null || craftersShardInfos.Count == 0)
            return true;

        if (!HasEmptySocketForShardInfos(host, craftersShardInfos))
        {
            error = "The item needs an empty socket compatible with a CraftersShard (DC, MC, or SC).";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike CanAcceptShardCraftReceiverItem, a null or empty shard list gives false here.
    /// CalculateSuccessChance therefore reports a missing compatible socket when it gets no
    /// crafters shard infos.
    /// </summary>
    public static bool HasEmptySocketForShardInfos(UserItem host, IList<ItemInfo> shardInfos)
    {
        if (host == null || host.ItemSockets == null || shardInfos == null || shardInfos.Count == 0)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || socket.IsEquipped)
                continue;

            for (int j = 0; j < shardInfos.Count; j++)
            {
                if (CanShardFitSocket(shardInfos[j], socket.Type))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first empty socket in array order that the shard fits. Example: socket 0 filled,
    /// socket 1 empty and fitting, socket 2 empty gives 1. socketIndex stays -1 on failure.
    /// </summary>
    public static bool TryFindEmptySocketForShardInfo(UserItem host, ItemInfo shardInfo, out int socketIndex)
    {
        socketIndex = -1;
        if (host == null || host.ItemSockets == null || shardInfo == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || socket.IsEquipped)
                continue;

            if (!CanShardFitSocket(shardInfo, socket.Type))
                continue;

            socketIndex = i;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies the crafted custom shard to a host item.
    /// </summary>
    public static bool TrySocketShard(UserItem host, UserItem shard, ItemInfo shardInfo,
        IList<int> craftersShardIndexes, IList<int> superShardIndexes, out string error)
    {
        error = null;
        if (host == null || shard == null || shardInfo == null)
        {
            error = "Invalid shardcraft target.";
            return false;
        }

        // A host may hold only one custom shard, judged by the index lists alone. The overload's
        // null super list leaves only the crafters check.
        if (HasCustomShard(host, craftersShardIndexes, superShardIndexes))
        {
            error = "This item already has a custom shard.";
            return false;
        }

        int socketIndex;
        if (!TryFindEmptySocketForShardInfo(host, shardInfo, out socketIndex))
        {
            error = "The item needs an empty compatible socket.";
            return false;
        }

        // The socket is chosen by shardInfo, not by shard.Info, and the shard object itself is
        // placed there.
        host.ItemSockets[socketIndex].EquippedShard = shard;
        return true;
    }

    /// <summary>
    /// Crafters-only form. The null super list means HasCustomShard sees only crafters shards.
    /// </summary>
    public static bool TrySocketShard(UserItem host, UserItem shard, ItemInfo shardInfo,
        IList<int> craftersShardIndexes, out string error)
    {
        return TrySocketShard(host, shard, shardInfo, craftersShardIndexes, null, out error);
    }

    public static bool IsSocketableHostItem(ItemInfo info)
    {
        if (info == null)
            return false;

        switch (info.Type)
        {
            case ItemType.Weapon:
            case ItemType.Armour:
            case ItemType.Helmet:
            case ItemType.Necklace:
            case ItemType.Bracelet:
            case ItemType.Ring:
            case ItemType.Belt:
            case ItemType.Boots:
            case ItemType.Stone:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Rules for placing an ordinary shard by hand. They run in order and stop at the first
    /// failure, each with its own message.
    /// </summary>
    public static bool TryValidateManualShardSocket(UserItem host, UserItem shard, ItemSocket socket,
        IList<int> craftersShardIndexes, IList<int> superShardIndexes, out string error)
    {
        error = null;
        if (host == null || host.Info == null || shard == null || shard.Info == null || socket == null)
        {
            error = "Invalid socket operation.";
            return false;
        }

        // An item cannot be socketed into itself, and a matching UniqueID means the same item.
        if (host.UniqueID == shard.UniqueID)
        {
            error = "Invalid socket operation.";
            return false;
        }

        if (!IsSocketableHostItem(host.Info))
        {
            error = "This item cannot hold shards.";
            return false;
        }

        if (shard.Info.Type != ItemType.ItemShard)
        {
            error = "Only item shards can be equipped in sockets.";
            return false;
        }

        // A stack cannot be socketed; the count must be exactly one.
        if (shard.Count != 1)
        {
            error = "Can't equip more than one item.";
            return false;
        }

        if (socket.IsEquipped)
        {
            error = "Socket is already equipped.";
            return false;
        }

        // Custom shards are refused here even though they would fit any socket. They go in only
        // through TrySocketShard.
        if (IsCustomShardItem(shard, craftersShardIndexes, superShardIndexes))
        {
            error = "Custom shards can only be applied through shardcrafting.";
            return false;
        }

        if (!CanEquipShardToSocket(shard, socket.Type, craftersShardIndexes, superShardIndexes))
        {
            error = "You can only equip " + socket.Type + " shards into this socket.";
            return false;
        }

        // A Shape-0 shard fits any colour, so a host may hold only one. Any other equipped shard
        // with Shape 0 blocks this one.
        if (shard.Info.Shape == 0)
        {
            for (int i = 0; i < host.ItemSockets.Length; i++)
            {
                ItemSocket other = host.ItemSockets[i];
                if (other == null || !other.IsEquipped || other.EquippedShard == null || other.EquippedShard.Info == null)
                    continue;

                if (other.EquippedShard.Info.Shape == 0)
                {
                    error = "Item can only contain 1 dynamic shard";
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the manual socketing checks except the UniqueID, already-equipped and dynamic-shard
    /// checks. A custom shard is valid in whatever socket it sits in.
    /// </summary>
    public static bool IsValidEquippedShard(UserItem host, ItemSocket socket, UserItem shard,
        IList<int> craftersShardIndexes, IList<int> superShardIndexes)
    {
        if (host == null || host.Info == null || shard == null || shard.Info == null || socket == null)
            return false;

        if (!IsSocketableHostItem(host.Info))
            return false;

        if (shard.Info.Type != ItemType.ItemShard)
            return false;

        if (shard.Count != 1)
            return false;

        if (IsCustomShardItem(shard, craftersShardIndexes, superShardIndexes))
            return true;

        return CanEquipShardToSocket(shard, socket.Type, craftersShardIndexes, superShardIndexes);
    }

    /// <summary>
    /// Cleans a host in place. An equipped shard that fails IsValidEquippedShard is removed, and
    /// among the valid ones only the first Shape-0 shard in socket order stays. Example: Shape-0
    /// shards in sockets 1 and 3 leave socket 3 emptied. A valid custom shard with Shape 0 also
    /// takes up that single place.
    /// </summary>
    public static void SanitizeEquippedShards(UserItem host, IList<int> craftersShardIndexes,
        IList<int> superShardIndexes)
    {
        if (host == null || host.ItemSockets == null)
            return;

        bool hasDynamicShard = false;
        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || !socket.IsEquipped || socket.EquippedShard == null)
                continue;

            UserItem shard = socket.EquippedShard;
            if (!IsValidEquippedShard(host, socket, shard, craftersShardIndexes, superShardIndexes))
            {
                socket.EquippedShard = null;
                continue;
            }

            if (shard.Info.Shape != 0)
                continue;

            if (hasDynamicShard)
                socket.EquippedShard = null;
            else
                hasDynamicShard = true;
        }
    }

    /// <summary>
    /// Removes only the first custom shard found by index, scanning from socket 0, and reports
    /// whether one was removed.
    /// </summary>
    public static bool TryRemoveCustomShard(UserItem host, IList<int> craftersShardIndexes,
        IList<int> superShardIndexes)
    {
        if (host == null || host.ItemSockets == null)
            return false;

        for (int i = 0; i < host.ItemSockets.Length; i++)
        {
            ItemSocket socket = host.ItemSockets[i];
            if (socket == null || !socket.IsEquipped || socket.EquippedShard == null)
                continue;

            if (!IsCustomShardItem(socket.EquippedShard, craftersShardIndexes, superShardIndexes))
                continue;

            socket.EquippedShard = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The null super list limits removal to shards in the crafters index list.
    /// </summary>
    public static bool TryRemoveCraftersShard(UserItem host, IList<int> craftersShardIndexes)
    {
        return TryRemoveCustomShard(host, craftersShardIndexes, null);
    }

    /// <summary>
    /// Returns the first entry, in list order, whose ItemName
    /// ProfessionTradeBlacksmithRules.BonusItemNameMatches accepts against the item's name and
    /// friendly name. Entries that are null or have a blank name are skipped.
    /// </summary>
    public static bool TryGetMatchingRemoveEntry(UserItem item, IList<ProfessionTradeShardCraftRemoveEntry> removeItems,
        out ProfessionTradeShardCraftRemoveEntry matchedEntry)
    {
        matchedEntry = null;
        if (item == null || item.Info == null || removeItems == null || removeItems.Count == 0)
            return false;

        string actualName = item.Info.Name ?? string.Empty;
        string actualFriendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeShardCraftRemoveEntry entry in removeItems)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName))
                continue;

            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, actualName, actualFriendlyName))
                continue;

            matchedEntry = entry;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The index list is tried first, then name matching through the entries, so either one is
    /// enough.
    /// </summary>
    public static bool IsRemoveShardCraftItem(UserItem item,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> removeItemIndexes = null)
    {
        if (IsRemoveShardCraftItemByIndex(item, removeItemIndexes))
            return true;

        ProfessionTradeShardCraftRemoveEntry matchedEntry;
        return TryGetMatchingRemoveEntry(item, removeItems, out matchedEntry);
    }

    /// <summary>
    /// Like the shard index checks, either the item's ItemIndex or its Info.Index may match.
    /// </summary>
    public static bool IsRemoveShardCraftItemByIndex(UserItem item, IList<int> removeItemIndexes)
    {
        if (item == null || removeItemIndexes == null || removeItemIndexes.Count == 0)
            return false;

        if (removeItemIndexes.Contains(item.ItemIndex))
            return true;

        return item.Info != null && removeItemIndexes.Contains(item.Info.Index);
    }

    /// <summary>
    /// excludingSlot leaves out the slot being filled, so replacing a remove item in its own slot
    /// does not count as a second one.
    /// </summary>
    public static bool TradeHasRemoveShardCraftItem(UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> removeItemIndexes = null)
    {
        if (tradeSlots == null)
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot)
                continue;

            if (IsRemoveShardCraftItem(tradeSlots[i], removeItems, removeItemIndexes))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Stops early only when there is neither an entry list nor a non-empty index list. Otherwise
    /// the first slot holding a remove item wins.
    /// </summary>
    public static bool TryFindRemoveShardCraftItemInTrade(UserItem[] tradeSlots,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, out UserItem removeItem,
        IList<int> removeItemIndexes = null)
    {
        removeItem = null;
        if (tradeSlots == null)
            return false;

        if (removeItems == null && (removeItemIndexes == null || removeItemIndexes.Count == 0))
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem item = tradeSlots[i];
            if (item == null)
                continue;

            if (!IsRemoveShardCraftItem(item, removeItems, removeItemIndexes))
                continue;

            removeItem = item;
            return true;
        }

        return false;
    }

    public static bool TryGetMatchingShardCraftTierEntry(UserItem item,
        IList<ProfessionTradeShardCraftTierEntry> tiers, out ProfessionTradeShardCraftTierEntry matchedEntry)
    {
        matchedEntry = null;
        if (item == null || item.Info == null || tiers == null || tiers.Count == 0)
            return false;

        string actualName = item.Info.Name ?? string.Empty;
        string actualFriendlyName = item.Info.FriendlyName ?? string.Empty;

        foreach (ProfessionTradeShardCraftTierEntry entry in tiers)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.ItemName))
                continue;

            if (!ProfessionTradeBlacksmithRules.BonusItemNameMatches(entry.ItemName, actualName, actualFriendlyName))
                continue;

            matchedEntry = entry;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tier version of the index check, matching either the ItemIndex or the Info.Index.
    /// </summary>
    public static bool IsShardCraftTierItemByIndex(UserItem item, IList<int> tierItemIndexes)
    {
        if (item == null || tierItemIndexes == null || tierItemIndexes.Count == 0)
            return false;

        if (tierItemIndexes.Contains(item.ItemIndex))
            return true;

        return item.Info != null && tierItemIndexes.Contains(item.Info.Index);
    }

    public static bool IsShardCraftTierItem(UserItem item, IList<ProfessionTradeShardCraftTierEntry> tiers,
        IList<int> tierItemIndexes = null)
    {
        if (IsShardCraftTierItemByIndex(item, tierItemIndexes))
            return true;

        ProfessionTradeShardCraftTierEntry matchedEntry;
        return TryGetMatchingShardCraftTierEntry(item, tiers, out matchedEntry);
    }

    /// <summary>
    /// Skips excludingSlot for the same reason as the remove-item check.
    /// </summary>
    public static bool TradeHasOtherShardCraftTierItem(UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeShardCraftTierEntry> tiers, IList<int> tierItemIndexes = null)
    {
        if (tradeSlots == null)
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            if (i == excludingSlot)
                continue;

            if (IsShardCraftTierItem(tradeSlots[i], tiers, tierItemIndexes))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the remove lookup, this needs exactly one tier material. A second one makes it return
    /// false, so CalculateSuccessChance reports the material as missing. An item found only by
    /// index leaves tierEntry null, which adds no flat percent.
    /// </summary>
    public static bool TryFindShardCraftTierItemInTrade(UserItem[] tradeSlots,
        IList<ProfessionTradeShardCraftTierEntry> tiers, out ProfessionTradeShardCraftTierEntry tierEntry,
        out UserItem tierItem, IList<int> tierItemIndexes = null)
    {
        tierEntry = null;
        tierItem = null;
        if (tradeSlots == null
            || ((tiers == null || tiers.Count == 0) && (tierItemIndexes == null || tierItemIndexes.Count == 0)))
            return false;

        for (int i = 0; i < tradeSlots.Length; i++)
        {
            UserItem item = tradeSlots[i];
            if (item == null)
                continue;

            ProfessionTradeShardCraftTierEntry entry;
            if (!TryGetMatchingShardCraftTierEntry(item, tiers, out entry)
                && !IsShardCraftTierItemByIndex(item, tierItemIndexes))
                continue;

            // A second matching slot ends the search with false, while tierItem still holds the
            // first one.
            if (tierItem != null)
                return false;

            tierItem = item;
            tierEntry = entry;
        }

        return tierItem != null;
    }

    /// <summary>
    /// An item that is not a tier material passes at once. A stack is refused unless depositSingle
    /// is set, and there must be no other tier material and no remove item in the other slots.
    /// </summary>
    public static bool TryValidateShardCraftTierItemDeposit(UserItem item, UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeShardCraftTierEntry> tiers, out string error, bool depositSingle = false,
        IList<int> tierItemIndexes = null, IList<ProfessionTradeShardCraftRemoveEntry> removeItems = null,
        IList<int> removeItemIndexes = null)
    {
        error = null;
        if (!IsShardCraftTierItem(item, tiers, tierItemIndexes))
            return true;

        if (item.Count > 1 && !depositSingle)
        {
            error = "Right-click shardcraft tier items to place one from a stack.";
            return false;
        }

        if (TradeHasOtherShardCraftTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Only one shardcraft tier material can be placed in the materials window at a time.";
            return false;
        }

        if (TradeHasRemoveShardCraftItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Cannot combine shardcraft tier materials with remove-shardcraft items.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tier materials and remove items give 0 here, so they are never also counted as bonus items.
    /// Every other item gets ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus.
    /// </summary>
    public static int CalculateProfessionItemBonusExcludingShardCraftServiceItems(UserItem item,
        IList<ProfessionTradeBonusEntry> bonuses, IList<ProfessionTradeShardCraftTierEntry> tiers,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> tierItemIndexes = null,
        IList<int> removeItemIndexes = null)
    {
        if (IsShardCraftTierItem(item, tiers, tierItemIndexes))
            return 0;

        if (IsRemoveShardCraftItem(item, removeItems, removeItemIndexes))
            return 0;

        return ProfessionTradeBlacksmithRules.CalculateProfessionItemBonus(item, bonuses);
    }

    /// <summary>
    /// Mirror of the tier deposit check: one remove item at a time, one taken from a stack, and
    /// never placed next to a tier material.
    /// </summary>
    public static bool TryValidateRemoveShardCraftItemDeposit(UserItem item, UserItem[] tradeSlots, int excludingSlot,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, out string error, bool depositSingle = false,
        IList<int> removeItemIndexes = null, IList<ProfessionTradeShardCraftTierEntry> tiers = null,
        IList<int> tierItemIndexes = null)
    {
        error = null;
        if (!IsRemoveShardCraftItem(item, removeItems, removeItemIndexes))
            return true;

        if (item.Count > 1 && !depositSingle)
        {
            error = "Right-click remove-shardcraft items to place one from a stack.";
            return false;
        }

        if (TradeHasRemoveShardCraftItem(tradeSlots, excludingSlot, removeItems, removeItemIndexes))
        {
            error = "Only one remove-shardcraft item can be placed in the trade at a time.";
            return false;
        }

        if (TradeHasOtherShardCraftTierItem(tradeSlots, excludingSlot, tiers, tierItemIndexes))
        {
            error = "Cannot combine remove-shardcraft items with shardcraft tier materials.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when any initiator slot holds a remove item, found by index or by entry name.
    /// </summary>
    public static bool IsRemoveShardCraftTrade(UserItem[] initiatorItems,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> removeItemIndexes = null)
    {
        UserItem removeItem;
        return TryFindRemoveShardCraftItemInTrade(initiatorItems, removeItems, out removeItem, removeItemIndexes);
    }

    /// <summary>
    /// Returns 100 or 0, and sets error when it returns 0. The target must be a receiver type that
    /// holds a custom shard, the bonus items must pass TryValidateFlatPercentBonusItems, and a
    /// remove item must be in the trade. Bonuses are checked but add nothing to the chance.
    /// </summary>
    public static int CalculateRemoveShardCraftSuccessChance(UserItem targetItem, UserItem[] professionItems,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> craftersShardIndexes,
        IList<int> superShardIndexes, IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes, out string error)
    {
        error = null;

        if (targetItem == null || targetItem.Info == null || !IsReceiverItemType(targetItem.Info.Type))
        {
            error = "Socketable equipment is required in trade slot 1.";
            return 0;
        }

        if (!HasCustomShard(targetItem, craftersShardIndexes, superShardIndexes))
        {
            error = "The item must have a custom shard to remove.";
            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        UserItem removeItem;
        if (!TryFindRemoveShardCraftItemInTrade(professionItems, removeItems, out removeItem, removeItemIndexes))
        {
            error = "A remove-shardcraft item is required in the shardcrafter trade.";
            return 0;
        }

        return 100;
    }

    /// <summary>
    /// Crafters-only form; the null super list means only crafters shards count as removable.
    /// </summary>
    public static int CalculateRemoveShardCraftSuccessChance(UserItem targetItem, UserItem[] professionItems,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems, IList<int> craftersShardIndexes,
        IList<ProfessionTradeBonusEntry> bonuses, IList<int> removeItemIndexes, out string error)
    {
        return CalculateRemoveShardCraftSuccessChance(targetItem, professionItems, removeItems,
            craftersShardIndexes, null, bonuses, removeItemIndexes, out error);
    }

    /// <summary>
    /// Each check returns 0 and sets error, in this order: receiver type in slot one, no custom
    /// shard yet, an empty socket for some crafters shard info, no remove item in the trade, a
    /// DC/MC/SC stat, an empty socket for the chosen output, valid bonus items, and, when a tier
    /// list or index list is given, exactly one tier material.
    /// </summary>
    public static int CalculateSuccessChance(UserItem targetItem,
        RefinedValue selectedStat,
        ItemInfo selectedShardInfo,
        UserItem[] professionItems,
        IList<ItemInfo> craftersShardInfos,
        IList<int> craftersShardIndexes,
        IList<int> superShardIndexes,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes,
        IList<ProfessionTradeShardCraftTierEntry> tiers,
        IList<int> tierItemIndexes,
        out string error)
    {
        error = null;

        if (targetItem == null || targetItem.Info == null || !IsReceiverItemType(targetItem.Info.Type))
        {
            error = "Socketable equipment is required in trade slot 1.";
            return 0;
        }

        if (HasCustomShard(targetItem, craftersShardIndexes, superShardIndexes))
        {
            error = "This item already has a custom shard.";
            return 0;
        }

        if (!HasEmptySocketForShardInfos(targetItem, craftersShardInfos))
        {
            error = "The item needs at least one empty compatible socket.";
            return 0;
        }

        UserItem removeItem;
        if (TryFindRemoveShardCraftItemInTrade(professionItems, removeItems, out removeItem, removeItemIndexes))
        {
            error = "Cannot combine remove-shardcraft items with add-shardcraft.";
            return 0;
        }

        if (!IsValidShardCraftStat(selectedStat))
        {
            error = "Select DC, MC, or SC for the shardcraft.";
            return 0;
        }

        int socketIndex;
        if (selectedShardInfo == null || !TryFindEmptySocketForShardInfo(targetItem, selectedShardInfo, out socketIndex))
        {
            // A null output info and a lack of fitting socket share this branch, and the message
            // tells them apart.
            if (selectedShardInfo == null)
            {
                error = string.Format("No CraftersShard output item is configured for {0}. Set the {0} output template in the trade profession editor.",
                    GetStatLabel(selectedStat));
            }
            else
                error = "The item needs an empty socket compatible with the selected stat.";

            return 0;
        }

        if (!ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusItems(professionItems, bonuses, out error))
            return 0;

        ProfessionTradeShardCraftTierEntry tierEntry = null;
        // A tier material is required only when tiers or tierItemIndexes is non-null. The shorter
        // overloads pass null for both, so they never need one.
        if ((tiers != null || tierItemIndexes != null)
            && !TryFindShardCraftTierItemInTrade(professionItems, tiers, out tierEntry, out removeItem, tierItemIndexes))
        {
            error = "A shardcraft tier material is required in the materials window.";
            return 0;
        }

        // Worked example: base 60, a GetLevelReduction of 10 for the target's RequiredAmount, a
        // tier entry of +15 and two bonus items of +5 each give 60 - 10 + 15 + 10 = 75, and a cap
        // of 70 then gives 70. A negative base counts as 0, but the sum can still drop below 0.
        int rawChance = Math.Max(0, baseSuccessPercent);
        rawChance -= ProfessionTradeBlacksmithRules.GetLevelReduction(targetItem.Info.RequiredAmount);
        // The tier material's share is its entry's FlatPercentPerItem, added once here.
        rawChance += tierEntry != null ? tierEntry.FlatPercentPerItem : 0;
        if (professionItems != null)
        {
            for (int i = 0; i < professionItems.Length; i++)
            {
                UserItem item = professionItems[i];
                if (item == null)
                    continue;

                // Tier and remove items add 0 in this loop, so the tier material is not counted
                // twice.
                rawChance += CalculateProfessionItemBonusExcludingShardCraftServiceItems(
                    item, bonuses, tiers, removeItems, tierItemIndexes, removeItemIndexes);
            }
        }

        // A negative cap counts as 0, so the result always lies between 0 and the cap.
        int cap = Math.Max(0, successCapPercent);
        return Math.Max(0, Math.Min(cap, rawChance));
    }

    /// <summary>
    /// Passes null tier lists, so no tier material is needed.
    /// </summary>
    public static int CalculateSuccessChance(UserItem targetItem,
        RefinedValue selectedStat,
        ItemInfo selectedShardInfo,
        UserItem[] professionItems,
        IList<ItemInfo> craftersShardInfos,
        IList<int> craftersShardIndexes,
        IList<int> superShardIndexes,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes,
        out string error)
    {
        return CalculateSuccessChance(targetItem, selectedStat, selectedShardInfo, professionItems,
            craftersShardInfos, craftersShardIndexes, superShardIndexes, removeItems, baseSuccessPercent, successCapPercent,
            bonuses, removeItemIndexes, null, null, out error);
    }

    /// <summary>
    /// Also passes a null super list, so only crafters shards block the target as already holding a
    /// custom shard.
    /// </summary>
    public static int CalculateSuccessChance(UserItem targetItem,
        RefinedValue selectedStat,
        ItemInfo selectedShardInfo,
        UserItem[] professionItems,
        IList<ItemInfo> craftersShardInfos,
        IList<int> craftersShardIndexes,
        IList<ProfessionTradeShardCraftRemoveEntry> removeItems,
        int baseSuccessPercent,
        int successCapPercent,
        IList<ProfessionTradeBonusEntry> bonuses,
        IList<int> removeItemIndexes,
        out string error)
    {
        return CalculateSuccessChance(targetItem, selectedStat, selectedShardInfo, professionItems,
            craftersShardInfos, craftersShardIndexes, null, removeItems, baseSuccessPercent, successCapPercent,
            bonuses, removeItemIndexes, null, null, out error);
    }

    /// <summary>
    /// Uses the same colour scale as the blacksmith rules for the same chance.
    /// </summary>
    public static Color GetSuccessChanceDisplayColor(int successChance)
    {
        return ProfessionTradeBlacksmithRules.GetSuccessChanceDisplayColor(successChance);
    }
}
