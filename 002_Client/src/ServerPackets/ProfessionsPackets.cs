/*
 * The recipe the crafting window is opened with.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class CraftingInfoPacket : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.CraftingInfoPacket; } }

        public CraftingInfo Info = new CraftingInfo();

        protected override void ReadPacket(BinaryReader reader)
        {
            Info = new CraftingInfo(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            Info.Save(writer);
        }
    }
}
