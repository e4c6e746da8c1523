/*
 * Holds the ascension settings in a flat, fixed-size packet form and converts them to and from an
 * AscensionConfigData object. FromData and ToData copy arrays rather than share them. They flatten
 * or rebuild the nine aura entries as four parallel arrays indexed by aura slot. ReadPacket and
 * WritePacket move every field with no length prefixes, so both sides depend on the counts 12, 6
 * and 9 matching exactly. Change any count in the initializers, both conversions and both
 * serializers together.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class AscensionConfig : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.AscensionConfig; }
        }

        public ushort UnlockLevel;
        public uint DefaultTalentMaxRank;
        /// <summary>
        /// These sizes are fixed wire sizes: ReadPacket reads exactly 12, 6 and 9 entries and never
        /// receives a count.
        /// </summary>
        public uint[] TalentMaxRank = new uint[12];
        public uint[] MilestoneUnlockLevels = new uint[6];
        public string[] MilestoneTitleText = new string[9];

        /// <summary>
        /// The four Aura arrays are parallel, so index i in each describes the same aura slot, from
        /// 0 to 8.
        /// </summary>
        public int[] AuraBaseIndex = new int[9];
        public int[] AuraFrameCount = new int[9];
        public int[] AuraEntryFrameDelayMs = new int[9];
        public string[] AuraDisplayName = new string[9];
        public int AuraIntervalMs;
        public int AuraPlayCount;
        /// <summary>
        /// This is the fallback frame delay: ToData uses it for any aura whose own delay is zero or
        /// negative.
        /// </summary>
        public int AuraFrameDelayMs;
        public int SummonCooldownHours;
        public int ResetCooldownHours;

        /// <summary>
        /// A null argument is replaced by CreateDefaults() before copying, so the packet is built
        /// from those defaults.
        /// </summary>
        public static AscensionConfig FromData(AscensionConfigData data)
        {
            if (data == null) data = AscensionConfigData.CreateDefaults();
            // Scalars are copied and the three top-level arrays are cloned, so later edits to the
            // packet's arrays leave the source data object unchanged. The clones keep the source
            // lengths.
            AscensionConfig config = new AscensionConfig
            {
                UnlockLevel = data.UnlockLevel,
                DefaultTalentMaxRank = data.DefaultTalentMaxRank,
                TalentMaxRank = (uint[])data.TalentMaxRank.Clone(),
                MilestoneUnlockLevels = (uint[])data.MilestoneUnlockLevels.Clone(),
                MilestoneTitleText = (string[])data.MilestoneTitleText.Clone(),
                AuraIntervalMs = data.AuraIntervalMs,
                AuraPlayCount = data.AuraPlayCount,
                AuraFrameDelayMs = data.AuraFrameDelayMs,
                SummonCooldownHours = data.SummonCooldownHours,
                ResetCooldownHours = data.ResetCooldownHours
            };
            // These are fresh aura arrays, so a slot whose source entry is null stays at 0 with a
            // null name, which WritePacket sends as an empty string.
            config.AuraBaseIndex = new int[9];
            config.AuraFrameCount = new int[9];
            config.AuraEntryFrameDelayMs = new int[9];
            config.AuraDisplayName = new string[9];
            for (int i = 0; i < 9; i++)
            {
                AscensionAuraConfigEntry entry = data.Auras[i];
                if (entry == null) continue;
                config.AuraBaseIndex[i] = entry.BaseIndex;
                config.AuraFrameCount[i] = entry.FrameCount;
                config.AuraEntryFrameDelayMs[i] = entry.FrameDelayMs;
                config.AuraDisplayName[i] = entry.DisplayName ?? string.Empty;
            }
            return config;
        }

        /// <summary>
        /// Null arrays, or arrays of the wrong length, are replaced by new zero-filled arrays of
        /// the expected size rather than trimmed or padded. For example, a TalentMaxRank of length
        /// 10 yields twelve zeros.
        /// </summary>
        public AscensionConfigData ToData()
        {
            AscensionConfigData data = new AscensionConfigData
            {
                UnlockLevel = UnlockLevel,
                DefaultTalentMaxRank = DefaultTalentMaxRank,
                TalentMaxRank = TalentMaxRank != null && TalentMaxRank.Length == 12 ? (uint[])TalentMaxRank.Clone() : new uint[12],
                MilestoneUnlockLevels = MilestoneUnlockLevels != null && MilestoneUnlockLevels.Length == 6 ? (uint[])MilestoneUnlockLevels.Clone() : new uint[6],
                MilestoneTitleText = MilestoneTitleText != null && MilestoneTitleText.Length == 9 ? (string[])MilestoneTitleText.Clone() : new string[9],
                AuraIntervalMs = AuraIntervalMs,
                AuraPlayCount = AuraPlayCount,
                AuraFrameDelayMs = AuraFrameDelayMs,
                SummonCooldownHours = SummonCooldownHours,
                ResetCooldownHours = ResetCooldownHours
            };
            data.Auras = new AscensionAuraConfigEntry[9];
            // Each of the nine slots gets a new entry. An entry's delay falls back to
            // AuraFrameDelayMs when its own delay is 0 or less: an own delay of 0 with a fallback
            // of 120 gives 120, while an own delay of 80 stays 80.
            for (int i = 0; i < 9; i++)
                data.Auras[i] = new AscensionAuraConfigEntry
                {
                    BaseIndex = AuraBaseIndex[i],
                    FrameCount = AuraFrameCount[i],
                    FrameDelayMs = AuraEntryFrameDelayMs[i] > 0 ? AuraEntryFrameDelayMs[i] : AuraFrameDelayMs,
                    DisplayName = AuraDisplayName[i] ?? string.Empty
                };
            return data;
        }

        /// <summary>
        /// Every array is replaced by a new one of the fixed size and filled in wire order. The
        /// aura fields arrive interleaved per slot (base index, frame count, delay, name) rather
        /// than one array at a time.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            UnlockLevel = reader.ReadUInt16();
            DefaultTalentMaxRank = reader.ReadUInt32();
            TalentMaxRank = new uint[12];
            for (int i = 0; i < 12; i++) TalentMaxRank[i] = reader.ReadUInt32();
            MilestoneUnlockLevels = new uint[6];
            for (int i = 0; i < 6; i++) MilestoneUnlockLevels[i] = reader.ReadUInt32();
            MilestoneTitleText = new string[9];
            for (int i = 0; i < 9; i++) MilestoneTitleText[i] = reader.ReadString();
            AuraBaseIndex = new int[9];
            AuraFrameCount = new int[9];
            AuraEntryFrameDelayMs = new int[9];
            AuraDisplayName = new string[9];
            for (int i = 0; i < 9; i++)
            {
                AuraBaseIndex[i] = reader.ReadInt32();
                AuraFrameCount[i] = reader.ReadInt32();
                AuraEntryFrameDelayMs[i] = reader.ReadInt32();
                AuraDisplayName[i] = reader.ReadString();
            }
            AuraIntervalMs = reader.ReadInt32();
            AuraPlayCount = reader.ReadInt32();
            AuraFrameDelayMs = reader.ReadInt32();
            SummonCooldownHours = reader.ReadInt32();
            ResetCooldownHours = reader.ReadInt32();
        }

        /// <summary>
        /// This must mirror ReadPacket's order exactly. Null strings are written as empty strings
        /// so the reader still finds a length-prefixed string.
        /// </summary>
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(UnlockLevel);
            writer.Write(DefaultTalentMaxRank);
            for (int i = 0; i < 12; i++) writer.Write(TalentMaxRank[i]);
            for (int i = 0; i < 6; i++) writer.Write(MilestoneUnlockLevels[i]);
            for (int i = 0; i < 9; i++) writer.Write(MilestoneTitleText[i] ?? string.Empty);
            for (int i = 0; i < 9; i++)
            {
                writer.Write(AuraBaseIndex[i]);
                writer.Write(AuraFrameCount[i]);
                writer.Write(AuraEntryFrameDelayMs[i]);
                writer.Write(AuraDisplayName[i] ?? string.Empty);
            }
            writer.Write(AuraIntervalMs);
            writer.Write(AuraPlayCount);
            writer.Write(AuraFrameDelayMs);
            writer.Write(SummonCooldownHours);
            writer.Write(ResetCooldownHours);
        }
    }
}
