/// <summary>
/// Byte enum of twelve members, numbered zero through eleven in declaration order.
/// </summary>
public enum AscensionTalent : byte
{
    GoldDrop,
    BossDamage,
    LowHPMitigation,
    DropRate,
    Experience,
    OutOfCombatRegen,
    RepairSummon,
    PotionSummon,
    HomeTeleport,
    VirtualBridle,
    XLPotionShop,
    GatherDouble
}
