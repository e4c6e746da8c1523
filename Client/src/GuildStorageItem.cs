/*
 * Pairs a stored item with a 64-bit user id and round-trips both through binary streams, item
 * first, then id.
 */
using System;
using System.IO;

public class GuildStorageItem
{
    public UserItem Item = null;
    public Int64 UserId = 0;

    public GuildStorageItem() { }
    public GuildStorageItem(BinaryReader reader)
    {
        Item = new UserItem(reader, int.MaxValue, int.MaxValue);
        UserId = reader.ReadInt64();
    }

    public void save(BinaryWriter writer)
    {
        Item.Save(writer);
        writer.Write(UserId);
    }
}
