/*
 * Holds one auction listing and reads or writes it in a fixed field order, with the item
 * serialized second; Sold is not part of the stream.
 */
using System;
using System.IO;

public class ClientAuction
{
    public ulong AuctionID;
    public string Seller = string.Empty;
    public UserItem Item;
    public uint Price;
    public bool Sold = false;
    public DateTime ConsignmentDate;

    public ClientAuction() { }

    public ClientAuction(BinaryReader reader)
    {
        AuctionID = reader.ReadUInt64();
        Item = new UserItem(reader, int.MaxValue, int.MaxValue);
        Seller = reader.ReadString();
        Price = reader.ReadUInt32();
        ConsignmentDate = DateTime.FromBinary(reader.ReadInt64());
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(AuctionID);
        // Item must be set before Save is called, because its own Save runs on it.
        Item.Save(writer);
        writer.Write(Seller);
        writer.Write(Price);
        writer.Write(ConsignmentDate.ToBinary());
    }

}
