/*
 * One item a player holds: its unique id, the index of its ItemInfo, durability, count, grade,
 * the stats added to it, its enchant and jewelcraft, its soul bond and its sockets. Info is not
 * sent with it: the receiver binds it from the item index. An ItemSocket is one socket of an
 * item; a null socket in ItemSockets is a locked one.
 */
using System;
using System.IO;

public class UserItem
{
    public ulong UniqueID;
    public int ItemIndex;
    public ItemInfo Info;

    public ushort CurrentDura, MaxDura, Count = 1;
    public ItemGrade Grade;
    public bool IsGradeUpgraded;

    public byte AC, MinAc, MaxAC, MAC, MinMAC, MaxMAC, DC, MinDC, MaxDC, MC, MinMC, MaxMC, SC, MinSC, MaxSC, Accuracy;

    /// <summary>Zero while the item is bound to no one.</summary>
    public int SoulBoundId;
    public RefinedValue EnchantStat;
    public byte EnchantMin, EnchantMax;
    public JewelCraftStat JewelCraftStat;
    public byte JewelCraftMin, JewelCraftMax;

    public ItemSocket[] ItemSockets = new ItemSocket[0];

    public string Name { get { return Info.Name; } }
    public string FriendlyName { get { return Info.FriendlyName; } }
    public int Image { get { return Info.Image; } }

    public UserItem(ItemInfo info)
    {
        Info = info;
        ItemIndex = info.Index;
    }

    /// <summary>
    /// The version numbers name the save format; this client has one format, read in full.
    /// </summary>
    public UserItem(BinaryReader reader, int version = int.MaxValue, int customVersion = int.MaxValue)
    {
        UniqueID = reader.ReadUInt64();
        ItemIndex = reader.ReadInt32();
        CurrentDura = reader.ReadUInt16();
        MaxDura = reader.ReadUInt16();
        Count = reader.ReadUInt16();
        Grade = (ItemGrade)reader.ReadByte();
        IsGradeUpgraded = reader.ReadBoolean();
        byte[] stats = reader.ReadBytes(16);
        AC = stats[0]; MinAc = stats[1]; MaxAC = stats[2]; MAC = stats[3]; MinMAC = stats[4]; MaxMAC = stats[5];
        DC = stats[6]; MinDC = stats[7]; MaxDC = stats[8]; MC = stats[9]; MinMC = stats[10]; MaxMC = stats[11];
        SC = stats[12]; MinSC = stats[13]; MaxSC = stats[14]; Accuracy = stats[15];
        SoulBoundId = reader.ReadInt32();
        EnchantStat = (RefinedValue)reader.ReadByte();
        EnchantMin = reader.ReadByte();
        EnchantMax = reader.ReadByte();
        JewelCraftStat = (JewelCraftStat)reader.ReadByte();
        JewelCraftMin = reader.ReadByte();
        JewelCraftMax = reader.ReadByte();
        ItemSockets = new ItemSocket[reader.ReadInt32()];
        for (int i = 0; i < ItemSockets.Length; i++)
            if (reader.ReadBoolean()) ItemSockets[i] = new ItemSocket(reader);
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(UniqueID);
        writer.Write(ItemIndex);
        writer.Write(CurrentDura);
        writer.Write(MaxDura);
        writer.Write(Count);
        writer.Write((byte)Grade);
        writer.Write(IsGradeUpgraded);
        writer.Write(new[] { AC, MinAc, MaxAC, MAC, MinMAC, MaxMAC, DC, MinDC, MaxDC, MC, MinMC, MaxMC, SC, MinSC, MaxSC, Accuracy });
        writer.Write(SoulBoundId);
        writer.Write((byte)EnchantStat);
        writer.Write(EnchantMin);
        writer.Write(EnchantMax);
        writer.Write((byte)JewelCraftStat);
        writer.Write(JewelCraftMin);
        writer.Write(JewelCraftMax);
        writer.Write(ItemSockets.Length);
        foreach (ItemSocket socket in ItemSockets)
        {
            writer.Write(socket != null);
            socket?.Save(writer);
        }
    }

    /// <summary>
    /// Whether this shard fits a socket of the given colour: a shard of shape 0 fits any socket,
    /// and any shard fits a socket of type Any.
    /// </summary>
    public bool CanEquipToSocket(SocketType socketType)
    {
        return Info.Shape == 0 || socketType == SocketType.Any || Info.Shape == (byte)socketType;
    }
}

public class ItemSocket
{
    public Guid Id;
    public SocketType Type;
    public UserItem EquippedShard;

    public bool IsEquipped { get { return EquippedShard != null; } }

    public ItemSocket() { }

    public ItemSocket(BinaryReader reader)
    {
        Id = new Guid(reader.ReadBytes(16));
        Type = (SocketType)reader.ReadSByte();
        if (reader.ReadBoolean()) EquippedShard = new UserItem(reader);
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Id.ToByteArray());
        writer.Write((sbyte)Type);
        writer.Write(IsEquipped);
        EquippedShard?.Save(writer);
    }
}
