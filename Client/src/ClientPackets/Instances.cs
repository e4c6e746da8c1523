/*
 * The instance-finder messages: queueing alone or as a group for a map instance at a difficulty,
 * leaving the queue, forcing an early start, entering or leaving the instance, and picking a team.
 * PlayerIndex carries the sending player's object id.
 */
using System;
using System.IO;

namespace ClientPackets;

public sealed class SoloQueueInstance : Packet
{
    public override short Index => (short)ClientPacketIds.InstanceSoloQueue;

    public int MapInstanceIndex;
    public uint PlayerIndex;
    public byte InstanceDifficulity;

    /// <summary>
    /// The body is MapInstanceIndex (four bytes), PlayerIndex (four bytes, unsigned) and
    /// InstanceDifficulity (one byte), nine bytes read in the same order WritePacket writes them.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
        MapInstanceIndex = reader.ReadInt32();
        PlayerIndex = reader.ReadUInt32();
        InstanceDifficulity = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(MapInstanceIndex);
        writer.Write(PlayerIndex);
        // InstanceDifficulity is written as a raw byte, so only values from 0 to 255 can be sent.
        writer.Write(InstanceDifficulity);
    }
}

public sealed class GroupQueueInstance : Packet
{
    /// <summary>
    /// The fields and layout are the same as SoloQueueInstance, so only this Index makes the
    /// receiver treat the bytes as a group request.
    /// </summary>
    public override short Index => (short)ClientPacketIds.InstanceGroupQueue;

    public int MapInstanceIndex;
    public uint PlayerIndex;
    public byte InstanceDifficulity;

    protected override void ReadPacket(BinaryReader reader)
    {
        // The read order must stay MapInstanceIndex, PlayerIndex, InstanceDifficulity, mirroring
        // WritePacket.
        MapInstanceIndex = reader.ReadInt32();
        PlayerIndex = reader.ReadUInt32();
        InstanceDifficulity = reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(MapInstanceIndex);
        writer.Write(PlayerIndex);
        writer.Write(InstanceDifficulity);
    }
}

public sealed class CancelPlayerQueue : Packet
{
    public override short Index => (short)ClientPacketIds.CancelPlayerQueue;

    /// <summary>
    /// PlayerIndex is an unsigned four-byte value, read with ReadUInt32 and written as a uint.
    /// </summary>
    public uint PlayerIndex;

    protected override void ReadPacket(BinaryReader reader)
    {
        PlayerIndex = reader.ReadUInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(PlayerIndex);
    }
}

public sealed class StartNowInstance : Packet
{
    public override short Index => (short)ClientPacketIds.StartNowInstance;

    /// <summary>
    /// The body is just the four-byte PlayerIndex, the same layout as CancelPlayerQueue, so the id
    /// decides which action is meant.
    /// </summary>
    public uint PlayerIndex;

    protected override void ReadPacket(BinaryReader reader)
    {
        PlayerIndex = reader.ReadUInt32();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(PlayerIndex);
    }
}

public sealed class EnterInstance : Packet
{
    public override short Index => (short)ClientPacketIds.EnterInstance;

    /// <summary>
    /// EnterInstance has an empty body and carries no index, unlike the queue packets.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

public sealed class LeaveInstance : Packet
{
    public override short Index => (short)ClientPacketIds.LeaveInstance;

    /// <summary>
    /// LeaveInstance likewise has an empty body, and its id is the whole request.
    /// </summary>
    protected override void ReadPacket(BinaryReader reader)
    {
    }

    protected override void WritePacket(BinaryWriter writer)
    {
    }
}

/// <summary>
/// Joins one team of a match. The parameterless constructor is the one the reading side uses.
/// </summary>
public sealed class JoinTeam : Packet
{
    public override short Index => (short)ClientPacketIds.JoinTeam;

    public Guid MatchID;
    public uint PlayerIndex;
    public GameTeam Team;

    public JoinTeam() { }

    /// <summary>
    /// This sets all three fields, so a sender can build a complete packet in one call that
    /// WritePacket then sends as is.
    /// </summary>
    public JoinTeam(Guid matchId, uint playerIndex, GameTeam team)
    {
        MatchID = matchId;
        PlayerIndex = playerIndex;
        Team = team;
    }

    protected override void ReadPacket(BinaryReader reader)
    {
        // The layout is 16 bytes of MatchID, the four-byte PlayerIndex and Team as one byte, 21
        // bytes in all. A stream shorter than 16 bytes here makes the Guid constructor throw.
        MatchID = new Guid(reader.ReadBytes(16));
        PlayerIndex = reader.ReadUInt32();
        Team = (GameTeam)reader.ReadByte();
    }

    protected override void WritePacket(BinaryWriter writer)
    {
        writer.Write(MatchID.ToByteArray());
        writer.Write(PlayerIndex);
        // Team is cast to a byte, so GameTeam values must fit in 0 to 255.
        writer.Write((byte)Team);
    }
}
