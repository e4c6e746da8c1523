/*
 * Carries dungeon-instance team lists: one message opens an instance with its index, expiry,
 * teams, name, type and difficulty, and the other resends only the teams. Both encode teams as a
 * 32-bit count followed by each team's own record, so reading must follow the writing order
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ServerPackets
{
    public sealed class InstanceStart : Packet
    {
        public override short Index => 651;
        public string Name { get; set; }
        public InstanceType Type { get; set; }
        public InstanceDifficulty Difficulty { get; set; }
        public List<InstanceTeam> Teams { get; set; }
        public int InstanceIndex { get; set; }
        public int ExpireAfterMins { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            InstanceIndex = reader.ReadInt32();
            ExpireAfterMins = reader.ReadInt32();

            // A zero count yields an empty list, not null; with two teams the stream holds 2 and
            // then two InstanceTeam records.
            int teamCount = reader.ReadInt32();
            Teams = new List<InstanceTeam>();
            for (int i = 0; i < teamCount; i++)
            {
                Teams.Add(new InstanceTeam(reader));
            }
            Name = reader.ReadString();
            // Each enum travels as one signed byte, so its values must lie between -128 and 127 to
            // survive the round trip.
            Type = (InstanceType)reader.ReadSByte();
            Difficulty = (InstanceDifficulty)reader.ReadSByte();

        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(InstanceIndex);
            writer.Write(ExpireAfterMins);

            // Teams must be non-null here, and so must Name, since BinaryWriter rejects null
            // strings.
            writer.Write(Teams.Count);
            foreach (var team in Teams)
            {
                team.Save(writer);
            }
            writer.Write(Name);
            writer.Write((sbyte)Type);
            writer.Write((sbyte)Difficulty);
        }
    }

    public sealed class InstanceBoardUpdate : Packet
    {
        public override short Index => 652;
        public List<InstanceTeam> Teams { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            int teamCount = reader.ReadInt32();
            Teams = new List<InstanceTeam>();
            for (int i = 0; i < teamCount; i++)
            {
                Teams.Add(new InstanceTeam(reader));
            }
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Teams.Count);
            foreach (var team in Teams)
            {
                team.Save(writer);
            }
        }
    }

}
