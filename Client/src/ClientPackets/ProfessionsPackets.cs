/*
 * The trade-window messages of a profession trade and a self-refine: asking a player for a
 * profession trade and answering such a request, putting a bag item into a trade or refine slot
 * and taking it back, asking for the refine, and leaving the trade or the self-refine; and wearing
 * a bag item.
 */
using System.IO;

namespace ClientPackets;

public sealed class ProfessionTradeRequest : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionTradeRequest;

    public string Name = string.Empty;

    protected override void ReadPacket(BinaryReader reader) { Name = reader.ReadString(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(Name); }
}

public sealed class ProfessionTradeReply : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionTradeReply;

    public bool AcceptInvite;

    protected override void ReadPacket(BinaryReader reader) { AcceptInvite = reader.ReadBoolean(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(AcceptInvite); }
}

/// <summary>Moves bag slot From (of grid GridFrom) into trade slot To.</summary>
public sealed class DepositTradeItem : Packet
{
    public override short Index => (short)ClientPacketIds.DepositTradeItem;

    public int From, To;
    public MirGridType GridFrom = MirGridType.Inventory;

    protected override void ReadPacket(BinaryReader reader) { From = reader.ReadInt32(); To = reader.ReadInt32(); GridFrom = (MirGridType)reader.ReadByte(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(From); writer.Write(To); writer.Write((byte)GridFrom); }
}

/// <summary>Moves trade slot From back into bag slot To.</summary>
public sealed class RetrieveTradeItem : Packet
{
    public override short Index => (short)ClientPacketIds.RetrieveTradeItem;

    public int From, To;

    protected override void ReadPacket(BinaryReader reader) { From = reader.ReadInt32(); To = reader.ReadInt32(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(From); writer.Write(To); }
}

public sealed class DepositRefineItem : Packet
{
    public override short Index => (short)ClientPacketIds.DepositRefineItem;

    public int From, To;

    protected override void ReadPacket(BinaryReader reader) { From = reader.ReadInt32(); To = reader.ReadInt32(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(From); writer.Write(To); }
}

public sealed class RetrieveRefineItem : Packet
{
    public override short Index => (short)ClientPacketIds.RetrieveRefineItem;

    public int From, To;

    protected override void ReadPacket(BinaryReader reader) { From = reader.ReadInt32(); To = reader.ReadInt32(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write(From); writer.Write(To); }
}

public sealed class ProfessionTradeRefine : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionTradeRefine;

    protected override void ReadPacket(BinaryReader reader) { }
    protected override void WritePacket(BinaryWriter writer) { }
}

public sealed class ProfessionSelfRefineRefine : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineRefine;

    protected override void ReadPacket(BinaryReader reader) { }
    protected override void WritePacket(BinaryWriter writer) { }
}

public sealed class TradeCancel : Packet
{
    public override short Index => (short)ClientPacketIds.TradeCancel;

    protected override void ReadPacket(BinaryReader reader) { }
    protected override void WritePacket(BinaryWriter writer) { }
}

public sealed class ProfessionSelfRefineClose : Packet
{
    public override short Index => (short)ClientPacketIds.ProfessionSelfRefineClose;

    protected override void ReadPacket(BinaryReader reader) { }
    protected override void WritePacket(BinaryWriter writer) { }
}

/// <summary>Wears the item UniqueID of grid Grid in equipment slot To.</summary>
public sealed class EquipItem : Packet
{
    public override short Index => (short)ClientPacketIds.EquipItem;

    public MirGridType Grid;
    public ulong UniqueID;
    public int To;

    protected override void ReadPacket(BinaryReader reader) { Grid = (MirGridType)reader.ReadByte(); UniqueID = reader.ReadUInt64(); To = reader.ReadInt32(); }
    protected override void WritePacket(BinaryWriter writer) { writer.Write((byte)Grid); writer.Write(UniqueID); writer.Write(To); }
}
