/*
 * The stored forms of two configs the server sends in packets (AscensionConfig and
 * TitleAppearanceConfig build themselves from these and back). AscensionConfigData holds the
 * ascension unlock level, the cap of each of the 12 talents (0 takes DefaultTalentMaxRank), the
 * levels of the 6 milestones, the 9 milestone title texts, the 9 auras and the aura, summon and
 * reset timings. PlayerTitleAppearanceData holds the colours and text of the 91 titles.
 */
using System.Drawing;

public class AscensionConfigData
{
    public ushort UnlockLevel;
    public uint DefaultTalentMaxRank;
    public uint[] TalentMaxRank = new uint[12];
    public uint[] MilestoneUnlockLevels = new uint[6];
    public string[] MilestoneTitleText = new string[9];
    public AscensionAuraConfigEntry[] Auras = new AscensionAuraConfigEntry[9];
    public int AuraIntervalMs, AuraPlayCount, AuraFrameDelayMs, SummonCooldownHours, ResetCooldownHours;

    /// <summary>
    /// What the ascension dialog states: talents 6 to 10 unlock at 25 points, a summon has a one
    /// hour cooldown and a reset a 24 hour one. Everything else is left for the server to send.
    /// </summary>
    public static AscensionConfigData CreateDefaults()
    {
        AscensionConfigData data = new AscensionConfigData { SummonCooldownHours = 1, ResetCooldownHours = 24 };
        for (int i = 6; i <= 10; i++) data.TalentMaxRank[i] = 25;
        for (int i = 0; i < 9; i++)
        {
            data.MilestoneTitleText[i] = string.Empty;
            data.Auras[i] = new AscensionAuraConfigEntry();
        }
        return data;
    }
}

public class AscensionAuraConfigEntry
{
    public int BaseIndex, FrameCount, FrameDelayMs;
    public string DisplayName = string.Empty;
}

public class PlayerTitleAppearanceData
{
    public int[] ForeColour = new int[91];
    public int[] OutlineColour = new int[91];
    public string[] TitleText = new string[91];

    /// <summary>White titles outlined in black with no text, as the title list draws them.</summary>
    public static PlayerTitleAppearanceData CreateDefaults()
    {
        PlayerTitleAppearanceData data = new PlayerTitleAppearanceData();
        for (int i = 0; i < 91; i++)
        {
            data.ForeColour[i] = Color.White.ToArgb();
            data.OutlineColour[i] = Color.Black.ToArgb();
            data.TitleText[i] = string.Empty;
        }
        return data;
    }
}
