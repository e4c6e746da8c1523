/*
 * Packet that serializes an int index, a byte quantity and a bool flag, tagged by its
 * ClientPacketIds entry.
 */
using System.IO;

namespace ClientPackets;

public sealed class BountyshopBuy : Packet
{
    public override short Index => (short)ClientPacketIds.BountyshopBuy;

    public int BIndex;
    public byte Quantity;
    public bool GoldOnly;

    /// <summary>
    /// Reads in the same order WritePacket writes; reordering either side breaks decoding.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        BIndex = reader.ReadInt32();
        Quantity = reader.ReadByte();
        GoldOnly = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(BIndex);
        writer.Write(Quantity);
        writer.Write(GoldOnly);
    }
}
