/*
 * The ascension messages: spending or refunding a point in a talent, summoning from a spell-bar
 * slot, resetting all points, and choosing a milestone reward with its title choice.
 */
using System.IO;

namespace ClientPackets;

public sealed class SpendAscensionPoint : Packet
{
    /// <summary>
    /// The id from ClientPacketIds, cast to short, tells the receiving side which packet class
    /// reads the body that follows.
    /// </summary>
    public override short Index => (short)ClientPacketIds.SpendAscensionPoint;

    public byte Talent;
    public bool Refund;

    /// <summary>
    /// Fields are read in the order WritePacket writes them: Talent as one byte, then Refund as one
    /// byte, a two-byte body. Changing the order on only one side shifts every later read.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Talent = reader.ReadByte();
        Refund = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Talent);
        writer.Write(Refund);
    }
}

public sealed class StartAscensionSummon : Packet
{
    public override short Index => (short)ClientPacketIds.StartAscensionSummon;

    public byte Type;

    protected override void ReadPacket(BinaryReader reader)
    {
        // Type is a single raw byte, so values from 0 to 255 survive the round trip.
        Type = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Type);
    }
}

public sealed class ResetAscensionPoints : Packet
{
    public override short Index => (short)ClientPacketIds.ResetAscensionPoints;

    /// <summary>
    /// The body is empty, so both methods do nothing and the packet id alone carries the request.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class ChooseAscensionMilestone : Packet
{
    public override short Index => (short)ClientPacketIds.ChooseAscensionMilestone;

    public byte MilestoneIndex;
    public byte TitleChoice;

    /// <summary>
    /// MilestoneIndex comes first, then TitleChoice, one byte each, matching WritePacket.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        MilestoneIndex = reader.ReadByte();
        TitleChoice = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(MilestoneIndex);
        writer.Write(TitleChoice);
    }
}
