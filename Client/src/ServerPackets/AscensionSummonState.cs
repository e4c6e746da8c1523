/*
 * Sends two single bytes followed by a 16-bit unsigned duration, in that order on both read and
 * write. DurationMs therefore tops out at 65,535 ms, about 65.5 seconds.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class AscensionSummonState : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.AscensionSummonState; }
        }

        public byte Type;
        public byte State;
        public ushort DurationMs;

        protected override void ReadPacket(BinaryReader reader)
        {
            Type = reader.ReadByte();
            State = reader.ReadByte();
            DurationMs = reader.ReadUInt16();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Type);
            writer.Write(State);
            writer.Write(DurationMs);
        }
    }
}
