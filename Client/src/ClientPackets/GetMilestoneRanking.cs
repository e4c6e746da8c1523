/*
 * Packet whose body is a single rank-index byte.
 */
using System.IO;

namespace ClientPackets;

public sealed class GetMilestoneRanking : Packet
{
    public override short Index => (short)ClientPacketIds.GetMilestoneRanking;

    /// <summary>
    /// Because this is a byte, values above 255 cannot be sent.
    /// </summary>
    public byte RankIndex;

    protected override void ReadPacket(BinaryReader reader)
    {
        RankIndex = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(RankIndex);
    }
}
