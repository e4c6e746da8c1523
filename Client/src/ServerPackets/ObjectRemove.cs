/*
 * Carries only an object's ID as one unsigned 32-bit integer. The packet index tells it apart from
 * other packets with the same layout.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class ObjectRemove : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.ObjectRemove; }
        }

        public uint ObjectID;

        protected override void ReadPacket(BinaryReader reader)
        {
            ObjectID = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(ObjectID);
        }
    }
}
