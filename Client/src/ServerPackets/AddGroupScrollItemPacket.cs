/*
 * Carries two slot indices and a success flag as two 32-bit integers followed by a one-byte
 * boolean. ReadPacket consumes them in the same order that WritePacket emits them.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class AddGroupScrollItemPacket : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.AddGroupScrollItem; } }

        public int From, ToIndex;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            ToIndex = reader.ReadInt32();
            Success = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(ToIndex);
            writer.Write(Success);
        }
    }
}
