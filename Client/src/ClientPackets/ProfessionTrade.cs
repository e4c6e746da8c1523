/*
 * The trade-profession messages: choosing a profession, asking for its recipe list, crafting a
 * recipe (or a plain crafting item) from the materials' unique ids, opening the self-refine panel
 * of a profession, and the tier and stat picks made in the self-refine and trade panels.
 */
using System.Collections.Generic;
using System.IO;

namespace ClientPackets;

public sealed class SelectTradeProfession : Packet
{
    public override short Index => (short)ClientPacketIds.SelectTradeProfession;

    /// <summary>
    /// Profession is sent as one byte here, while ProfessionSelfRefineOpen sends it as a four-byte
    /// int.
    /// </summary>
    public byte Profession;

    protected override void ReadPacket(BinaryReader reader)
    {
        Profession = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Profession);
    }
}

public sealed class RequestTradeProfessionRecipes : Packet
{
    public override short Index => (short)ClientPacketIds.RequestTradeProfessionRecipes;

    /// <summary>
    /// The body is the same one byte as SelectTradeProfession, so only the Index separates choosing
    /// a profession from asking for its recipes.
    /// </summary>
    public byte Profession;

    protected override void ReadPacket(BinaryReader reader)
    {
        Profession = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Profession);
    }
}

public sealed class StartTradeProfessionCraft : Packet
{
    public override short Index => (short)ClientPacketIds.StartTradeProfessionCraft;

    public byte Profession;
    public int RecipeUniqueIndex;
    /// <summary>
    /// The list exists from construction, so ReadPacket can Add at once and WritePacket writes a
    /// count of 0 when nothing was added.
    /// </summary>
    public List<ulong> MaterialUniqueIds = new List<ulong>();

    /// <summary>
    /// The body is Profession (one byte), RecipeUniqueIndex (four), a four-byte count, then count
    /// eight-byte ids. For example, three materials give 1 + 4 + 4 + 24 = 33 bytes.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Profession = reader.ReadByte();
        RecipeUniqueIndex = reader.ReadInt32();
        // The count is a signed int. When it is zero or negative the loop does not run, and the
        // list stays as it was.
        int count = reader.ReadInt32();
        // The ids are appended to the existing list rather than replacing it, and they keep the
        // order they were written in.
        for (int i = 0; i < count; i++)
            MaterialUniqueIds.Add(reader.ReadUInt64());
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Profession);
        writer.Write(RecipeUniqueIndex);
        // The count goes before the ids so the reader knows how many eight-byte values follow.
        writer.Write(MaterialUniqueIds.Count);
        foreach (ulong id in MaterialUniqueIds)
            writer.Write(id);
    }
}

public sealed class StartCraftingItem : Packet
{
    public override short Index => (short)ClientPacketIds.StartCraftingItem;

    public int ItemIndex;
    public List<ulong> MaterialIndex = new List<ulong>();

    /// <summary>
    /// The layout is ItemIndex (four bytes), a four-byte count, then count ulongs. Two materials
    /// give 4 + 4 + 16 = 24 bytes.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        ItemIndex = reader.ReadInt32();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            MaterialIndex.Add(reader.ReadUInt64());
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(ItemIndex);
        // The count is written before the ids, as in StartTradeProfessionCraft, but no profession
        // byte comes first.
        writer.Write(MaterialIndex.Count);
        foreach (ulong id in MaterialIndex)
            writer.Write(id);
    }
}

public sealed class ProfessionSelfRefineOpen : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineOpen;

    /// <summary>
    /// Profession is a four-byte int here, so its body is four bytes long, not the one byte used by
    /// the other profession packets.
    /// </summary>
    public int Profession;

    protected override void ReadPacket(BinaryReader reader)
    {
        Profession = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Profession);
    }
}

public sealed class ProfessionSelfRefineSelectShardTier : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectShardTier;

    /// <summary>
    /// Tier is a single byte and makes up the whole body.
    /// </summary>
    public byte Tier;

    protected override void ReadPacket(BinaryReader reader)
    {
        Tier = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Tier);
    }
}

public sealed class ProfessionSelfRefineSelectJewelTier : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectJewelTier;

    /// <summary>
    /// The layout is the same one-byte Tier as the shard-tier packet, so the Index alone tells the
    /// receiver this is a jewel tier.
    /// </summary>
    public byte Tier;

    protected override void ReadPacket(BinaryReader reader)
    {
        Tier = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Tier);
    }
}

public sealed class ProfessionSelfRefineSelectEnchantTier : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectEnchantTier;

    /// <summary>
    /// The same one-byte Tier again, this time told apart as an enchant tier by its Index.
    /// </summary>
    public byte Tier;

    protected override void ReadPacket(BinaryReader reader)
    {
        Tier = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Tier);
    }
}

public sealed class ProfessionSelfRefineSelectShardCraftStat : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectShardCraftStat;

    /// <summary>
    /// Stat is one raw byte, so only values from 0 to 255 can be sent.
    /// </summary>
    public byte Stat;

    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}

public sealed class ProfessionSelfRefineSelectJewelCraftStat : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectJewelCraftStat;

    /// <summary>
    /// This has the same one-byte body as the shard craft stat packet, and only the Index differs.
    /// </summary>
    public byte Stat;

    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}

public sealed class ProfessionSelfRefineSelectEnchantStat : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineSelectEnchantStat;

    /// <summary>
    /// The enchant stat pick is likewise one byte, identified by its Index.
    /// </summary>
    public byte Stat;

    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}

public sealed class ProfessionTradeSelectShardCraftStat : Packet
{
    /// <summary>
    /// The trade-panel stat packets share the one-byte layout of the self-refine ones, so a wrong
    /// Index would route the pick to the wrong panel.
    /// </summary>
    public override short Index => (short)ClientPacketIds.ProfessionTradeSelectShardCraftStat;

    public byte Stat;

    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}

public sealed class ProfessionTradeSelectJewelCraftStat : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionTradeSelectJewelCraftStat;

    /// <summary>
    /// Stat is a single byte, the same as in ProfessionTradeSelectShardCraftStat.
    /// </summary>
    public byte Stat;

    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}

public sealed class ProfessionTradeSelectEnchantStat : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionTradeSelectEnchantStat;

    public byte Stat;

    /// <summary>
    /// The whole body is one byte, read here and written by WritePacket in the same form.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Stat = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Stat);
    }
}
