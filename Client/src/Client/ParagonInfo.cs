/*
 * Tracks one player's talent-point allocation: experience, the selected tree and tier spells, four
 * pools of available points and sixteen spent-point fields in four groups. Computed properties add
 * each group of four into a display total. The reader constructor and Save share one fixed layout,
 * except that the last flag is read only for certain customVersion values.
 */
using System.Linq;
using System.IO;

namespace Client
{
    public class ParagonInfo
    {
        #region Totals Display
        /// <summary>
        /// Each total adds four ushort values as int, so it cannot overflow, since the largest
        /// possible total is 4 × 65535 = 262140; for example Luck 5, AttackSpeed 3, CritChance 0
        /// and CritDamage 2 give a core total of 10.
        /// </summary>
        public int CoreTotalSpent { get { return Luck + AttackSpeed + CritChance + CritDamage; } }
        public int OffenseTotalSpent { get { return AttackDamage + HealthPoints + PhysicalDefense + MagicalDefense; } }
        public int DefenseTotalSpent { get { return HealthRecoveryRate + PhysicalDefRate + MagicalDefRate + HealthIncreaseRate; } }
        public int UtilityTotalSpent { get { return PoisonAttack + SlowAttack + MagicalResistance + PoisonResistance; } }
        #endregion
        /// <summary>
        /// ParagonExperience is not part of the stream; neither the constructor nor Save touches
        /// it, so it holds only what in-memory code assigns.
        /// </summary>
        public long ParagonExperience = 0;
        public byte LastDistributionTree = 0; // last talent the player selected on from core/offense/utility etc
        public ParagonTalentTreeType SelectedParagonTalentTree = 0; //chosen talent tree.
        public bool SelectedTalentTierSpell1 = false;
        public bool SelectedTalentTierSpell2 = false;
        public bool SelectedTalentTierSpell3 = false;

        public bool UltimateSelected = false;
        public bool Ultimate2Selected = false;

        // Avalible Points for Distribution
        public ushort CoreAvailablePoints = 0;
        public ushort Luck = 0;
        public ushort AttackSpeed = 0;
        public ushort CritChance = 0;
        public ushort CritDamage = 0;
        public ushort OffenseAvailablePoints = 0;
        public ushort AttackDamage = 0;
        public ushort HealthPoints = 0;
        public ushort PhysicalDefense = 0;
        public ushort MagicalDefense = 0;
        public ushort DefenseAvailablePoints = 0;
        public ushort HealthIncreaseRate = 0;
        public ushort HealthRecoveryRate = 0;
        public ushort PhysicalDefRate = 0;
        public ushort MagicalDefRate = 0;
        public ushort UtilityAvailablePoints = 0;
        public ushort PoisonAttack = 0;
        public ushort SlowAttack = 0;
        public ushort MagicalResistance = 0;
        public ushort PoisonResistance = 0;
        /// <summary>
        /// PlayerIndex is declared last but is the first value in the stream.
        /// </summary>
        public int PlayerIndex = 0;
        public ParagonInfo()
        {
        }

        /// <summary>
        /// customVersion 0, the default, or any value of 199 or more reads the trailing
        /// Ultimate2Selected byte, 51 bytes in all. Any other value stops after UltimateSelected at
        /// 50 bytes and leaves Ultimate2Selected false; for example, 150 reads 50 bytes.
        /// </summary>
        public ParagonInfo(BinaryReader reader, int customVersion = 0)
        {
            PlayerIndex = reader.ReadInt32();
            LastDistributionTree = reader.ReadByte(); // what talleay the player was last on
            // The available-point pools are read in the order utility, defence, core, offense,
            // which differs from the order their fields are declared in.
            UtilityAvailablePoints = reader.ReadUInt16();
            DefenseAvailablePoints = reader.ReadUInt16();
            CoreAvailablePoints = reader.ReadUInt16();
            OffenseAvailablePoints = reader.ReadUInt16();
            AttackDamage = reader.ReadUInt16();
            HealthPoints = reader.ReadUInt16();
            PhysicalDefense = reader.ReadUInt16();
            MagicalDefense = reader.ReadUInt16();
            Luck = reader.ReadUInt16();
            AttackSpeed = reader.ReadUInt16();
            CritChance = reader.ReadUInt16();
            CritDamage = reader.ReadUInt16();
            HealthIncreaseRate = reader.ReadUInt16();
            HealthRecoveryRate = reader.ReadUInt16();
            PhysicalDefRate = reader.ReadUInt16();
            MagicalDefRate = reader.ReadUInt16();
            PoisonAttack = reader.ReadUInt16();
            SlowAttack = reader.ReadUInt16();
            MagicalResistance = reader.ReadUInt16();
            PoisonResistance = reader.ReadUInt16();
            SelectedParagonTalentTree = (ParagonTalentTreeType)reader.ReadByte(); // players talent tree
            SelectedTalentTierSpell1 = reader.ReadBoolean();
            SelectedTalentTierSpell2 = reader.ReadBoolean();
            SelectedTalentTierSpell3 = reader.ReadBoolean();
            UltimateSelected = reader.ReadBoolean();
            if (customVersion == 0 || customVersion >= 199)
            {
                Ultimate2Selected = reader.ReadBoolean();
            }
        }

        /// <summary>
        /// Always writes Ultimate2Selected, giving the 51-byte layout, which a reader consumes in
        /// full only with customVersion 0 or at least 199.
        /// </summary>
        public void Save(System.IO.BinaryWriter writer)
        {

            writer.Write(this.PlayerIndex);
            writer.Write(this.LastDistributionTree); // what talleay the player was last on
            writer.Write(this.UtilityAvailablePoints);
            writer.Write(this.DefenseAvailablePoints);
            writer.Write(this.CoreAvailablePoints);
            writer.Write(this.OffenseAvailablePoints);
            writer.Write(this.AttackDamage);
            writer.Write(this.HealthPoints);
            writer.Write(this.PhysicalDefense);
            writer.Write(this.MagicalDefense);
            writer.Write(this.Luck);
            writer.Write(this.AttackSpeed);
            writer.Write(this.CritChance);
            writer.Write(this.CritDamage);
            writer.Write(this.HealthIncreaseRate);
            writer.Write(this.HealthRecoveryRate);
            writer.Write(this.PhysicalDefRate);
            writer.Write(this.MagicalDefRate);
            writer.Write(this.PoisonAttack);
            writer.Write(this.SlowAttack);
            writer.Write(this.MagicalResistance);
            writer.Write(this.PoisonResistance);
            writer.Write((byte)this.SelectedParagonTalentTree); // players talent tree
            writer.Write(this.SelectedTalentTierSpell1);
            writer.Write(this.SelectedTalentTierSpell2);
            writer.Write(this.SelectedTalentTierSpell3);
            writer.Write(this.UltimateSelected);
            writer.Write(this.Ultimate2Selected);
        }
    }
}
