/*
 * Packet that sends a uint NPC ID, followed by a page name string and a value string.
 */
using System.IO;

namespace ClientPackets;

public sealed class NPCConfirmInput : Packet
{
    public override short Index => (short)ClientPacketIds.NPCConfirmInput;

    public uint NPCID;
    public string PageName;
    public string Value;
    
    /// <summary>
    /// Length-prefixed strings let ReadString find where each one ends.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        NPCID = reader.ReadUInt32();
        PageName = reader.ReadString();
        Value = reader.ReadString();
    }

    /// <summary>
    /// PageName and Value must be non-null, or BinaryWriter.Write throws.
    /// </summary>
    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(NPCID);
        writer.Write(PageName);
        writer.Write(Value);
    }
}
