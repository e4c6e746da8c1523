/*
 * Sends two queue figures as strings rather than numbers, current first and then total, each
 * length-prefixed. Neither has a default, so both must be non-null before writing.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class PlayerInQueue : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.PlayerInQueue; } }

        public string CurrentPlayers;
        public string TotalPlayers;

        protected override void ReadPacket(BinaryReader reader)
        {
            CurrentPlayers = reader.ReadString();
            TotalPlayers = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(CurrentPlayers);
            writer.Write(TotalPlayers);
        }
    }
}
