/*
 * The player's other messages: chat lines and commands, inspecting a player (from the ranking
 * board or in the world), asking to trade, picking a title, tracking an achievement, season
 * awards, a public gamble number, group-loot votes, joining a card-game seat, and item and pet
 * actions (disenchanting, stat upgrades, summoning, dismissing or releasing a pet).
 */
using System;
using System.IO;

namespace ClientPackets;

public sealed class Chat : Packet
{
    public override short Index => (short)ClientPacketIds.Chat;

    public string Message;

    /// <summary>
    /// ReadString reads the length-prefixed form that BinaryWriter.Write(string) produces, so both
    /// sides must use these matching calls.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Message = reader.ReadString();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        // BinaryWriter.Write(string) throws ArgumentNullException on a null string, so Message
        // must be set before the packet is written.
        writer.Write(Message);
    }
}

public sealed class Inspect : Packet
{
    public override short Index => (short)ClientPacketIds.Inspect;

    public uint ObjectID;
    public bool Ranking;

    /// <summary>
    /// The body is the four-byte ObjectID, then Ranking as one byte, five bytes in all.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        ObjectID = reader.ReadUInt32();
        Ranking = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(ObjectID);
        writer.Write(Ranking);
    }
}

public sealed class TradeRequest : Packet
{
    public override short Index => (short)ClientPacketIds.TradeRequest;

    /// <summary>
    /// TradeRequest carries no body and no target, so the id is the whole message.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class SelectTitle : Packet
{
    public override short Index => (short)ClientPacketIds.SelectTitle;

    /// <summary>
    /// TitleId is a single byte, so only title ids from 0 to 255 can be sent.
    /// </summary>
    public byte TitleId;

    protected override void ReadPacket(BinaryReader reader)
    {
        TitleId = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(TitleId);
    }
}

public sealed class SetAchievementTracking : Packet
{
    public override short Index => (short)ClientPacketIds.SetAchievementTracking;

    public int AchievementIndex;
    public bool Track;

    /// <summary>
    /// The body is the four-byte AchievementIndex, then Track as one byte, read in the order
    /// WritePacket writes them.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        AchievementIndex = reader.ReadInt32();
        Track = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(AchievementIndex);
        writer.Write(Track);
    }
}

public sealed class GetSeasonLevelAward : Packet
{
    public override short Index => (short)ClientPacketIds.GetSeasonLevelAwards;

    /// <summary>
    /// SeasonLevel is an unsigned four-byte value, and it is the whole body.
    /// </summary>
    public uint SeasonLevel;

    protected override void ReadPacket(BinaryReader reader)
    {
        SeasonLevel = reader.ReadUInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(SeasonLevel);
    }
}

public sealed class ClaimSeasonLevelAward : Packet
{
    public override short Index => (short)ClientPacketIds.ClaimSeasonLevelAward;

    public uint SeasonLevel;
    public bool IsGoldPass;

    /// <summary>
    /// SeasonLevel (four bytes) is followed by IsGoldPass (one byte). Swapping the order on only
    /// one side would misread both fields.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        SeasonLevel = reader.ReadUInt32();
        IsGoldPass = reader.ReadBoolean();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(SeasonLevel);
        writer.Write(IsGoldPass);
    }
}

public sealed class PublicGamble : Packet
{
    public override short Index => (short)ClientPacketIds.PublicGamble;

    public uint Number;

    /// <summary>
    /// Number is the whole body, an unsigned four-byte value.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Number = reader.ReadUInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Number);
    }
}

public sealed class GroupLootItemVote : Packet
{
    public override short Index => (short)ClientPacketIds.GroupLootItemVote;

    public Guid LootID;
    public GroupLootVote Vote;
    /// <summary>
    /// Unlike the instance packets, PlayerIndex here is a signed int, read with ReadInt32.
    /// </summary>
    public int PlayerIndex;

    /// <summary>
    /// The layout is 16 bytes of LootID, Vote as a signed byte and the four-byte PlayerIndex, 21
    /// bytes in all.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        LootID = new Guid(reader.ReadBytes(16));
        // Vote goes through sbyte on both sides, so GroupLootVote values from -128 to 127 come
        // back unchanged.
        Vote = (GroupLootVote)reader.ReadSByte();
        PlayerIndex = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(LootID.ToByteArray());
        writer.Write((sbyte)Vote);
        writer.Write(PlayerIndex);
    }
}

public sealed class CardGameJoinSeat : Packet
{
    public override short Index => (short)ClientPacketIds.CardGameJoinSeat;

    public Guid GameId;
    public int SeatIndex;
    public int Chips;

    /// <summary>
    /// The layout is GameId (16 bytes), SeatIndex (four) and Chips (four), 24 bytes, in the same
    /// order as WritePacket.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        GameId = new Guid(reader.ReadBytes(16));
        SeatIndex = reader.ReadInt32();
        Chips = reader.ReadInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(GameId.ToByteArray());
        writer.Write(SeatIndex);
        writer.Write(Chips);
    }
}

public sealed class DisenchantItem : Packet
{
    public override short Index => (short)ClientPacketIds.DisenchantItem;

    /// <summary>
    /// IDFrom is an eight-byte unique item id and makes up the whole body.
    /// </summary>
    public ulong IDFrom;

    protected override void ReadPacket(BinaryReader reader)
    {
        IDFrom = reader.ReadUInt64();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(IDFrom);
    }
}

public sealed class StatUpgradeItem : Packet
{
    public override short Index => (short)ClientPacketIds.StatUpgradeItem;

    public byte Slot;
    public StatUpgradeType Stat;

    /// <summary>
    /// Slot and Stat are one byte each, with StatUpgradeType cast through a byte on both sides.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Slot = reader.ReadByte();
        Stat = (StatUpgradeType)reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(Slot);
        writer.Write((byte)Stat);
    }
}

/// <summary>
/// Sends the whole pet record, then the three wanted actions.
/// </summary>
public sealed class UpdatePetSystem : Packet
{
    public override short Index => (short)ClientPacketIds.UpdatePetSystem;

    public ClientUserPet Pet;
    public bool SummonMe, UnSummonMe, ReleaseMe;

    /// <summary>
    /// ClientUserPet's reader constructor consumes the pet record first. It must read exactly what
    /// Pet.Save writes, or the three flags after it are taken from the wrong bytes.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        Pet = new ClientUserPet(reader);
        SummonMe = reader.ReadBoolean();
        UnSummonMe = reader.ReadBoolean();
        ReleaseMe = reader.ReadBoolean();
    }

    /// <summary>
    /// The pet record is written before the three flags. Pet must be set before writing, because
    /// Save is called on it directly.
    /// </summary>
    protected override void WritePacket(BinaryWriter writer)
    {
        Pet.Save(writer);
        writer.Write(SummonMe);
        writer.Write(UnSummonMe);
        writer.Write(ReleaseMe);
    }
}
