/*
 * Holds one pet's details and round-trips them through a binary stream in one fixed field order.
 */
using System.IO;

public class ClientUserPet
{
    public PetSystemType PetType;
    public string CustomName = string.Empty;
    public ushort Level;
    public uint Experience;
    public uint MaxExperience;
    public long BonusProgress;
    /// <summary>
    /// Only the parameterless constructor keeps this starting value; the reading constructor always
    /// overwrites it from the stream.
    /// </summary>
    public long ExpireTime = -9999;
    public int SlotIndex;

    public ClientUserPet() { }

    public ClientUserPet(BinaryReader reader)
    {
        // The pet type travels as a single byte and is cast back to the enum on read.
        PetType = (PetSystemType)reader.ReadByte();
        CustomName = reader.ReadString();
        Level = reader.ReadUInt16();
        Experience = reader.ReadUInt32();
        MaxExperience = reader.ReadUInt32();
        BonusProgress = reader.ReadInt64();
        ExpireTime = reader.ReadInt64();
        SlotIndex = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((byte)PetType);
        writer.Write(CustomName);
        writer.Write(Level);
        writer.Write(Experience);
        writer.Write(MaxExperience);
        writer.Write(BonusProgress);
        writer.Write(ExpireTime);
        writer.Write(SlotIndex);
    }
}
