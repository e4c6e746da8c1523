/*
 * Pairs a shop UserItem with its price and writes the item first, then the price, which the reader
 * constructor reads back in that order.
 */
using System.IO;

public class CurrencyItem
{
    public UserItem Item { get; set; }
    public uint Price { get; set; }

    public CurrencyItem() { }

    public CurrencyItem(BinaryReader reader)
    {
        Item = new UserItem(reader, int.MaxValue, int.MaxValue);
        Price = reader.ReadUInt32();
    }
    public void Save(BinaryWriter writer)
    {
        Item.Save(writer);

        writer.Write(Price);
    }
}
