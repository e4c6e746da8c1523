/*
 * Packet carrying one length-prefixed string, Info, written by BinaryWriter and read by
 * BinaryReader.
 */
using System.IO;

namespace ClientPackets;

public sealed class UpdateGuildInfo : Packet
{
    public override short Index => (short)ClientPacketIds.UpdateGuildInfo;

    public string Info;

    protected override void ReadPacket(BinaryReader reader)
    {
        Info = reader.ReadString();
    }

    /// <summary>
    /// Info must be non-null, or Write throws.
    /// </summary>
    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Info);
    }
}
