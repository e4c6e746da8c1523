/*
 * Carries a chat line with its type and an optional item reference. The type travels as one byte,
 * so the cast would truncate any ChatType value above 255, and the reader casts back any byte
 * without checking it. ItemName and ItemIndex are sent even when HasItem is false.
 */
using System.IO;
using System;

namespace ServerPackets
{
    public sealed class Chat : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.Chat; }
        }

        public string Message = string.Empty;
        public ChatType Type;
        public bool HasItem = false;
        public string ItemName = string.Empty;
        public uint ItemIndex = 0;

        protected override void ReadPacket(BinaryReader reader)
        {
            Message = reader.ReadString();
            Type = (ChatType)reader.ReadByte();
            HasItem = reader.ReadBoolean();
            ItemName = reader.ReadString();
            ItemIndex = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Message);
            writer.Write((byte)Type);
            writer.Write(HasItem);
            writer.Write(ItemName);
            writer.Write(ItemIndex);
        }
    }
}
