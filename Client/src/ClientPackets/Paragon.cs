/*
 * The paragon messages: saving the player's talent-point allocation (the points spent in each of
 * the sixteen stats, the four unspent pools, the chosen tree, tier spells and ultimates), and
 * switching the paragon and PvP-experience systems on or off.
 */
using System.IO;

namespace ClientPackets;

public sealed class SaveParagon : Packet
{
    public override short Index => (short)ClientPacketIds.SaveParagon;

    /// <summary>
    /// Each stat field is an unsigned 16-bit count of points spent, ranging from 0 to 65535.
    /// Sixteen such fields are declared across this line and the next.
    /// </summary>
    public ushort AttackDamage, AttackSpeed, CritChance, CritDamage, HealthIncreaseRate, HealthPoints, HealthRecoveryRate, Luck;
    public ushort MagicalDefense, MagicalDefRate, MagicalResistance, PhysicalDefense, PhysicalDefRate, PoisonAttack, PoisonResistance, SlowAttack;
    /// <summary>
    /// These are the four unspent point pools, also ushort. With the sixteen stats they make twenty
    /// two-byte values at the front of the body.
    /// </summary>
    public ushort CoreAvailablePoints, DefenseAvailablePoints, OffenseAvailablePoints, UtilityAvailablePoints;
    /// <summary>
    /// Each flag is written by BinaryWriter as a single byte.
    /// </summary>
    public bool SelectedTierSpell1, SelectedTierSpell2, SelectedTierSpell3;
    public byte SelectedTree;
    public bool SelectedUlti, SelectedUlti2;

    /// <summary>
    /// The body is twenty ushorts (40 bytes), then six one-byte values: SelectedTierSpell1 to 3,
    /// SelectedTree, SelectedUlti and SelectedUlti2, 46 bytes in all. Nothing in the stream names a
    /// field, so this order must match WritePacket exactly, or every later value lands in the wrong
    /// field.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        AttackDamage = reader.ReadUInt16();
        AttackSpeed = reader.ReadUInt16();
        CritChance = reader.ReadUInt16();
        CritDamage = reader.ReadUInt16();
        HealthIncreaseRate = reader.ReadUInt16();
        HealthPoints = reader.ReadUInt16();
        HealthRecoveryRate = reader.ReadUInt16();
        Luck = reader.ReadUInt16();
        MagicalDefense = reader.ReadUInt16();
        MagicalDefRate = reader.ReadUInt16();
        MagicalResistance = reader.ReadUInt16();
        PhysicalDefense = reader.ReadUInt16();
        PhysicalDefRate = reader.ReadUInt16();
        PoisonAttack = reader.ReadUInt16();
        PoisonResistance = reader.ReadUInt16();
        SlowAttack = reader.ReadUInt16();
        // The pools are read after all sixteen stats and before any flag. Moving one pool's line
        // here without moving it in WritePacket would swap the values between fields.
        CoreAvailablePoints = reader.ReadUInt16();
        DefenseAvailablePoints = reader.ReadUInt16();
        OffenseAvailablePoints = reader.ReadUInt16();
        UtilityAvailablePoints = reader.ReadUInt16();
        SelectedTierSpell1 = reader.ReadBoolean();
        SelectedTierSpell2 = reader.ReadBoolean();
        SelectedTierSpell3 = reader.ReadBoolean();
        // SelectedTree is a raw byte read between the tier-spell flags and the ultimate flags.
        // ReadByte accepts any value from 0 to 255.
        SelectedTree = reader.ReadByte();
        SelectedUlti = reader.ReadBoolean();
        SelectedUlti2 = reader.ReadBoolean();
    }

    /// <summary>
    /// Writes in the order ReadPacket reads. A new field must be inserted at the same position in
    /// both methods, which also changes the 46-byte length.
    /// </summary>
    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(AttackDamage);
        writer.Write(AttackSpeed);
        writer.Write(CritChance);
        writer.Write(CritDamage);
        writer.Write(HealthIncreaseRate);
        writer.Write(HealthPoints);
        writer.Write(HealthRecoveryRate);
        writer.Write(Luck);
        writer.Write(MagicalDefense);
        writer.Write(MagicalDefRate);
        writer.Write(MagicalResistance);
        writer.Write(PhysicalDefense);
        writer.Write(PhysicalDefRate);
        writer.Write(PoisonAttack);
        writer.Write(PoisonResistance);
        writer.Write(SlowAttack);
        writer.Write(CoreAvailablePoints);
        writer.Write(DefenseAvailablePoints);
        writer.Write(OffenseAvailablePoints);
        writer.Write(UtilityAvailablePoints);
        writer.Write(SelectedTierSpell1);
        writer.Write(SelectedTierSpell2);
        writer.Write(SelectedTierSpell3);
        // SelectedTree is written between SelectedTierSpell3 and SelectedUlti, matching its place
        // in ReadPacket.
        writer.Write(SelectedTree);
        writer.Write(SelectedUlti);
        writer.Write(SelectedUlti2);
    }
}

public sealed class EnableParagonSystem : Packet
{
    public override short Index => (short)ClientPacketIds.EnableParagonSystem;

    /// <summary>
    /// The body is empty. Which system is switched, and whether it goes on or off, is carried by
    /// the id alone, as in the three packets that follow.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class DisableParagonSystem : Packet
{
    public override short Index => (short)ClientPacketIds.DisableParagonSystem;

    /// <summary>
    /// DisableParagonSystem is empty too and is told apart from EnableParagonSystem only by its
    /// Index.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class EnablePvPExpSystem : Packet
{
    public override short Index => (short)ClientPacketIds.EnablePvPExpSystem;

    /// <summary>
    /// The PvP-experience switch also sends an empty body, so the id is the whole request.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class DisablePvPExpSystem : Packet
{
    public override short Index => (short)ClientPacketIds.DisablePvPExpSystem;

    /// <summary>
    /// Here too the body is empty and the id alone decides.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}
