/*
 * The player's own character: everything the dialogs read about it, from its stats and bags to
 * its ascension, paragon, titles, pets and instance state. GameScene fills it from the server's
 * packets; MapObject.User holds the one user object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Client.MirObjects
{
    public class UserObject : PlayerObject
    {
        public static ushort AscensionUnlockLevel;

        public uint Id;
        public byte Hair, WingEffect;
        public string GuildName = string.Empty, GuildRankName = string.Empty;
        public Point CurrentLocation;

        public int HP, MaxHP, MP, MaxMP;
        public long HealthTime, ManaTime;
        public long Experience, MaxExperience;
        public int CurrentBagWeight, MaxBagWeight, CurrentWearWeight, MaxWearWeight, CurrentHandWeight, MaxHandWeight;
        public int MinAC, MaxAC, MinMAC, MaxMAC, MinDC, MaxDC, MinMC, MaxMC, MinSC, MaxSC;
        public int CriticalRate, CriticalDamage, ASpeed, Accuracy, Agility, Luck, HpDrainRate, Reflect;
        public int MagicResist, PoisonResist, HealthRecovery, SpellRecovery, PoisonRecovery, Freezing, PoisonAttack, Power, Resilience;
        public int ExpIncAmount, ExpIncPercent, DropGoldIncPercent, DropRateIncPercent;

        public UserItem[] Inventory = new UserItem[0], QuestInventory = new UserItem[0], ProfessionInventory = new UserItem[0];
        public int BeltIdx;
        public bool CanDisenchant, AddedStorage, HasExpandedStorage2;
        public List<ClientMagic> Magics = new List<ClientMagic>();
        public TradeProfessionType TradeProfession;
        public bool InSafeZone;

        public uint AscensionLevel, AscensionPoints;
        public long AscensionExperience, AscensionMaxExperience, AscensionSummonEndTime;
        public uint[] AscensionTalentRanks = new uint[12];
        public byte AscensionMilestonesClaimed;
        public DateTime LastAscensionResetTime, LastAscensionRepairSummonTime, LastAscensionPotionSummonTime;

        public ParagonInfo Paragon = new ParagonInfo();
        public AttributesMaxPoints ParagonMaxAttributes;
        public uint ParagonLevel;
        public ushort ParagonLevelCap;
        public bool ParagonSystemEnabled;
        public int UltimatePercentage;

        public List<byte> UnlockedTitles = new List<byte>();
        public byte TitleIndex;

        public List<ClientUserPet> PetSystemPets = new List<ClientUserPet>();
        public bool PetSystemSummoned;
        public PetSystemType SummonedPetSystemType = PetSystemType.None;

        public bool GoldPassSeason, PvPExpSystemEnabled;
        public DateTime DateForNextPvPOptIn;
        public bool InQueue;
        public DateTime ExitInstanceTimer, EnterInstanceTimer;
    }
}
