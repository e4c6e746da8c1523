/*
 * Calls the profession-trade rule classes and the item-set helper directly, with no scene, to pin
 * down their numbers, limits and text. The blacksmith, enchanting, jewel-crafting and
 * shard-crafting rules are reached through short aliases. Items are built fresh by one helper, and
 * most chance calls take a base of 25 followed by 90. Bonuses is the one shared flat-bonus table.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Client.Envir;
using Xunit;
using Smith = ProfessionTradeBlacksmithRules;
using Enchant = ProfessionTradeEnchantingRules;
using Jewel = ProfessionTradeJewelCraftingRules;
using Shard = ProfessionTradeShardCraftingRules;

public class RuleClassTests
{
    /// <summary>
    /// Builds an item whose display name matches its name and whose UniqueID is its index plus 100.
    /// Index 50 gets 150, and every item left at index 0 shares 100.
    /// </summary>
    static UserItem Item(ItemType type, string name = "", int index = 0, byte shape = 0, byte requiredAmount = 0) =>
        new UserItem(new ItemInfo { Type = type, Name = name, FriendlyName = name, Index = index, Shape = shape, RequiredAmount = requiredAmount }) { UniqueID = (ulong)index + 100 };

    /// <summary>
    /// One flat bonus, "Lucky Charm", worth 10 per item. Both the chance and deposit tests read
    /// this list.
    /// </summary>
    static readonly List<ProfessionTradeBonusEntry> Bonuses = new List<ProfessionTradeBonusEntry> { new ProfessionTradeBonusEntry { ItemName = "Lucky Charm", FlatPercentPerItem = 10 } };

    [Fact]
    public void WeaponRefineChanceWeighsLevelAccessoryAddedStatsAndMaterials()
    {
        // A RequiredAmount of 11 and a refined DC of 1 feed the weapon side of the chance.
        UserItem weapon = Item(ItemType.Weapon, requiredAmount: 11);
        weapon.DC = 1;
        UserItem accessory = Item(ItemType.Ring);
        accessory.Info.MinDC = 1; accessory.Info.MaxDC = 5; accessory.Info.MaxMC = 2;

        // The expected 36 is written as five terms from the base of 25. Stat comes back as DC, the
        // accessory's widest range at 1-5.
        Assert.Equal(25 - 4 + 10 - 5 + 10, Smith.CalculateSuccessChance(weapon, accessory, new[] { Item(ItemType.Nothing, "LuckyCharm") }, 25, 90, Bonuses, out RefinedValue stat, out string error));
        Assert.Equal(RefinedValue.DC, stat);
        // With a base of 100 and no materials the result is held at the following argument, 90.
        Assert.Equal(90, Smith.CalculateSuccessChance(weapon, accessory, null, 100, 90, Bonuses, out stat, out error));
        // Raising MC to 2-4 yields 0 and an error that begins by naming tied stats.
        accessory.Info.MaxMC = 4; accessory.Info.MinMC = 2;
        Assert.Equal(0, Smith.CalculateSuccessChance(weapon, accessory, null, 25, 90, Bonuses, out stat, out error));
        Assert.StartsWith("The accessory has tied stats", error);
    }

    [Fact]
    public void FlatBonusMaterialGoesInUnstackedAndAlone()
    {
        UserItem charm = Item(ItemType.Nothing, "Lucky Charm");
        charm.Count = 3;
        // Three charms in one stack are refused with an error about unstacking. The same stack
        // passes when depositSingle is set.
        Assert.False(Smith.TryValidateFlatPercentBonusDeposit(charm, new UserItem[3], 0, Bonuses, out string error));
        Assert.StartsWith("Flat bonus profession items must be unstacked", error);
        Assert.True(Smith.TryValidateFlatPercentBonusDeposit(charm, new UserItem[3], 0, Bonuses, out error, depositSingle: true));
        // A charm already in the grid, matched regardless of letter case, blocks a second one.
        Assert.False(Smith.TryValidateFlatPercentBonusDeposit(charm, new[] { null, Item(ItemType.Nothing, "lucky charm") }, 0, Bonuses, out error, true));
        Assert.StartsWith("Only one flat bonus", error);
        // Items that are not in the bonus table are allowed through.
        Assert.True(Smith.TryValidateFlatPercentBonusDeposit(Item(ItemType.Nothing, "Stone"), new UserItem[1], 0, Bonuses, out error));
    }

    [Fact]
    public void RefineDoublesOnlyOnALuckyRoll()
    {
        // Results in order are 2, 1, 2, 1 and 1. The doubled 2 comes only with true plus a second
        // argument of 1 or 3; false gives 1.
        Assert.Equal(new byte[] { 2, 1, 2, 1, 1 }, new[] {
            Smith.RollPendingRefineAmount(true, 1), Smith.RollPendingRefineAmount(true, 2),
            Smith.RollPendingRefineAmount(true, 3, true), Smith.RollPendingRefineAmount(true, 4, true), Smith.RollPendingRefineAmount(false, 1) });
    }

    [Fact]
    public void ChanceColoursAndLabelsFollowTheirBands()
    {
        // The boundaries lie between 20 and 21 and between 70 and 71. Values of 20 or less are
        // red, 21 orange, 59 yellow, 70 green and 71 or more cyan.
        Assert.Equal(new[] { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan },
            new[] { 20, 21, 59, 70, 71 }.Select(Smith.GetSuccessChanceDisplayColor));
        Assert.Equal("MC", Smith.GetStatLabel(RefinedValue.MC));
        Assert.Equal("Enchantment: DC 1-3", Enchant.GetEnchantDisplayLabel(RefinedValue.DC, 1, 3));
        // A Storm jewel given 1 and 1 at Super tier is labelled with the range 0-2.
        Assert.Equal("Super Jewel: Storm 0-2", Jewel.GetJewelCraftSelfRefineDisplayLabel(JewelCraftStat.Storm, 1, 1, ProfessionSelfRefineJewelTier.Super));
        Assert.Equal("(+3) JewelCraft", Jewel.GetJewelCraftBonusSuffix(1, 3));
        Assert.Equal("SuperShard(SC)", Shard.GetShardCraftDisplayLabel(RefinedValue.SC, ProfessionSelfRefineShardTier.Super));
    }

    [Fact]
    public void EnchantNeedsOneTierMaterialAndRemovalNeedsAnEnchant()
    {
        var tiers = new List<ProfessionTradeEnchantTierEntry> { new ProfessionTradeEnchantTierEntry { ItemName = "Enchant Stone", MinBonus = 1, MaxBonus = 3, FlatPercentPerItem = 15 } };
        var removers = new List<ProfessionTradeEnchantRemoveEntry> { new ProfessionTradeEnchantRemoveEntry { ItemName = "Scrubber" } };
        UserItem ring = Item(ItemType.Ring);
        UserItem[] items = { Item(ItemType.Nothing, "EnchantStone") };

        // The "EnchantStone" item matches the "Enchant Stone" tier. It adds its 15 to the base,
        // making 40, and it sets the enchant range to that tier's 1-3.
        Assert.Equal(40, Enchant.CalculateSuccessChance(ring, RefinedValue.MC, items, tiers, 25, 90, null, null, removers, null, out byte min, out byte max, out string error));
        Assert.Equal(new byte[] { 1, 3 }, new[] { min, max });
        // Adding a remover item to the enchant materials gives 0 and an error starting "Cannot
        // combine".
        Assert.Equal(0, Enchant.CalculateSuccessChance(ring, RefinedValue.MC, items.Append(Item(ItemType.Nothing, "Scrubber")).ToArray(), tiers, 25, 90, null, null, removers, null, out min, out max, out error));
        Assert.StartsWith("Cannot combine", error);
        // Removal on a ring with no enchant gives 0. Once EnchantStat is set, the same call
        // returns 100.
        Assert.Equal(0, Enchant.CalculateRemoveEnchantSuccessChance(ring, new[] { Item(ItemType.Nothing, "Scrubber") }, removers, 25, 90, null, tiers, null, null, out error));
        ring.EnchantStat = RefinedValue.SC;
        Assert.Equal(100, Enchant.CalculateRemoveEnchantSuccessChance(ring, new[] { Item(ItemType.Nothing, "Scrubber") }, removers, 25, 90, null, tiers, null, null, out error));
    }

    [Fact]
    public void EnchantAddsToItsStatOnlyAndClears()
    {
        UserItem ring = Item(ItemType.Ring);
        ring.EnchantStat = RefinedValue.MC; ring.EnchantMin = 2; ring.EnchantMax = 4;
        ushort minDC = 1, maxDC = 1, minMC = 1, maxMC = 1, minSC = 0, maxSC = 0;
        // Only the enchanted stat moves: MC goes from 1-1 to 3-5 by adding EnchantMin 2 and
        // EnchantMax 4, while DC stays 1-1.
        Enchant.ApplyEnchantEquipmentStats(ring, ref minDC, ref maxDC, ref minMC, ref maxMC, ref minSC, ref maxSC);
        Assert.Equal(new ushort[] { 1, 1, 3, 5 }, new[] { minDC, maxDC, minMC, maxMC });
        Enchant.ClearEnchant(ring);
        Assert.False(Enchant.HasEnchant(ring));
    }

    [Fact]
    public void SuperEnchantsAndSuperJewelsAreForTheirCraftersAloneAndOneAtATime()
    {
        UserItem ring = Item(ItemType.Ring);
        ring.EnchantStat = RefinedValue.DC; ring.SoulBoundId = 8;
        // A DC enchant soul-bound to 8 is refused when the last argument is 3 and allowed when it
        // is 4. It is also refused when the same ring already sits in another slot.
        Assert.False(Enchant.CanEquipSuperEnchantItem(ring, new UserItem[2], 0, 3));
        Assert.True(Enchant.CanEquipSuperEnchantItem(ring, new UserItem[2], 0, 4));
        Assert.False(Enchant.CanEquipSuperEnchantItem(ring, new[] { null, ring }, 0, 4));

        UserItem boots = Item(ItemType.Boots), helmet = Item(ItemType.Helmet), stone = Item(ItemType.Stone);
        boots.JewelCraftStat = JewelCraftStat.DC; boots.JewelCraftMax = 1;
        helmet.JewelCraftStat = JewelCraftStat.MC; helmet.JewelCraftMax = 1;
        stone.JewelCraftStat = JewelCraftStat.Agility; stone.JewelCraftMax = 2;
        // With DC boots equipped the MC helmet is refused. The Agility stone is allowed with 3 as
        // the last argument and refused with 4.
        Assert.False(Jewel.CanEquipJewelCraftItem(helmet, new[] { boots, null }, 1));
        Assert.True(Jewel.CanEquipJewelCraftItem(stone, new[] { boots, null }, 1, 3));
        Assert.False(Jewel.CanEquipJewelCraftItem(stone, new[] { boots, null }, 1, 4));
    }

    [Fact]
    public void JewelCraftTakesTheStatsOfItsCategoryAndOneTierMaterial()
    {
        var tiers = new List<ProfessionTradeJewelCraftTierEntry> { new ProfessionTradeJewelCraftTierEntry { ItemName = "Jewel Dust", FlatPercentPerItem = 5 } };
        UserItem helmet = Item(ItemType.Helmet, requiredAmount: 6);
        UserItem[] items = { Item(ItemType.Nothing, "Jewel Dust") };
        // Storm is rejected because this helmet only takes DC, MC or SC, as the error states.
        Assert.Equal(0, Jewel.CalculateSuccessChance(helmet, JewelCraftStat.Storm, items, 25, 90, null, 1, 2, null, null, tiers, null, out byte min, out byte max, out string error));
        Assert.Equal("Select DC, MC, or SC for the jewelcraft.", error);
        // The Jewel Dust tier adds its 5 to 25 - 2, making 28. The overload without a tier list
        // gives 23.
        Assert.Equal(25 - 2 + 5, Jewel.CalculateSuccessChance(helmet, JewelCraftStat.SC, items, 25, 90, null, 1, 2, null, null, tiers, null, out min, out max, out error));
        Assert.Equal(25 - 2, Jewel.CalculateSuccessChance(helmet, JewelCraftStat.SC, items, 25, 90, null, 1, 2, null, null, out min, out max, out error));

        // A stack of two is refused unless depositSingle is set.
        items[0].Count = 2;
        Assert.False(Jewel.TryValidateJewelCraftTierItemDeposit(items[0], new UserItem[2], 0, tiers, out error));
        Assert.True(Jewel.TryValidateJewelCraftTierItemDeposit(items[0], new UserItem[2], 0, tiers, out error, depositSingle: true));

        UserItem stone = Item(ItemType.Stone);
        stone.JewelCraftStat = JewelCraftStat.Agility; stone.JewelCraftMin = 1; stone.JewelCraftMax = 3;
        ushort a = 0, b = 0, c = 0, d = 0, e = 0, f = 0, accuracy = 0, agility = 10;
        sbyte speed = 0;
        // Only agility changes. It goes from 10 to 13 by adding the stone's JewelCraftMax of 3,
        // and accuracy stays 0.
        Jewel.ApplyJewelCraftEquipmentStats(stone, ref a, ref b, ref c, ref d, ref e, ref f, ref accuracy, ref agility, ref speed);
        Assert.Equal(13, agility);
        Assert.Equal(0, accuracy);
    }

    [Fact]
    public void CraftedShardFitsAnySocketOnceAndComesOut()
    {
        // Index 50 is the one crafted shard in play, and the shard built below uses it.
        var crafters = new List<int> { 50 };
        UserItem host = Item(ItemType.Weapon);
        host.ItemSockets = new[] { new ItemSocket { Type = SocketType.Red }, new ItemSocket { Type = SocketType.Blue } };
        UserItem shard = Item(ItemType.ItemShard, "CraftersShard", 50, shape: (byte)SocketType.Blue);

        // The blue-shaped crafted shard is placed in the first socket even though that socket is
        // red, and the blue socket stays empty.
        Assert.True(Shard.TrySocketShard(host, shard, shard.Info, crafters, out string error));
        Assert.Same(shard, host.ItemSockets[0].EquippedShard);
        Assert.False(host.ItemSockets[1].IsEquipped);
        // A second crafted shard is refused with the custom-shard error.
        Assert.False(Shard.TrySocketShard(host, Item(ItemType.ItemShard, "CraftersShard", 50), shard.Info, crafters, out error));
        Assert.Equal("This item already has a custom shard.", error);
        // A red socket that holds the crafted shard is labelled "Special" in hot pink.
        Assert.Equal("Special", Shard.GetSocketDisplayLabel(SocketType.Red, shard));
        Assert.Equal(Color.HotPink, Shard.GetSocketDisplayColor(SocketType.Red, shard));
        // Removing the crafted shard clears the socket it was in.
        Assert.True(Shard.TryRemoveCraftersShard(host, crafters));
        Assert.False(host.ItemSockets[0].IsEquipped);
        // With no materials the chance is the base 25.
        Assert.Equal(25, Shard.CalculateSuccessChance(host, RefinedValue.DC, shard.Info, new UserItem[0], new[] { shard.Info }, crafters, null, 25, 90, null, null, out error));
    }

    [Fact]
    public void ManualSocketingMatchesColourAndAllowsOneDynamicShard()
    {
        UserItem host = Item(ItemType.Ring);
        host.ItemSockets = new[] { new ItemSocket { Type = SocketType.Blue }, new ItemSocket { Type = SocketType.Any } };
        // The blue socket refuses a red-shaped shard, but the Any socket takes it.
        Assert.False(Shard.TryValidateManualShardSocket(host, Item(ItemType.ItemShard, "Ruby", 1, (byte)SocketType.Red), host.ItemSockets[0], null, null, out string error));
        Assert.Equal("You can only equip Blue shards into this socket.", error);
        Assert.True(Shard.TryValidateManualShardSocket(host, Item(ItemType.ItemShard, "Ruby", 1, (byte)SocketType.Red), host.ItemSockets[1], null, null, out error));

        // A Prism in the first socket makes another Prism count as a second dynamic shard, which
        // is refused.
        host.ItemSockets[0].EquippedShard = Item(ItemType.ItemShard, "Prism", 2);
        Assert.False(Shard.TryValidateManualShardSocket(host, Item(ItemType.ItemShard, "Prism", 3), host.ItemSockets[1], null, null, out error));
        Assert.Equal("Item can only contain 1 dynamic shard", error);
        host.ItemSockets[1].EquippedShard = Item(ItemType.ItemShard, "Prism", 3);
        // With two Prisms placed directly, sanitising keeps the first and empties the second.
        Shard.SanitizeEquippedShards(host, null, null);
        Assert.Equal(new[] { true, false }, host.ItemSockets.Select(s => s.IsEquipped));
    }

    [Fact]
    public void SuperShardsAreForShardCraftersAndCustomShardsForTwoItems()
    {
        var supers = new List<int> { 60 };
        // Builds a helmet with one socket holding a shard of the given index.
        UserItem Hosting(int shardIndex)
        {
            UserItem host = Item(ItemType.Helmet);
            host.ItemSockets = new[] { new ItemSocket { EquippedShard = Item(ItemType.ItemShard, "x", shardIndex) } };
            return host;
        }
        // A super shard of index 60 is refused when the last argument is 4 and allowed when it is
        // 6. It is refused again when another equipped item also holds it.
        Assert.False(Shard.CanEquipItemWithCustomShard(Hosting(60), new UserItem[3], 0, null, supers, 4));
        Assert.True(Shard.CanEquipItemWithCustomShard(Hosting(60), new UserItem[3], 0, null, supers, 6));
        Assert.False(Shard.CanEquipItemWithCustomShard(Hosting(60), new[] { null, Hosting(60), null }, 0, null, supers, 6));
        // A custom shard of index 50 is refused when two other equipped items already hold one.
        Assert.False(Shard.CanEquipItemWithCustomShard(Hosting(50), new[] { null, Hosting(50), Hosting(50) }, 0, new List<int> { 50 }, supers, 6));
    }

    [Fact]
    public void SetPiecesDecideTierAndTheEditorListsTheSets()
    {
        // Max pieces are 0, 4, 3, 5, 6 and 4 for set values 5, 105, 160, 235, 245 and Recall. The
        // Recall requirement comes from RecallPiecesRequired, here 2.
        Assert.Equal(new byte[] { 0, 4, 3, 5, 6, 4, 2 }, new[] { (ItemSet)5, (ItemSet)105, (ItemSet)160, (ItemSet)235, (ItemSet)245, ItemSet.Recall }
            .Select(s => ItemSetHelper.GetMaxPieces(s, null)).Append(ItemSetHelper.GetRecallRequired(new ItemSetInfo { RecallPiecesRequired = 2 })));
        // Piece counts 0, 2, 3 and 9 map to bonus tiers 1, 1, 2 and 5.
        Assert.Equal(new[] { 1, 1, 2, 5 }, new[] { 0, 2, 3, 9 }.Select(ItemSetHelper.GetBonusTier));

        var sets = new[] { new ItemSetInfo { SetType = (ItemSet)160, SetName = "Zeal" }, new ItemSetInfo { SetType = (ItemSet)3, SetName = "Path" }, new ItemSetInfo { SetType = (ItemSet)105, SetName = "Aegis" } };
        // The options list None, then 105 and 160 in ascending order, then Recall. Set 3 ("Path")
        // does not appear.
        Assert.Equal(new[] { ItemSet.None, (ItemSet)105, (ItemSet)160, ItemSet.Recall }, ItemSetHelper.BuildEditorOptions(sets).Select(o => o.Set).ToArray());
    }

    [Fact]
    public void SetTierTextListsItsBonuses()
    {
        var info = new ItemSetInfo { AcInc2 = 1, MacInc2 = 2, DCInc2 = 3, AgilInc2 = 4, ExpInc2 = 5 };
        // Only the tier-2 fields are set. AC and MAC print as the ranges +1-1 and +2-2, and Exp
        // prints as a percentage.
        Assert.Equal(" AC +1-1, MAC +2-2", ItemSetHelper.FormatDefenceLine(info, 2));
        Assert.Equal(" DC +3-3", ItemSetHelper.FormatAttackLine(info, 2));
        Assert.Equal(" Agility +4, Exp +5%", ItemSetHelper.FormatUtilityLine(info, 2));
        Assert.True(ItemSetHelper.TierHasAnyBonus(info, 2));
        // Tier 3 has no fields set, so it reports no bonus.
        Assert.False(ItemSetHelper.TierHasAnyBonus(info, 3));
    }
}
