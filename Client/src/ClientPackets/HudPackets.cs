/*
 * The HUD's item moves: putting a bag item into storage and taking it back, and moving a shard
 * from the bag into an item's socket or out of it to the bag, and leaving the game.
 */
using System;
using System.IO;

namespace ClientPackets;

public sealed class StoreItem : Packet
{
    public override short Index => (short)ClientPacketIds.StoreItem;

    /// <summary>
    /// From and To are each written as a four-byte int, From first, an eight-byte body.
    /// </summary>
    public int From, To;

    protected override void ReadPacket(BinaryReader reader)
    {
        From = reader.ReadInt32();
        To = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(From);
        writer.Write(To);
    }
}

public sealed class TakeBackItem : Packet
{
    public override short Index => (short)ClientPacketIds.TakeBackItem;

    public int From, To;

    /// <summary>
    /// This uses the same two-int layout as StoreItem, so only the Index tells the two requests
    /// apart.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        From = reader.ReadInt32();
        To = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(From);
        writer.Write(To);
    }
}

public sealed class MoveSocketShard : Packet
{
    public override short Index => (short)ClientPacketIds.MoveSocketShard;

    public MirGridType GridFrom, GridTo;
    public ulong ShardUniqueID, ItemUniqueID;
    public Guid SocketId;
    public int ToIndex;

    /// <summary>
    /// The layout is GridFrom (1 byte), GridTo (1), ShardUniqueID (8), ItemUniqueID (8), SocketId
    /// (16) and ToIndex (4), 38 bytes in all, in the same order WritePacket uses.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        // Each MirGridType passes through a byte, so its value must lie in 0 to 255 to come back
        // unchanged.
        GridFrom = (MirGridType)reader.ReadByte();
        GridTo = (MirGridType)reader.ReadByte();
        ShardUniqueID = reader.ReadUInt64();
        ItemUniqueID = reader.ReadUInt64();
        // If the stream ends early, ReadBytes(16) returns fewer bytes, and the Guid constructor
        // throws because it needs exactly 16.
        SocketId = new Guid(reader.ReadBytes(16));
        ToIndex = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write((byte)GridFrom);
        writer.Write((byte)GridTo);
        writer.Write(ShardUniqueID);
        writer.Write(ItemUniqueID);
        // ToByteArray gives the 16 bytes that the reading side's ReadBytes(16) expects.
        writer.Write(SocketId.ToByteArray());
        writer.Write(ToIndex);
    }
}

public sealed class LogOut : Packet
{
    public override short Index => (short)ClientPacketIds.LogOut;

    /// <summary>
    /// LogOut has no body, so its id is the whole message.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}
