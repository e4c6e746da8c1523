/*
 * Pairs an aura byte with a 32-bit object ID. The byte comes first, and both are read in the order
 * they are written.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class NewAscensionAura : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.NewAscensionAura; }
        }

        public byte Aura;
        public uint ObjectID;

        protected override void ReadPacket(BinaryReader reader)
        {
            Aura = reader.ReadByte();
            ObjectID = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Aura);
            writer.Write(ObjectID);
        }
    }
}
