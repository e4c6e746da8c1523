/*
 * A crafting recipe as the crafting panels show it: the item made and how many, the chance, the
 * gold, level and currency costs, and the materials (each an item and an amount). A
 * TradeProfessionRecipeInfo is one recipe of a trade profession with the profession tier it needs.
 * Each reads its fields in the order Save writes them.
 */
using System.Collections.Generic;
using System.IO;

public class CraftingInfo
{
    public int UniqueIndex;
    public ItemInfo Item;
    public ushort Amount = 1;
    public byte Chance;
    public ushort LevelReq;
    public uint GoldReq, ProfessionReq, HonorReq, ConquestReq, ValorPointReq;
    public List<CraftRequiering> ItemList = new List<CraftRequiering>();

    public CraftingInfo() { }

    public CraftingInfo(BinaryReader reader)
    {
        UniqueIndex = reader.ReadInt32();
        Item = new ItemInfo(reader);
        Amount = reader.ReadUInt16();
        Chance = reader.ReadByte();
        LevelReq = reader.ReadUInt16();
        GoldReq = reader.ReadUInt32();
        ProfessionReq = reader.ReadUInt32();
        HonorReq = reader.ReadUInt32();
        ConquestReq = reader.ReadUInt32();
        ValorPointReq = reader.ReadUInt32();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            ItemList.Add(new CraftRequiering { ItemReq = new ItemInfo(reader), Amount = reader.ReadUInt16() });
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(UniqueIndex);
        Item.Save(writer);
        writer.Write(Amount);
        writer.Write(Chance);
        writer.Write(LevelReq);
        writer.Write(GoldReq);
        writer.Write(ProfessionReq);
        writer.Write(HonorReq);
        writer.Write(ConquestReq);
        writer.Write(ValorPointReq);
        writer.Write(ItemList.Count);
        foreach (CraftRequiering requirement in ItemList)
        {
            requirement.ItemReq.Save(writer);
            writer.Write(requirement.Amount);
        }
    }
}

public class CraftRequiering
{
    public ItemInfo ItemReq;
    public ushort Amount = 1;
}

public class TradeProfessionRecipeInfo
{
    public CraftingInfo Recipe;
    public int RecipeTierRequired;

    public TradeProfessionRecipeInfo() { }

    public TradeProfessionRecipeInfo(BinaryReader reader)
    {
        Recipe = new CraftingInfo(reader);
        RecipeTierRequired = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer)
    {
        Recipe.Save(writer);
        writer.Write(RecipeTierRequired);
    }
}
