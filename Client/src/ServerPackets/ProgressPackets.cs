/*
 * The server's word on the user's pet system pet in the world: which pet type is out, and whether
 * it is summoned now (false once it is dismissed). The pet window follows it.
 */
using System.IO;

namespace ServerPackets
{
    public sealed class NewPetSystemPet : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.NewPetSystemPet; } }

        public PetSystemType PetType;
        public bool Summoned;

        protected override void ReadPacket(BinaryReader reader)
        {
            PetType = (PetSystemType)reader.ReadByte();
            Summoned = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write((byte)PetType);
            writer.Write(Summoned);
        }
    }
}
