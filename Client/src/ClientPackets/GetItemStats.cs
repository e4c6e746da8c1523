/*
 * Packet that sends two uint identifiers, the item unique ID and then the player ID, as eight
 * bytes in a fixed order.
 */
using System.IO;

namespace ClientPackets;

public sealed class GetItemStats : Packet
{
    public override short Index => (short)ClientPacketIds.GetItemStats;

    public uint ItemUniqueID;
    public uint PlayerID;
    
    /// <summary>
    /// Order must match WritePacket: item ID first, then player ID.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        ItemUniqueID = reader.ReadUInt32();
        PlayerID = reader.ReadUInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(ItemUniqueID);
        writer.Write(PlayerID);
    }
}
