/*
 * Announces a group loot entry: its Guid, an expiry in seconds, then the item and its definition,
 * each serialized by its own constructor and Save.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class GroupLootNotification : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.GroupLootNotification; }
        }
        
        public uint ExpirySeconds = 0;
        public Guid GroupLootID = Guid.Empty;
        public UserItem Item;
        public ItemInfo ItemInfo;

        protected override void ReadPacket(BinaryReader reader)
        {
            // On the wire the 16-byte Guid comes first and then the expiry, the reverse of the
            // field declarations. If fewer than 16 bytes remain, the Guid constructor throws.
            GroupLootID = new Guid(reader.ReadBytes(16));
            ExpirySeconds = reader.ReadUInt32();
            Item = new UserItem(reader);
            ItemInfo = new ItemInfo(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GroupLootID.ToByteArray());
            writer.Write(ExpirySeconds);
            Item.Save(writer);
            ItemInfo.Save(writer);
        }
    }
}
