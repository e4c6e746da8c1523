/*
 * Sends a ParagonInfo followed by a 32-bit level. ParagonInfo reads and writes its own bytes, and
 * ParagonLevel is read from wherever the ParagonInfo constructor leaves the reader, so the
 * constructor and Save must cover the same bytes.
 */
using Client;
using ClientPackets;
using System.IO;

namespace ServerPackets
{
    public sealed class ParagonUpdate : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.ParagonUpdate; }
        }

        public ParagonInfo Paragon;
        public uint ParagonLevel;

        protected override void ReadPacket(BinaryReader reader)
        {
            Paragon = new ParagonInfo(reader);

            ParagonLevel = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            Paragon.Save(writer);

            writer.Write(ParagonLevel);
        }
    }
}
