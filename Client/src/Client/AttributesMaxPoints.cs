/*
 * Carries the per-attribute point caps for talent allocation and the point thresholds that unlock
 * tree spells and the ultimate. The reader constructor and Save exchange twenty unsigned 16-bit
 * values, forty bytes in all, in one fixed order. That order is not the declaration order: luck is
 * declared first but travels sixteenth, after poison resistance.
 */
using System.IO;

namespace Client
{
    public class AttributesMaxPoints
    {
        public ushort MaxLuckPoints;
        public ushort MaxAttackSpeedPoints;
        public ushort MaxCritChancePoints;
        public ushort MaxCritDamagePoints;

        public ushort MaxAttackDamagePoints;
        public ushort MaxHealthPointsPoints;
        public ushort MaxPhysicalDefensePoints;
        public ushort MaxMagicalDefensePoints;

        public ushort MaxHealthIncreaseRatePoints;
        public ushort MaxHealthRecoveryRatePoints;
        public ushort MaxPhysicalDefRatePoints;
        public ushort MaxMagicalDefRatePoints;

        public ushort MaxPoisonAttackPoints;
        public ushort MaxSlowAttackPoints;
        public ushort MaxMagicalResistancePoints;
        public ushort PoisonResistancePoints;

        /// <summary>
        /// These defaults of 50, 100, 120 and 150 hold only for a default-constructed instance; the
        /// reader constructor replaces all four with values from the stream.
        /// </summary>
        public ushort ParagonTreeSpell1Req = 50;
        public ushort ParagonTreeSpell2Req = 100;
        public ushort ParagonTreeSpell3Req = 120;

        public ushort UltimateReq = 150;

        public AttributesMaxPoints()
        {
        }

        /// <summary>
        /// Reads forty bytes, and a stream shorter than that makes the constructor throw partway
        /// through.
        /// </summary>
        public AttributesMaxPoints(BinaryReader reader)
        {
            // Core
            MaxAttackSpeedPoints = reader.ReadUInt16();
            MaxCritChancePoints = reader.ReadUInt16();
            MaxCritDamagePoints = reader.ReadUInt16();

            // Offense
            MaxAttackDamagePoints = reader.ReadUInt16();
            MaxHealthPointsPoints = reader.ReadUInt16();
            MaxPhysicalDefensePoints = reader.ReadUInt16();
            MaxMagicalDefensePoints = reader.ReadUInt16();

            // Defense
            MaxHealthIncreaseRatePoints = reader.ReadUInt16();
            MaxHealthRecoveryRatePoints = reader.ReadUInt16();
            MaxPhysicalDefRatePoints = reader.ReadUInt16();
            MaxMagicalDefRatePoints = reader.ReadUInt16();

            // Utility
            MaxPoisonAttackPoints = reader.ReadUInt16();
            MaxSlowAttackPoints = reader.ReadUInt16();
            MaxMagicalResistancePoints = reader.ReadUInt16();
            PoisonResistancePoints = reader.ReadUInt16();
            MaxLuckPoints = reader.ReadUInt16();

            // Paragon Points Req for tree spell tier
            ParagonTreeSpell1Req = reader.ReadUInt16();
            ParagonTreeSpell2Req = reader.ReadUInt16();
            ParagonTreeSpell3Req = reader.ReadUInt16();

            UltimateReq = reader.ReadUInt16();
        }

        /// <summary>
        /// Writes the same forty bytes in the order the reader constructor consumes them; a new
        /// field has to be added at the same position in both.
        /// </summary>
        public void Save(System.IO.BinaryWriter writer)
        {
            writer.Write(MaxAttackSpeedPoints);
            writer.Write(MaxCritChancePoints);
            writer.Write(MaxCritDamagePoints);
            writer.Write(MaxAttackDamagePoints);
            writer.Write(MaxHealthPointsPoints);
            writer.Write(MaxPhysicalDefensePoints);
            writer.Write(MaxMagicalDefensePoints);
            writer.Write(MaxHealthIncreaseRatePoints);
            writer.Write(MaxHealthRecoveryRatePoints);
            writer.Write(MaxPhysicalDefRatePoints);
            writer.Write(MaxMagicalDefRatePoints);
            writer.Write(MaxPoisonAttackPoints);
            writer.Write(MaxSlowAttackPoints);
            writer.Write(MaxMagicalResistancePoints);
            writer.Write(PoisonResistancePoints);
            writer.Write(MaxLuckPoints);
            writer.Write(ParagonTreeSpell1Req);
            writer.Write(ParagonTreeSpell2Req);
            writer.Write(ParagonTreeSpell3Req);
            writer.Write(UltimateReq);
        }

    }
}
