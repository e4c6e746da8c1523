/*
 * The profession station to open, the recipe the crafting window is opened with, and the answer to wearing an item: the item
 * UniqueID of grid Grid went to equipment slot To, if Success.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class OpenTradeProfessionStation : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.OpenTradeProfessionStation; } }

        /// <summary>
        /// This single byte is the whole payload, written and read with no prefix.
        /// </summary>
        public byte Profession;

        protected override void ReadPacket(BinaryReader reader)
        {
            Profession = reader.ReadByte();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Profession);
        }
    }

    public sealed class CraftingInfoPacket : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.CraftingInfoPacket; } }

        /// <summary>
        /// The default instance lets WritePacket save an empty CraftingInfo when Info was never
        /// set. ReadPacket replaces it outright with one built from the stream instead of filling
        /// it in.
        /// </summary>
        public CraftingInfo Info = new CraftingInfo();

        protected override void ReadPacket(BinaryReader reader)
        {
            Info = new CraftingInfo(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            Info.Save(writer);
        }
    }

    public sealed class EquipItem : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.EquipItem; } }

        /// <summary>
        /// Grid is cast to a byte on the wire, so MirGridType values must fit in 0 to 255. With the
        /// 8-byte UniqueID, the four-byte To and the one-byte Success, the packet is 1 + 8 + 4 + 1
        /// = 14 bytes.
        /// </summary>
        public MirGridType Grid;
        public ulong UniqueID;
        public int To;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            Grid = (MirGridType)reader.ReadByte();
            UniqueID = reader.ReadUInt64();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write((byte)Grid);
            writer.Write(UniqueID);
            writer.Write(To);
            writer.Write(Success);
        }
    }
}
