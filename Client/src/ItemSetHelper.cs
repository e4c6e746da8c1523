using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Logic for the set-bonus system: which sets are paragon, how the editor
/// lists the sets, how many pieces a set needs and which bonuses a tier grants.
/// </summary>
public static class ItemSetHelper
{
    public static bool IsParagon(ItemSet set)
        => (byte)set >= 1 && (byte)set <= 20;

    /// <summary>
    /// Builds the set list shown in the editor's Set ID combo. Paragon paths
    /// are skipped. Recall is always offered.
    /// </summary>
    public static List<ItemSetOption> BuildEditorOptions(IEnumerable<ItemSetInfo> configuredSets)
    {
        var options = new List<ItemSetOption>();
        var seen = new HashSet<ItemSet>();

        options.Add(new ItemSetOption(ItemSet.None, "None"));
        seen.Add(ItemSet.None);

        if (configuredSets != null)
        {
            foreach (var info in configuredSets.OrderBy(i => i.SetName ?? string.Empty, StringComparer.OrdinalIgnoreCase))
            {
                if (IsParagon(info.SetType)) continue;
                if (!seen.Add(info.SetType)) continue;

                byte max = GetMaxPieces(info.SetType, info);
                string name = string.IsNullOrWhiteSpace(info.SetName) ? info.SetType.ToString() : info.SetName;
                options.Add(new ItemSetOption(info.SetType, $"{name}  ({max} pieces, id={(byte)info.SetType})"));
            }
        }

        // Always offer Recall. Avoid a duplicate if the configured list
        // already contained a Recall entry.
        if (!seen.Contains(ItemSet.Recall))
            options.Add(new ItemSetOption(ItemSet.Recall, $"Recall  (id={(byte)ItemSet.Recall})"));

        return options;
    }

    /// <summary>Match an ItemSet to an options entry, or null if absent.</summary>
    public static ItemSetOption OptionForSet(IEnumerable<ItemSetOption> options, ItemSet set)
        => options?.FirstOrDefault(o => o.Set == set);

    public static bool IsRecall(ItemSet set) => set == ItemSet.Recall;

    /// <summary>
    /// Recall's required piece count: the configured RecallPiecesRequired
    /// value, or 4 when it is absent or zero.
    /// </summary>
    public static byte GetRecallRequired(ItemSetInfo info)
    {
        if (info != null && info.RecallPiecesRequired > 0)
            return info.RecallPiecesRequired;
        // RecallPiecesRequired == 0 is treated as "unconfigured" and falls
        // back to this default.
        return 4;
    }

    /// <summary>
    /// Piece count required to activate a set. Paragon paths report 0.
    /// A configured MaxPieces between 2 and 6 wins; Recall uses its own
    /// threshold; otherwise the count follows the set id range.
    /// </summary>
    public static byte GetMaxPieces(ItemSet set, ItemSetInfo info)
    {
        if (IsParagon(set)) return 0;
        if (info != null && info.MaxPieces >= 2 && info.MaxPieces <= 6)
            return info.MaxPieces;
        if (set == ItemSet.Recall)
            return GetRecallRequired(info);
        byte id = (byte)set;
        if (id >= 240) return 6;
        if (id >= 230) return 5;
        if (id >= 200) return 3;
        if (id >= 151) return 3;
        if (id >= 100 && id < 150) return 4;
        return 6;
    }

    /// <summary>
    /// Maps a piece count to the bonus tier to apply:
    /// tier = min(pieces - 1, 5), clamped to at least tier 1. Five pieces
    /// use tier 4; six or more pieces use tier 5.
    /// </summary>
    public static int GetBonusTier(int pieceCount)
        => Math.Min(Math.Max(pieceCount - 1, 1), 5);

    /// <summary>
    /// Adds the numeric bonus fields for the given tier onto the passed
    /// stat values, capping each at its type's limit (bag weight at 9999).
    /// </summary>
    public static void ApplyBonusTier(ItemSetInfo info, int tier,
        ref ushort minAC, ref ushort maxAC, ref ushort minMAC, ref ushort maxMAC,
        ref ushort minDC, ref ushort maxDC, ref ushort minMC, ref ushort maxMC, ref ushort minSC, ref ushort maxSC,
        ref sbyte aSpeed, ref ushort accuracy, ref ushort agility,
        ref uint maxHP, ref uint maxMP, ref byte holy, ref byte power,
        ref byte resilience, ref float expIncPercent, ref float dropRateIncPercent,
        ref short hpRatePercent, ref ushort maxBagWeight, ref ushort maxWearWeight)
    {
        byte ac = GetAc(info, tier);
        if (ac > 0) { minAC = (ushort)Math.Min(ushort.MaxValue, minAC + ac); maxAC = (ushort)Math.Min(ushort.MaxValue, maxAC + ac); }
        byte mac = GetMac(info, tier);
        if (mac > 0) { minMAC = (ushort)Math.Min(ushort.MaxValue, minMAC + mac); maxMAC = (ushort)Math.Min(ushort.MaxValue, maxMAC + mac); }
        byte dc = GetDc(info, tier);
        if (dc > 0) { minDC = (ushort)Math.Min(ushort.MaxValue, minDC + dc); maxDC = (ushort)Math.Min(ushort.MaxValue, maxDC + dc); }
        byte mc = GetMc(info, tier);
        if (mc > 0) { minMC = (ushort)Math.Min(ushort.MaxValue, minMC + mc); maxMC = (ushort)Math.Min(ushort.MaxValue, maxMC + mc); }
        byte sc = GetSc(info, tier);
        if (sc > 0) { minSC = (ushort)Math.Min(ushort.MaxValue, minSC + sc); maxSC = (ushort)Math.Min(ushort.MaxValue, maxSC + sc); }
        byte aspeed = GetAspeed(info, tier);
        if (aspeed > 0) aSpeed = (sbyte)Math.Min(sbyte.MaxValue, aSpeed + aspeed);
        byte acc = GetAcc(info, tier);
        if (acc > 0) accuracy = (ushort)Math.Min(ushort.MaxValue, accuracy + acc);
        byte agil = GetAgil(info, tier);
        if (agil > 0) agility = (ushort)Math.Min(ushort.MaxValue, agility + agil);
        short hp = GetHp(info, tier);
        if (hp > 0) maxHP = (uint)Math.Min(uint.MaxValue, maxHP + hp);
        short mp = GetMp(info, tier);
        if (mp > 0) maxMP = (uint)Math.Min(uint.MaxValue, maxMP + mp);
        short holyBonus = GetHoly(info, tier);
        if (holyBonus > 0) holy = (byte)Math.Min(byte.MaxValue, holy + holyBonus);
        byte power8 = GetPower(info, tier);
        if (power8 > 0) power = (byte)Math.Min(byte.MaxValue, power + power8);
        byte resil = GetResilience(info, tier);
        if (resil > 0) resilience = (byte)Math.Min(byte.MaxValue, resilience + resil);
        byte exp = GetExp(info, tier);
        if (exp > 0) expIncPercent = (float)Math.Min(float.MaxValue, expIncPercent + exp);
        byte drop = GetDrop(info, tier);
        if (drop > 0) dropRateIncPercent = (float)Math.Min(float.MaxValue, dropRateIncPercent + drop);
        byte hpPct = GetHpPercent(info, tier);
        if (hpPct > 0) hpRatePercent = (short)Math.Min(short.MaxValue, hpRatePercent + hpPct);
        byte bag = GetBagWeight(info, tier);
        if (bag > 0) maxBagWeight = (ushort)Math.Min(9999, maxBagWeight + bag);
        byte wear = GetWearWeight(info, tier);
        if (wear > 0) maxWearWeight = (ushort)Math.Min(ushort.MaxValue, maxWearWeight + wear);
    }

    // Tier-indexed accessors so the read-out panel can show "your current
    // tier" by picking one field by index rather than repeating a switch.

    public static byte GetAc(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.AcInc1; case 2: return i.AcInc2; case 3: return i.AcInc3; case 4: return i.AcInc4; case 5: return i.AcInc5; default: return i.AcInc6; } }
    public static byte GetMac(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.MacInc1; case 2: return i.MacInc2; case 3: return i.MacInc3; case 4: return i.MacInc4; case 5: return i.MacInc5; default: return i.MacInc6; } }
    public static byte GetDc(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.DCInc1; case 2: return i.DCInc2; case 3: return i.DCInc3; case 4: return i.DCInc4; case 5: return i.DCInc5; default: return i.DCInc6; } }
    public static byte GetMc(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.MCInc1; case 2: return i.MCInc2; case 3: return i.MCInc3; case 4: return i.MCInc4; case 5: return i.MCInc5; default: return i.MCInc6; } }
    public static byte GetSc(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.SCInc1; case 2: return i.SCInc2; case 3: return i.SCInc3; case 4: return i.SCInc4; case 5: return i.SCInc5; default: return i.SCInc6; } }
    public static byte GetAcc(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.AccInc1; case 2: return i.AccInc2; case 3: return i.AccInc3; case 4: return i.AccInc4; case 5: return i.AccInc5; default: return i.AccInc6; } }
    public static byte GetAgil(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.AgilInc1; case 2: return i.AgilInc2; case 3: return i.AgilInc3; case 4: return i.AgilInc4; case 5: return i.AgilInc5; default: return i.AgilInc6; } }
    public static byte GetAspeed(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.AspeedInc1; case 2: return i.AspeedInc2; case 3: return i.AspeedInc3; case 4: return i.AspeedInc4; case 5: return i.AspeedInc5; default: return i.AspeedInc6; } }
    public static short GetHp(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.HPInc1; case 2: return i.HPInc2; case 3: return i.HPInc3; case 4: return i.HPInc4; case 5: return i.HPInc5; default: return i.HPInc6; } }
    public static short GetMp(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.MPInc1; case 2: return i.MPInc2; case 3: return i.MPInc3; case 4: return i.MPInc4; case 5: return i.MPInc5; default: return i.MPInc6; } }
    public static short GetHoly(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.HolyInc1; case 2: return i.HolyInc2; case 3: return i.HolyInc3; case 4: return i.HolyInc4; case 5: return i.HolyInc5; default: return i.HolyInc6; } }
    public static byte GetPower(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.PowerInc1; case 2: return i.PowerInc2; case 3: return i.PowerInc3; case 4: return i.PowerInc4; case 5: return i.PowerInc5; default: return i.PowerInc6; } }
    public static byte GetResilience(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.ResilienceInc1; case 2: return i.ResilienceInc2; case 3: return i.ResilienceInc3; case 4: return i.ResilienceInc4; case 5: return i.ResilienceInc5; default: return i.ResilienceInc6; } }
    public static byte GetExp(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.ExpInc1; case 2: return i.ExpInc2; case 3: return i.ExpInc3; case 4: return i.ExpInc4; case 5: return i.ExpInc5; default: return i.ExpInc6; } }
    public static byte GetDrop(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.DrpInc1; case 2: return i.DrpInc2; case 3: return i.DrpInc3; case 4: return i.DrpInc4; case 5: return i.DrpInc5; default: return i.DrpInc6; } }
    public static byte GetHpPercent(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.HPPercentInc1; case 2: return i.HPPercentInc2; case 3: return i.HPPercentInc3; case 4: return i.HPPercentInc4; case 5: return i.HPPercentInc5; default: return i.HPPercentInc6; } }
    public static byte GetBagWeight(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.BagWeightInc1; case 2: return i.BagWeightInc2; case 3: return i.BagWeightInc3; case 4: return i.BagWeightInc4; case 5: return i.BagWeightInc5; default: return i.BagWeightInc6; } }
    public static byte GetWearWeight(ItemSetInfo i, int tier) { switch (tier) { case 1: return i.WearWeightInc1; case 2: return i.WearWeightInc2; case 3: return i.WearWeightInc3; case 4: return i.WearWeightInc4; case 5: return i.WearWeightInc5; default: return i.WearWeightInc6; } }

    /// <summary>Whether a tier grants any numeric bonus at all.</summary>
    public static bool TierHasAnyBonus(ItemSetInfo info, int tier)
    {
        return GetAc(info, tier) > 0 || GetMac(info, tier) > 0
            || GetDc(info, tier) > 0 || GetMc(info, tier) > 0 || GetSc(info, tier) > 0
            || GetAcc(info, tier) > 0 || GetAgil(info, tier) > 0 || GetAspeed(info, tier) > 0
            || GetHp(info, tier) > 0 || GetMp(info, tier) > 0 || GetHoly(info, tier) > 0
            || GetPower(info, tier) > 0 || GetResilience(info, tier) > 0 || GetExp(info, tier) > 0
            || GetDrop(info, tier) > 0 || GetHpPercent(info, tier) > 0 || GetBagWeight(info, tier) > 0
            || GetWearWeight(info, tier) > 0;
    }

    /// <summary>Defence line for a tier: " AC +N-N", " MAC +N-N" and
    /// " PvP Resilience +N". Empty string when the tier grants none of them.</summary>
    public static string FormatDefenceLine(ItemSetInfo info, int tier)
    {
        string line = "";
        byte ac = GetAc(info, tier);
        if (ac > 0) line = $" AC +{ac}-{ac}";
        byte mac = GetMac(info, tier);
        if (mac > 0) line = AppendStat(line, $" MAC +{mac}-{mac}");
        byte resil = GetResilience(info, tier);
        if (resil > 0) line = AppendStat(line, $" PvP Resilience +{resil}");
        return line;
    }

    /// <summary>Attack line for a tier (" DC/MC/SC +N-N"). AC/MAC are NOT
    /// repeated here; they live on the defence line. Empty string when none.</summary>
    public static string FormatAttackLine(ItemSetInfo info, int tier)
    {
        string line = "";
        byte dc = GetDc(info, tier);
        if (dc > 0) line = $" DC +{dc}-{dc}";
        byte mc = GetMc(info, tier);
        if (mc > 0) line = AppendStat(line, $" MC +{mc}-{mc}");
        byte sc = GetSc(info, tier);
        if (sc > 0) line = AppendStat(line, $" SC +{sc}-{sc}");
        return line;
    }

    /// <summary>Utility / resource / weight line for a tier: accuracy,
    /// agility, attack speed, HP, MP, Holy, PvP Power, exp, drop rate, and the weight
    /// extension. Empty string when none of these are non-zero.</summary>
    public static string FormatUtilityLine(ItemSetInfo info, int tier)
    {
        string line = "";
        byte acc = GetAcc(info, tier);
        if (acc > 0) line = $" Accuracy +{acc}";
        byte agil = GetAgil(info, tier);
        if (agil > 0) line = AppendStat(line, $" Agility +{agil}");
        byte aspeed = GetAspeed(info, tier);
        if (aspeed > 0) line = AppendStat(line, $" Attack Speed +{aspeed}");
        short hp = GetHp(info, tier);
        if (hp > 0) line = AppendStat(line, $" HP +{hp}");
        byte hpPct = GetHpPercent(info, tier);
        if (hpPct > 0) line = AppendStat(line, $" HP +{hpPct}%");
        short mp = GetMp(info, tier);
        if (mp > 0) line = AppendStat(line, $" MP +{mp}");
        short holy = GetHoly(info, tier);
        if (holy > 0) line = AppendStat(line, $" Holy +{holy}");
        byte power = GetPower(info, tier);
        if (power > 0) line = AppendStat(line, $" PvP Power +{power}");
        byte exp = GetExp(info, tier);
        if (exp > 0) line = AppendStat(line, $" Exp +{exp}%");
        byte drop = GetDrop(info, tier);
        if (drop > 0) line = AppendStat(line, $" Drop Rate +{drop}%");
        byte bag = GetBagWeight(info, tier);
        if (bag > 0) line = AppendStat(line, $" Bag Weight +{bag}");
        byte wear = GetWearWeight(info, tier);
        if (wear > 0) line = AppendStat(line, $" Wear Weight +{wear}");
        return line;
    }

    private static string AppendStat(string current, string addition)
    {
        if (string.IsNullOrEmpty(current)) return addition;
        return $"{current},{addition}";
    }

}
