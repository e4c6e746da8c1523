/*
 * Packet that sends a byte rank index and a bool flag, two bytes in all.
 */
using System.IO;

namespace ClientPackets;

public sealed class GetAdvRanking : Packet
{
    public override short Index => (short)ClientPacketIds.GetAdvRanking;
    
    public byte RankIndex;
    /// <summary>
    /// Stays false unless the sender sets it before writing.
    /// </summary>
    public bool IsPvP = false;
    
    protected override void ReadPacket(BinaryReader reader)
    {
        RankIndex = reader.ReadByte();
        IsPvP = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(RankIndex);
        writer.Write(IsPvP);
    }
}
