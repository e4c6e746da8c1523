/*
 * Sends a single length-prefixed string, Name. Name has no default value, so it must be set before
 * writing, because BinaryWriter.Write(string) throws on null.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class EnterInstance : Packet
    {

        #region Properties

        public override short Index { get { return (short)ServerPacketIds.EnterInstance; } }

        public string Name { get; set; }

        #endregion

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }
}
