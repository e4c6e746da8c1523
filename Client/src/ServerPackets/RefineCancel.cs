/*
 * Carries a single boolean, Unlock, which BinaryWriter stores as one byte. ReadBoolean treats any
 * non-zero byte as true.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class RefineCancel : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.RefineCancel; } }

        public bool Unlock;

        protected override void ReadPacket(BinaryReader reader)
        {
            Unlock = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Unlock);
        }
    }
}
