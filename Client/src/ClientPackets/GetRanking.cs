/*
 * Packet that sends two bytes, a board type and then a class filter, which are read back in the
 * same order.
 */
using System.IO;

namespace ClientPackets;

public sealed class GetRanking : Packet
{
    public override short Index => (short)ClientPacketIds.GetRanking;
    
    public byte BoardType;
    /// <summary>
    /// As a byte, the filter is limited to the range 0 to 255.
    /// </summary>
    public byte ClassFilter;
    
    protected override void ReadPacket(BinaryReader reader)
    {
        BoardType = reader.ReadByte();
        ClassFilter = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(BoardType);
        writer.Write(ClassFilter);
    }
}
