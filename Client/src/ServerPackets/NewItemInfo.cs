/*
 * Carries one item definition that serializes itself: ReadPacket passes the reader to the ItemInfo
 * constructor, and WritePacket calls its Save.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class NewItemInfo : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.NewItemInfo; }
        }

        public ItemInfo Info;

        protected override void ReadPacket(BinaryReader reader)
        {
            Info = new ItemInfo(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            Info.Save(writer);
        }
    }
}
