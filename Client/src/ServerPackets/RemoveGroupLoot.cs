/*
 * Names a group loot entry to remove by its Guid, sent as the 16 bytes of ToByteArray. Reading
 * fewer than 16 bytes makes the Guid constructor throw.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class RemoveGroupLoot : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.RemoveGroupLoot; }
        }

        public Guid GroupLootID = Guid.Empty;
        
        protected override void ReadPacket(BinaryReader reader)
        {
            GroupLootID = new Guid(reader.ReadBytes(16));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GroupLootID.ToByteArray());
        }
    }
}
