/*
 * Packet carrying an int index, a byte quantity capped at 255 and a bool flag, under its
 * ClientPacketIds number.
 */
using System.IO;

namespace ClientPackets;

public sealed class GameshopBuy : Packet
{
    public override short Index => (short)ClientPacketIds.GameshopBuy;

    public int GIndex;
    public byte Quantity;
    public bool GoldOnly;

    /// <summary>
    /// Field order mirrors WritePacket, so both methods must change together.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        GIndex = reader.ReadInt32();
        Quantity = reader.ReadByte();
        GoldOnly = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(GIndex);
        writer.Write(Quantity);
        writer.Write(GoldOnly);
    }
}
