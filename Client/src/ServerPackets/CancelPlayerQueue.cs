/*
 * A signal with no payload: both serializers are empty, so the packet index alone carries the
 * meaning.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class CancelPlayerQueue : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.CancelPlayerQueue; } }

        protected override void ReadPacket(BinaryReader reader) { }
        protected override void WritePacket(BinaryWriter writer) { }
    }
}
