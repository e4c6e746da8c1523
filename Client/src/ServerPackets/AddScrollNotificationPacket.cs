/*
 * Carries an item, its item definition, a player name and a slot index. The item and the
 * definition serialize themselves through their reader constructors and Save methods, so their
 * bytes come before the name and the slot. The name is read from whatever byte the ItemInfo
 * constructor stops at.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class AddScrollNotificationPacket : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.AddScrollNotification; }
        }

        public UserItem Item;
        public ItemInfo ItemInfo;
        public string PlayerName = string.Empty;
        public int SlotIndex = 0;

        protected override void ReadPacket(BinaryReader reader)
        {
            Item = new UserItem(reader);
            ItemInfo = new ItemInfo(reader);
            PlayerName = reader.ReadString();
            SlotIndex = reader.ReadInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            Item.Save(writer);
            ItemInfo.Save(writer);
            writer.Write(PlayerName);
            writer.Write(SlotIndex);
        }
    }
}
