/*
 * Carries only a player name. It defaults to an empty string, so a packet whose name was never set
 * still writes a valid zero-length string.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class RemoveScrollNotificationPacket : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.RemoveScrollNotification; }
        }

        public string PlayerName = string.Empty;

        protected override void ReadPacket(BinaryReader reader)
        {
            PlayerName = reader.ReadString();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(PlayerName);
        }
    }
}
