/*
 * Carries a player's ascension progress: level, current and maximum experience, points, talent
 * ranks, the reset and summon timestamps, the claimed-milestones byte and the aura byte. Unlike
 * the fixed arrays in AscensionConfig, the talent ranks are sent with an Int32 count prefix, so
 * their length can vary. Read and write follow the same field order.
 */
using ClientPackets;
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class AscensionUpdate : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.AscensionUpdate; }
        }

        public uint AscensionLevel;
        public long AscensionExperience, AscensionMaxExperience;
        public uint AscensionPoints;
        /// <summary>
        /// On read, these initial 12 entries are replaced by an array of whatever count arrives.
        /// </summary>
        public uint[] TalentRanks = new uint[12];
        public DateTime LastAscensionResetTime = DateTime.MinValue;
        public byte AscensionMilestonesClaimed = 0;
        public DateTime LastAscensionRepairSummonTime = DateTime.MinValue;
        public DateTime LastAscensionPotionSummonTime = DateTime.MinValue;
        public byte AscensionAura = 0;

        protected override void ReadPacket(BinaryReader reader)
        {
            AscensionLevel = reader.ReadUInt32();
            AscensionExperience = reader.ReadInt64();
            AscensionMaxExperience = reader.ReadInt64();
            AscensionPoints = reader.ReadUInt32();
            // A count of 0 yields an empty array, not null. A negative count makes the array
            // allocation throw.
            int rankCount = reader.ReadInt32();
            TalentRanks = new uint[rankCount];
            for (int i = 0; i < rankCount; i++) TalentRanks[i] = reader.ReadUInt32();
            // The timestamps travel as 64-bit ToBinary values, which encode the DateTime Kind
            // along with the ticks. The field default is DateTime.MinValue.
            LastAscensionResetTime = DateTime.FromBinary(reader.ReadInt64());
            AscensionMilestonesClaimed = reader.ReadByte();
            LastAscensionRepairSummonTime = DateTime.FromBinary(reader.ReadInt64());
            LastAscensionPotionSummonTime = DateTime.FromBinary(reader.ReadInt64());
            AscensionAura = reader.ReadByte();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(AscensionLevel);
            writer.Write(AscensionExperience);
            writer.Write(AscensionMaxExperience);
            writer.Write(AscensionPoints);
            // A null TalentRanks is sent as a count of 0, which the reader turns into an empty
            // array.
            int rankCount = TalentRanks == null ? 0 : TalentRanks.Length;
            writer.Write(rankCount);
            for (int i = 0; i < rankCount; i++) writer.Write(TalentRanks[i]);
            writer.Write(LastAscensionResetTime.ToBinary());
            writer.Write(AscensionMilestonesClaimed);
            writer.Write(LastAscensionRepairSummonTime.ToBinary());
            writer.Write(LastAscensionPotionSummonTime.ToBinary());
            writer.Write(AscensionAura);
        }
    }
}
