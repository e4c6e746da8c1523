/*
 * Sends one error string. Error has no initializer and stays null until assigned or read, so it
 * must be set before writing, because BinaryWriter.Write(string) rejects null.
 */
using ClientPackets;
using System.IO;

namespace ServerPackets
{
    public sealed class ParagonError : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.ParagonError; }
        }

        public string Error;

        protected override void ReadPacket(BinaryReader reader)
        {
            Error = reader.ReadString();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Error);
        }
    }
}
