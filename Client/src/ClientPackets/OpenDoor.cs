/*
 * Packet Opendoor, whose body is a single door-index byte, so indices range from 0 to 255.
 */
using System.IO;

namespace ClientPackets;

public sealed class Opendoor : Packet
{
    public override short Index => (short)ClientPacketIds.Opendoor;

    public byte DoorIndex;
    
    protected override void ReadPacket(BinaryReader reader)
    {
        DoorIndex = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(DoorIndex);
    }
}
