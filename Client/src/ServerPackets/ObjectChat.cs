/*
 * Works like a chat line tied to an object. The 32-bit object ID comes first, then the text, a
 * one-byte type, the item flag, the item name and the item index. Every field is sent whatever
 * HasItem holds, and the type byte is cast back to ChatType without a range check.
 */
using System.IO;
using System;

namespace ServerPackets
{
    public sealed class ObjectChat : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.ObjectChat; }
        }

        public uint ObjectID;
        public string Text = string.Empty;
        public ChatType Type;
        public bool HasItem = false;
        public string ItemName = string.Empty;
        public uint ItemIndex = 0;

        protected override void ReadPacket(BinaryReader reader)
        {
            ObjectID = reader.ReadUInt32();
            Text = reader.ReadString();
            Type = (ChatType)reader.ReadByte();
            HasItem = reader.ReadBoolean();
            ItemName = reader.ReadString();
            ItemIndex = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(ObjectID);
            writer.Write(Text);
            writer.Write((byte)Type);
            writer.Write(HasItem);
            writer.Write(ItemName);
            writer.Write(ItemIndex);
        }
    }
}
