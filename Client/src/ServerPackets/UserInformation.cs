/*
 * What the server tells the client about players. UserInformation is the player's own state sent
 * when the game starts: identity, level, health, experience, the currencies and their weekly caps,
 * kill counts, season and PvP standing, the trade profession, the four item grids (a null slot is
 * an empty one, sent as false), the spells, the paragon allocation and the account switches.
 * PlayerInspect is another player's name, guild, looks, level and equipment for the inspect page.
 * ParagonAttributesMax carries the paragon attribute caps, UpdatePetSystemList the player's pets.
 */
using System.Collections.Generic;
using System.IO;
using Client;

namespace ServerPackets
{
    public sealed class UserInformation : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.UserInformation; } }

        public uint ObjectID;
        /// <summary>
        /// The three strings are written as Name, GuildName, GuildRankName, each length-prefixed.
        /// Their empty defaults keep Write(string) from receiving null.
        /// </summary>
        public string Name = string.Empty, GuildName = string.Empty, GuildRankName = string.Empty;
        public MirClass Class;
        public MirGender Gender;
        /// <summary>
        /// Class, Gender, Hair and WingEffect each take one byte, the two enums through explicit
        /// casts on both sides.
        /// </summary>
        public byte Hair, WingEffect;
        public ushort Level;
        public int HP, MaxHP, MP, MaxMP;
        public long Experience, MaxExperience;
        /// <summary>
        /// These six currencies and the fourteen values declared below them form one block of
        /// twenty four-byte unsigned ints. That block is 80 bytes and sits right after
        /// MaxExperience.
        /// </summary>
        public uint Gold, Credit, Profession, Valor, Honor, Conquest;
        public uint ProfessionWeeklyValue, ProfessionMaxWeeklyValue, ValorPointWeeklyValue, ValorMaxWeeklyValue;
        public uint HonorWeeklyValue, HonorMaxWeeklyValue, ConquestWeeklyValue, ConquestMaxWeeklyValue;
        public uint PlayerKills, Deaths, MonsterKills;
        public uint SeasonLevel, SeasonPercentage, PVPRating;
        public TradeProfessionType TradeProfession;
        public UserItem[] Inventory = new UserItem[0], Equipment = new UserItem[0], QuestInventory = new UserItem[0], ProfessionInventory = new UserItem[0];
        public List<ClientMagic> Magics = new List<ClientMagic>();
        public ParagonInfo Paragon = new ParagonInfo();
        public uint ParagonLevel;
        public ushort ParagonLevelCap;
        public bool ParagonSystemEnabled, PvPExpSystemEnabled, GoldPassSeason, AddedStorage, HasExpandedStorage2, CanDisenchant;

        protected override void ReadPacket(BinaryReader reader)
        {
            ObjectID = reader.ReadUInt32();
            Name = reader.ReadString();
            GuildName = reader.ReadString();
            GuildRankName = reader.ReadString();
            Class = (MirClass)reader.ReadByte();
            Gender = (MirGender)reader.ReadByte();
            Hair = reader.ReadByte();
            WingEffect = reader.ReadByte();
            Level = reader.ReadUInt16();
            HP = reader.ReadInt32();
            MaxHP = reader.ReadInt32();
            MP = reader.ReadInt32();
            MaxMP = reader.ReadInt32();
            Experience = reader.ReadInt64();
            MaxExperience = reader.ReadInt64();
            // The twenty values are read into an array and then handed out by position. Each index
            // here must match that field's place in WritePacket's array literal; for example,
            // values[6] is ProfessionWeeklyValue, the seventh entry written there after Gold
            // through Conquest.
            uint[] values = new uint[20];
            for (int i = 0; i < values.Length; i++) values[i] = reader.ReadUInt32();
            Gold = values[0]; Credit = values[1]; Profession = values[2]; Valor = values[3]; Honor = values[4]; Conquest = values[5];
            ProfessionWeeklyValue = values[6]; ProfessionMaxWeeklyValue = values[7]; ValorPointWeeklyValue = values[8]; ValorMaxWeeklyValue = values[9];
            HonorWeeklyValue = values[10]; HonorMaxWeeklyValue = values[11]; ConquestWeeklyValue = values[12]; ConquestMaxWeeklyValue = values[13];
            PlayerKills = values[14]; Deaths = values[15]; MonsterKills = values[16];
            SeasonLevel = values[17]; SeasonPercentage = values[18]; PVPRating = values[19];
            // TradeProfession follows the counters as one byte. The four item grids come next in a
            // fixed order: Inventory, Equipment, QuestInventory, ProfessionInventory.
            TradeProfession = (TradeProfessionType)reader.ReadByte();
            Inventory = ReadItems(reader);
            Equipment = ReadItems(reader);
            QuestInventory = ReadItems(reader);
            ProfessionInventory = ReadItems(reader);
            // Spells are a count followed by ClientMagic records, appended to Magics, which starts
            // empty.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Magics.Add(new ClientMagic(reader));
            // ParagonInfo reads its own record. ParagonLevel and the 16-bit cap follow it, then
            // six one-byte switches in the same order WritePacket writes them.
            Paragon = new ParagonInfo(reader);
            ParagonLevel = reader.ReadUInt32();
            ParagonLevelCap = reader.ReadUInt16();
            ParagonSystemEnabled = reader.ReadBoolean();
            PvPExpSystemEnabled = reader.ReadBoolean();
            GoldPassSeason = reader.ReadBoolean();
            AddedStorage = reader.ReadBoolean();
            HasExpandedStorage2 = reader.ReadBoolean();
            CanDisenchant = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(ObjectID);
            writer.Write(Name);
            writer.Write(GuildName);
            writer.Write(GuildRankName);
            writer.Write((byte)Class);
            writer.Write((byte)Gender);
            writer.Write(Hair);
            writer.Write(WingEffect);
            writer.Write(Level);
            writer.Write(HP);
            writer.Write(MaxHP);
            writer.Write(MP);
            writer.Write(MaxMP);
            writer.Write(Experience);
            writer.Write(MaxExperience);
            // The array literal fixes the wire order of the twenty counters. It must list them in
            // the same sequence as the indices ReadPacket assigns, or values would land in the
            // wrong fields without any error.
            foreach (uint value in new[] { Gold, Credit, Profession, Valor, Honor, Conquest,
                ProfessionWeeklyValue, ProfessionMaxWeeklyValue, ValorPointWeeklyValue, ValorMaxWeeklyValue,
                HonorWeeklyValue, HonorMaxWeeklyValue, ConquestWeeklyValue, ConquestMaxWeeklyValue,
                PlayerKills, Deaths, MonsterKills, SeasonLevel, SeasonPercentage, PVPRating })
                writer.Write(value);
            writer.Write((byte)TradeProfession);
            WriteItems(writer, Inventory);
            WriteItems(writer, Equipment);
            WriteItems(writer, QuestInventory);
            WriteItems(writer, ProfessionInventory);
            writer.Write(Magics.Count);
            foreach (ClientMagic magic in Magics) magic.Save(writer);
            // Paragon starts as a new ParagonInfo, so Save has an object to call even when nothing
            // was read into it.
            Paragon.Save(writer);
            writer.Write(ParagonLevel);
            writer.Write(ParagonLevelCap);
            writer.Write(ParagonSystemEnabled);
            writer.Write(PvPExpSystemEnabled);
            writer.Write(GoldPassSeason);
            writer.Write(AddedStorage);
            writer.Write(HasExpandedStorage2);
            writer.Write(CanDisenchant);
        }

        /// <summary>An item grid: its length, then per slot a bool and, when true, the item.</summary>
        internal static UserItem[] ReadItems(BinaryReader reader)
        {
            // The length is read as a signed int. A negative length makes the array creation throw
            // OverflowException, and zero gives an empty grid that reads no slot flags.
            UserItem[] items = new UserItem[reader.ReadInt32()];
            for (int i = 0; i < items.Length; i++)
                if (reader.ReadBoolean()) items[i] = new UserItem(reader);
            return items;
        }

        /// <summary>
        /// Writes the layout ReadItems reads: the length, then one presence bool per slot, with the
        /// item only when the slot is filled. The grids default to empty arrays, so an unset grid
        /// writes as a zero length instead of failing on items.Length.
        /// </summary>
        internal static void WriteItems(BinaryWriter writer, UserItem[] items)
        {
            writer.Write(items.Length);
            foreach (UserItem item in items)
            {
                writer.Write(item != null);
                item?.Save(writer);
            }
        }
    }

    public sealed class PlayerInspect : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.PlayerInspect; } }

        public string Name = string.Empty, GuildName = string.Empty, GuildRank = string.Empty;
        public MirClass Class;
        public MirGender Gender;
        public byte Hair;
        public ushort Level;
        public UserItem[] Equipment = new UserItem[0];

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            GuildName = reader.ReadString();
            GuildRank = reader.ReadString();
            Class = (MirClass)reader.ReadByte();
            Gender = (MirGender)reader.ReadByte();
            Hair = reader.ReadByte();
            Level = reader.ReadUInt16();
            // The inspected equipment uses the same grid layout as UserInformation through its
            // internal helper, so empty slots keep their positions.
            Equipment = UserInformation.ReadItems(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(GuildName);
            writer.Write(GuildRank);
            writer.Write((byte)Class);
            writer.Write((byte)Gender);
            writer.Write(Hair);
            writer.Write(Level);
            UserInformation.WriteItems(writer, Equipment);
        }
    }

    public sealed class ParagonAttributesMax : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ParagonAttributesMax; } }

        /// <summary>
        /// The default instance gives WritePacket something to save. ReadPacket replaces it with
        /// one read from the stream.
        /// </summary>
        public AttributesMaxPoints MaxAttributes = new AttributesMaxPoints();

        protected override void ReadPacket(BinaryReader reader)
        {
            MaxAttributes = new AttributesMaxPoints(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            MaxAttributes.Save(writer);
        }
    }

    public sealed class UpdatePetSystemList : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.UpdatePetSystemList; } }

        public List<ClientUserPet> Pets = new List<ClientUserPet>();

        protected override void ReadPacket(BinaryReader reader)
        {
            // The pets are a four-byte count followed by that many ClientUserPet records, each
            // reading its own bytes. Reading appends to Pets.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Pets.Add(new ClientUserPet(reader));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Pets.Count);
            foreach (ClientUserPet pet in Pets) pet.Save(writer);
        }
    }
}
