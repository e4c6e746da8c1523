/*
 * The player's own character: everything the dialogs read about it, from its stats and bags to
 * its ascension, paragon, titles, pets and instance state. It is made from the user information
 * the server sends when the game starts, and GameScene keeps it up to date from later packets;
 * MapObject.User holds the one user object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using S = ServerPackets;

namespace Client.MirObjects
{
    public class UserObject : PlayerObject
    {
        /// <summary>
        /// Static, so one value is shared by every UserObject rather than held per character;
        /// nothing in this class sets it.
        /// </summary>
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

        /// <summary>
        /// The arrays start empty rather than null, so RefreshStats's loop over Equipment runs zero
        /// times on a user made with the parameterless constructor.
        /// </summary>
        public UserItem[] Inventory = new UserItem[0], Equipment = new UserItem[0], QuestInventory = new UserItem[0], ProfessionInventory = new UserItem[0];
        public int BeltIdx = 7;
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

        /// <summary>
        /// Leaves every field at its initializer: empty item arrays, new lists, BeltIdx 7 and no
        /// pet system type summoned.
        /// </summary>
        public UserObject()
        {
        }

        /// <summary>
        /// Only the fields listed here come from the packet; the stat totals such as MinAC or
        /// Accuracy stay zero until RefreshStats runs. The inventories and Magics are assigned by
        /// reference, so this object and the packet hold the same array and list objects.
        /// </summary>
        public UserObject(S.UserInformation info)
        {
            Id = info.ObjectID;
            Name = info.Name;
            GuildName = info.GuildName;
            GuildRankName = info.GuildRankName;
            Class = info.Class;
            Gender = info.Gender;
            Hair = info.Hair;
            WingEffect = info.WingEffect;
            Level = info.Level;
            HP = info.HP;
            MaxHP = info.MaxHP;
            MP = info.MP;
            MaxMP = info.MaxMP;
            Experience = info.Experience;
            MaxExperience = info.MaxExperience;
            TradeProfession = info.TradeProfession;
            Inventory = info.Inventory;
            Equipment = info.Equipment;
            QuestInventory = info.QuestInventory;
            ProfessionInventory = info.ProfessionInventory;
            Magics = info.Magics;
            Paragon = info.Paragon;
            ParagonLevel = info.ParagonLevel;
            ParagonLevelCap = info.ParagonLevelCap;
            ParagonSystemEnabled = info.ParagonSystemEnabled;
            PvPExpSystemEnabled = info.PvPExpSystemEnabled;
            GoldPassSeason = info.GoldPassSeason;
            AddedStorage = info.AddedStorage;
            HasExpandedStorage2 = info.HasExpandedStorage2;
            CanDisenchant = info.CanDisenchant;
        }

        // Professions: what the autocraft watches to stop when the user moves. This client does
        // not walk the user, so the cell it is on and the cell it heads for are where it stands.
        public Point MapLocation => CurrentLocation;
        /// <summary>
        /// MapLocation and Movement return the same CurrentLocation, so the two never differ.
        /// </summary>
        public Point Movement => CurrentLocation;
        public MirAction CurrentAction;
        public QueuedAction QueuedAction;
        public List<QueuedAction> ActionFeed = new List<QueuedAction>();

        // Professions: whether the trade professions' rules let item be worn in slot.
        public bool CanEquip(UserItem item, int slot)
        {
            // All three rules must pass. Because && stops at the first false, the shard rule and
            // its reads of GameScene.Scene's index lists happen only when the enchanting and
            // jewelcrafting rules both allow the item.
            return ProfessionTradeEnchantingRules.CanEquipSuperEnchantItem(item, Equipment, slot, (byte)TradeProfession)
                && ProfessionTradeJewelCraftingRules.CanEquipJewelCraftItem(item, Equipment, slot, (byte)TradeProfession)
                && ProfessionTradeShardCraftingRules.CanEquipItemWithCustomShard(item, Equipment, slot, MirScenes.GameScene.Scene.ProfessionTradeCraftersShardItemIndexes,
                    MirScenes.GameScene.Scene.ProfessionTradeSuperShardItemIndexes, (byte)TradeProfession);
        }

        // Professions: the stat totals of the worn items with the trade professions' enchant and
        // jewelcraft bonuses and each worn set's bonus tier (GameScene.ItemSets); the set bonuses
        // to health, mana, weights and rates have no total here and are left out.
        public void RefreshStats()
        {
            // Every total starts at zero on each call, so calling RefreshStats twice gives the
            // same result rather than doubling it.
            ushort minAC = 0, maxAC = 0, minMAC = 0, maxMAC = 0, minDC = 0, maxDC = 0, minMC = 0, maxMC = 0, minSC = 0, maxSC = 0, accuracy = 0, agility = 0, bagWeight = 0, wearWeight = 0;
            sbyte aSpeed = 0;
            uint maxHP = 0, maxMP = 0;
            byte holy = 0, power = 0, resilience = 0;
            float expPercent = 0, dropPercent = 0;
            short hpRate = 0;
            Dictionary<ItemSet, int> setPieces = new Dictionary<ItemSet, int>();
            foreach (UserItem item in Equipment)
            {
                // An item whose Info is not bound yet is bound through GameScene.Bind first. If
                // Info is still null afterwards, the next line skips the item, so empty slots and
                // unbound items add nothing.
                if (item != null && item.Info == null) MirScenes.GameScene.Bind(item);
                if (item?.Info == null) continue;
                // AC, MAC and accuracy take only the item's own values. DC, MC and SC add the item
                // info's base value plus the item's own; for example, Info.MinDC 2 and item.MinDC
                // 3 add 5 to minDC.
                minAC += item.MinAc; maxAC += item.MaxAC; minMAC += item.MinMAC; maxMAC += item.MaxMAC; accuracy += item.Accuracy;
                minDC += (ushort)(item.Info.MinDC + item.MinDC); maxDC += (ushort)(item.Info.MaxDC + item.MaxDC);
                minMC += (ushort)(item.Info.MinMC + item.MinMC); maxMC += (ushort)(item.Info.MaxMC + item.MaxMC);
                minSC += (ushort)(item.Info.MinSC + item.MinSC); maxSC += (ushort)(item.Info.MaxSC + item.MaxSC);
                // The running totals are passed by ref after this item's base values are added and
                // before the next item's, so these rules see the sum so far.
                ProfessionTradeEnchantingRules.ApplyEnchantEquipmentStats(item, ref minDC, ref maxDC, ref minMC, ref maxMC, ref minSC, ref maxSC);
                ProfessionTradeJewelCraftingRules.ApplyJewelCraftEquipmentStats(item, ref minDC, ref maxDC, ref minMC, ref maxMC, ref minSC, ref maxSC, ref accuracy, ref agility, ref aSpeed);
                // Counts the worn pieces of each set: the first piece stores 1 and each further
                // piece adds 1. Three worn pieces of one set give a count of 3.
                if (item.Info.Set != ItemSet.None) setPieces[item.Info.Set] = setPieces.TryGetValue(item.Info.Set, out int pieces) ? pieces + 1 : 1;
            }
            foreach (KeyValuePair<ItemSet, int> set in setPieces)
            {
                // A set with no entry in GameScene.ItemSets gives no bonus, however many pieces
                // are worn.
                if (!MirScenes.GameScene.ItemSets.TryGetValue(set.Key, out ItemSetInfo info)) continue;
                // A bonus is applied only when the full piece count is worn. If GetMaxPieces gives
                // 0, no bonus applies at all. If it gives 5, wearing 4 pieces gives nothing, while
                // wearing 5 applies the tier that GetBonusTier(5) returns.
                byte needed = ItemSetHelper.GetMaxPieces(set.Key, info);
                if (needed > 0 && set.Value >= needed)
                    ItemSetHelper.ApplyBonusTier(info, ItemSetHelper.GetBonusTier(set.Value), ref minAC, ref maxAC, ref minMAC, ref maxMAC, ref minDC, ref maxDC, ref minMC, ref maxMC, ref minSC, ref maxSC,
                        ref aSpeed, ref accuracy, ref agility, ref maxHP, ref maxMP, ref holy, ref power, ref resilience, ref expPercent, ref dropPercent, ref hpRate, ref bagWeight, ref wearWeight);
            }
            // Only the stats assigned here are replaced. Fields such as CriticalRate, Luck or
            // MagicResist keep whatever they held before the call.
            MinAC = minAC; MaxAC = maxAC; MinMAC = minMAC; MaxMAC = maxMAC; MinDC = minDC; MaxDC = maxDC; MinMC = minMC; MaxMC = maxMC; MinSC = minSC; MaxSC = maxSC;
            Accuracy = accuracy; Agility = agility; ASpeed = aSpeed; Power = power; Resilience = resilience;
        }

        // Instances: the instance the user is in, null outside one.
        public UserMapInstance CurrentMapInstance;
    }
}
