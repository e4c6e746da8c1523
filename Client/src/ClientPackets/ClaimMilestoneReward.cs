/*
 * Packet that sends two ints, a milestone index and then a tier level, as eight bytes in a fixed
 * order.
 */
using System.IO;

namespace ClientPackets;

public sealed class ClaimMilestoneReward : Packet
{
    public override short Index => (short)ClientPacketIds.ClaimMilestoneReward;

    public int MilestoneIndex;
    public int TierLevel;

    /// <summary>
    /// Must read the two ints in the same order WritePacket writes them.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        MilestoneIndex = reader.ReadInt32();
        TierLevel = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(MilestoneIndex);
        writer.Write(TierLevel);
    }
}
