/*
 * Describes one reward tier of a season pass and serialises it in this order: level, claimed flag,
 * a count-prefixed list of item strings, the image number and the gold-pass flag. The reader
 * constructor reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class SeasonAward
{
    public uint SeasonLevel { get; set; }
    public List<string> Items { get; set; }
    public bool HasClaimed { get; set; }
    /// <summary>
    /// Unlike its neighbours this is a plain field, but Save and the reader constructor still write
    /// and read it.
    /// </summary>
    public uint AwardImage = 0;
    public bool IsGoldPass { get; set; }
    public SeasonAward()
    {
        Items = new List<string>();
    }
    public SeasonAward(BinaryReader reader)
    {
        SeasonLevel = reader.ReadUInt32();
        HasClaimed = reader.ReadBoolean();
        int count = reader.ReadInt32();
        Items = new List<string>();
        for (int i = 0; i < count; i++)
            Items.Add(reader.ReadString());
        AwardImage = reader.ReadUInt32();
        IsGoldPass = reader.ReadBoolean();
    }
    public void Save(BinaryWriter writer)
    {
        writer.Write(SeasonLevel);
        writer.Write(HasClaimed);
        writer.Write(Items.Count);
        foreach (string item in Items)
            writer.Write(item);
        writer.Write(AwardImage);
        writer.Write(IsGoldPass);
    }
}
