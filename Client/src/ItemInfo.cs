/*
 * One item definition as the server sends it: the index items refer to it by, its names, kind,
 * sprite, durability, stack size, level requirement, socket shape, base DC/MC/SC range and set.
 * The reader constructor reads the fields in the order Save writes them.
 */
using System.IO;

public class ItemInfo
{
    public int Index;
    public string Name = string.Empty, FriendlyName = string.Empty;
    public ItemType Type;
    /// <summary>A shard's socket colour as a SocketType number; 0 fits any socket.</summary>
    public byte Shape;
    public ushort Image, Durability, StackSize = 1;
    public byte RequiredAmount;
    public byte MinDC, MaxDC, MinMC, MaxMC, MinSC, MaxSC;
    /// <summary>The set the item belongs to; the item-set packet gives each set's bonuses.</summary>
    public ItemSet Set;

    public ItemInfo() { }

    /// <summary>
    /// The version numbers name the save format; this client has one format, read in full.
    /// </summary>
    public ItemInfo(BinaryReader reader, int version = int.MaxValue, int customVersion = int.MaxValue)
    {
        Index = reader.ReadInt32();
        Name = reader.ReadString();
        FriendlyName = reader.ReadString();
        Type = (ItemType)reader.ReadByte();
        Shape = reader.ReadByte();
        Image = reader.ReadUInt16();
        Durability = reader.ReadUInt16();
        StackSize = reader.ReadUInt16();
        RequiredAmount = reader.ReadByte();
        MinDC = reader.ReadByte();
        MaxDC = reader.ReadByte();
        MinMC = reader.ReadByte();
        MaxMC = reader.ReadByte();
        MinSC = reader.ReadByte();
        MaxSC = reader.ReadByte();
        Set = (ItemSet)reader.ReadByte();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Index);
        writer.Write(Name);
        writer.Write(FriendlyName);
        writer.Write((byte)Type);
        writer.Write(Shape);
        writer.Write(Image);
        writer.Write(Durability);
        writer.Write(StackSize);
        writer.Write(RequiredAmount);
        writer.Write(MinDC);
        writer.Write(MaxDC);
        writer.Write(MinMC);
        writer.Write(MaxMC);
        writer.Write(MinSC);
        writer.Write(MaxSC);
        writer.Write((byte)Set);
    }
}
