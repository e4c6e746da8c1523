/*
 * Packet with no fields; its empty ReadPacket and WritePacket add nothing, so its Index alone
 * identifies the message.
 */
using System.IO;

namespace ClientPackets
{
    public sealed class GetSeasonDialog : Packet
    {
        public override short Index => (short)ClientPacketIds.GetSeasonDialog;

        protected override void ReadPacket(BinaryReader reader)
        {
            
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            
        }
    }
}
