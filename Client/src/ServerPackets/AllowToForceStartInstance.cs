/*
 * A signal with no payload: only the packet index identifies it, and reading or writing it moves
 * no bytes.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class AllowToForceStartInstance : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.AllowForceStartInstance; } }

        protected override void ReadPacket(BinaryReader reader) { }
        protected override void WritePacket(BinaryWriter writer) { }
    }
}
