/*
 * Reports storing an item from one integer index to another with a success flag. From and To are
 * written as Int32 values before the one-byte boolean, and read back in that order.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class StoreItem : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.StoreItem; } }

        public int From, To;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(Success);
        }
    }
}
