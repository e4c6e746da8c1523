/*
 * Serializes fixed-layout server messages for respawn timers, item refining, use, drop and split,
 * trade-window moves, social requests and crafting-profession trades. Every class pairs a
 * ReadPacket with a WritePacket that must handle the same fields in the same order and width,
 * because nothing in the stream marks where a field ends except its type. Optional objects are
 * preceded by a bool presence flag, and integer lists by a 32-bit count, so the reader knows how
 * much to consume. Only RetrieveTradeItem accepts a shorter stream, by treating its trailing byte
 * as optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ServerPackets
{
    /// <summary>
    /// Sends a remaining respawn wait as two 32-bit integers, Seconds first and then Minutes, eight
    /// bytes in total; both default to zero.
    /// </summary>
    public sealed class RespawnTime : Packet
    {
        public override short Index => 621;
        public int Seconds = 0;
        public int Minutes = 0;

        protected override void ReadPacket(BinaryReader reader)
        {
            Seconds = reader.ReadInt32();
            Minutes = reader.ReadInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(this.Seconds);
            writer.Write(this.Minutes);
        }
    }
    /// <summary>
    /// Carries no fields, and both methods leave the stream untouched.
    /// </summary>
    public sealed class RespawnTimeRemoval : Packet
    {
        public override short Index => 622;

        protected override void ReadPacket(BinaryReader reader)
        {
        }
        protected override void WritePacket(BinaryWriter writer)
        {
        }
    }


    /// <summary>
    /// Names one item by its 64-bit unique ID, eight bytes on the wire.
    /// </summary>
    public sealed class RefineItem : Packet
    {
        public override short Index
        {
            get { return 74; }
        }

        public ulong UniqueID;

        protected override void ReadPacket(BinaryReader reader)
        {
            UniqueID = reader.ReadUInt64();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(UniqueID);
        }
    }

    /// <summary>
    /// Reports the result of moving an item into a trade slot. Layout: From and To (4 bytes each),
    /// Success and DepositSingle (1 byte each), RemainingCount (4 bytes), GridFrom (1 byte), then
    /// an optional item.
    /// </summary>
    public sealed class DepositTradeItem : Packet
    {
        public override short Index
        {
            get { return 75; }
        }

        public int From, To;
        public bool Success;
        public bool DepositSingle;
        public uint RemainingCount;
        /// <summary>
        /// Defaults to Inventory, so a sender that never sets it reports that grid; it travels as a
        /// byte, so the enum value must fit in 0 to 255.
        /// </summary>
        public MirGridType GridFrom = MirGridType.Inventory;
        public UserItem TradeItem;



        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();
            DepositSingle = reader.ReadBoolean();
            RemainingCount = reader.ReadUInt32();
            GridFrom = (MirGridType)reader.ReadByte();
            // The bool written ahead of the item says whether one follows; when it is false,
            // TradeItem keeps its default of null and no further bytes are read.
            if (reader.ReadBoolean()) this.TradeItem = new UserItem(reader, int.MaxValue, int.MaxValue);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(Success);
            writer.Write(DepositSingle);
            writer.Write(RemainingCount);
            writer.Write((byte)GridFrom);
            // Writing the presence flag first lets a null TradeItem cost one byte instead of
            // reaching Save.
            writer.Write(this.TradeItem != null);
            if (this.TradeItem != null) this.TradeItem.Save(writer);
        }
    }
    public sealed class RetrieveTradeItem : Packet
    {
        public override short Index
        {
            get { return 76; }
        }

        public int From, To;
        public bool Success;
        /// <summary>
        /// Defaults to Trade, which is also the value kept when a received message ends before this
        /// field.
        /// </summary>
        public MirGridType GridFrom = MirGridType.Trade;

        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();
            // Reads GridFrom only if at least one byte remains in the underlying stream. Example:
            // a body of From, To and Success is 9 bytes; with the position at 9 and the length at
            // 9 the difference is 0, so the byte is skipped and GridFrom stays Trade. The check
            // needs a stream that reports Length, and it measures the whole stream rather than
            // this message alone.
            if (reader.BaseStream.Length - reader.BaseStream.Position >= 1) GridFrom = (MirGridType)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(Success);
            // The writer always emits GridFrom, so messages produced here take the longer 10-byte
            // form.
            writer.Write((byte)GridFrom);
        }
    }


    public sealed class SplitItem : Packet
    {
        public override short Index
        {
            get { return 69; }
        }

        public UserItem Item;
        public MirGridType Grid;

        protected override void ReadPacket(BinaryReader reader)
        {
            // The item is optional and comes first; Grid is read after it either way, so the
            // presence flag must be honoured for the grid byte to line up.
            if (reader.ReadBoolean()) Item = new UserItem(reader, int.MaxValue, int.MaxValue);
            Grid = (MirGridType)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Item != null);
            if (Item != null) Item.Save(writer);
            writer.Write((byte)Grid);
        }
    }

    public sealed class UseItem : Packet
    {
        public override short Index
        {
            get { return 77; }
        }

        public ulong UniqueID;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            UniqueID = reader.ReadUInt64();
            Success = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Nine bytes in all: the 8-byte ID, then a 1-byte success flag.
            writer.Write(UniqueID);
            writer.Write(Success);
        }
    }

    public sealed class DropItem : Packet
    {
        public override short Index
        {
            get { return 78; }
        }

        public ulong UniqueID;
        public uint Count;
        public bool Success;

        protected override void ReadPacket(BinaryReader reader)
        {
            UniqueID = reader.ReadUInt64();
            // Count is unsigned, from 0 to 4294967295, and sits between the ID and the flag,
            // giving 13 bytes in all.
            Count = reader.ReadUInt32();
            Success = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(UniqueID);
            writer.Write(Count);
            writer.Write(Success);
        }
    }

    public sealed class MarriageRequest : Packet
    {
        public override short Index
        {
            get { return 354; }
        }

        public string Name;
        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }
        /// <summary>
        /// BinaryWriter stores the string as a 7-bit-encoded length prefix followed by UTF-8 bytes,
        /// so ReadString recovers it without a separate length field; a null Name throws here.
        /// </summary>
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }
    /// <summary>
    /// Same single-string layout as MarriageRequest.
    /// </summary>
    public sealed class DivorceRequest : Packet
    {
        public override short Index
        {
            get { return 355; }
        }

        public string Name;
        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }
    public sealed class MentorRequest : Packet
    {
        public override short Index
        {
            get { return 356; }
        }

        public string Name;
        /// <summary>
        /// Level is written as an unsigned 16-bit value after the name, so it ranges from 0 to
        /// 65535.
        /// </summary>
        public ushort Level;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            Level = reader.ReadUInt16();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(Level);
        }
    }
    public sealed class TradeRequest : Packet
    {
        public override short Index
        {
            get { return 357; }
        }

        public string Name;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }
    /// <summary>
    /// Body identical to TradeRequest: one length-prefixed Name.
    /// </summary>
    public sealed class TradeAccept : Packet
    {
        public override short Index
        {
            get { return 358; }
        }

        public string Name;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
        }
    }

    public sealed class ProfessionTradeRequest : Packet
    {
        public override short Index
        {
            get { return 720; }
        }

        public string Name;
        /// <summary>
        /// ProfessionType is a raw byte rather than an enum, so any value from 0 to 255 passes
        /// through unchecked.
        /// </summary>
        public byte ProfessionType;

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            ProfessionType = reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(ProfessionType);
        }
    }

    /// <summary>
    /// Describes an accepted profession trade: two names, the profession byte and the initiator
    /// flag, then six integer lists, each sent as a 32-bit count followed by that many 32-bit
    /// values.
    /// </summary>
    public sealed class ProfessionTradeAccept : Packet
    {
        public override short Index
        {
            get { return 721; }
        }

        public string Name;
        public string InitiatorName;
        public byte ProfessionType;
        public bool IsInitiator;
        /// <summary>
        /// The lists start empty, so a newly built message writes six zero counts without any
        /// setup.
        /// </summary>
        public List<int> FlatBonusItemIndexes = new List<int>();
        public List<int> TierItemIndexes = new List<int>();
        public List<int> RemoveEnchantItemIndexes = new List<int>();
        public List<int> RemoveJewelCraftItemIndexes = new List<int>();
        public List<int> RemoveShardCraftItemIndexes = new List<int>();
        public List<int> CraftersShardItemIndexes = new List<int>();

        protected override void ReadPacket(BinaryReader reader)
        {
            Name = reader.ReadString();
            InitiatorName = reader.ReadString();
            ProfessionType = reader.ReadByte();
            IsInitiator = reader.ReadBoolean();

            // Each list is rebuilt before filling, so reading replaces whatever the fields held; a
            // zero or negative count leaves it empty, since the loop then never runs.
            FlatBonusItemIndexes = new List<int>();
            int flatCount = reader.ReadInt32();
            for (int i = 0; i < flatCount; i++) FlatBonusItemIndexes.Add(reader.ReadInt32());

            TierItemIndexes = new List<int>();
            int tierCount = reader.ReadInt32();
            for (int i = 0; i < tierCount; i++) TierItemIndexes.Add(reader.ReadInt32());

            RemoveEnchantItemIndexes = new List<int>();
            int removeEnchantCount = reader.ReadInt32();
            for (int i = 0; i < removeEnchantCount; i++) RemoveEnchantItemIndexes.Add(reader.ReadInt32());

            RemoveJewelCraftItemIndexes = new List<int>();
            int removeJewelCraftCount = reader.ReadInt32();
            for (int i = 0; i < removeJewelCraftCount; i++) RemoveJewelCraftItemIndexes.Add(reader.ReadInt32());

            RemoveShardCraftItemIndexes = new List<int>();
            int removeShardCraftCount = reader.ReadInt32();
            for (int i = 0; i < removeShardCraftCount; i++) RemoveShardCraftItemIndexes.Add(reader.ReadInt32());

            CraftersShardItemIndexes = new List<int>();
            int craftersShardCount = reader.ReadInt32();
            for (int i = 0; i < craftersShardCount; i++) CraftersShardItemIndexes.Add(reader.ReadInt32());
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // The names have no null guard, unlike the lists, so both must be set before writing.
            writer.Write(Name);
            writer.Write(InitiatorName);
            writer.Write(ProfessionType);
            writer.Write(IsInitiator);

            // A null list is replaced with an empty one before writing, so the packet's own field
            // changes as a side effect and the reader sees a count of 0. Example:
            // FlatBonusItemIndexes of [3, 7] writes 2, 3, 7, twelve bytes; an empty list writes
            // only the 4-byte 0.
            if (FlatBonusItemIndexes == null) FlatBonusItemIndexes = new List<int>();
            writer.Write(FlatBonusItemIndexes.Count);
            foreach (int itemIndex in FlatBonusItemIndexes) writer.Write(itemIndex);

            // The same null-to-empty rule applies to each remaining list, in the order
            // TierItemIndexes, RemoveEnchant, RemoveJewelCraft, RemoveShardCraft and
            // CraftersShard, matching the read order.
            if (TierItemIndexes == null) TierItemIndexes = new List<int>();
            writer.Write(TierItemIndexes.Count);
            foreach (int itemIndex in TierItemIndexes) writer.Write(itemIndex);

            if (RemoveEnchantItemIndexes == null) RemoveEnchantItemIndexes = new List<int>();
            writer.Write(RemoveEnchantItemIndexes.Count);
            foreach (int itemIndex in RemoveEnchantItemIndexes) writer.Write(itemIndex);

            if (RemoveJewelCraftItemIndexes == null) RemoveJewelCraftItemIndexes = new List<int>();
            writer.Write(RemoveJewelCraftItemIndexes.Count);
            foreach (int itemIndex in RemoveJewelCraftItemIndexes) writer.Write(itemIndex);

            if (RemoveShardCraftItemIndexes == null) RemoveShardCraftItemIndexes = new List<int>();
            writer.Write(RemoveShardCraftItemIndexes.Count);
            foreach (int itemIndex in RemoveShardCraftItemIndexes) writer.Write(itemIndex);

            if (CraftersShardItemIndexes == null) CraftersShardItemIndexes = new List<int>();
            writer.Write(CraftersShardItemIndexes.Count);
            foreach (int itemIndex in CraftersShardItemIndexes) writer.Write(itemIndex);
        }
    }

    /// <summary>
    /// Reports the current state of a profession trade in a fixed order: phase, initiator details,
    /// weapon and upgrade data, success chance, a 64-bit gold cost, refine flags and error text,
    /// two count-prefixed index lists, and then the enchant tier bounds and the selection and
    /// removal flags.
    /// </summary>
    public sealed class ProfessionTradeStatus : Packet
    {
        public override short Index
        {
            get { return 722; }
        }

        public byte Phase;
        public bool IsInitiator;
        public string InitiatorName;
        public byte ProfessionType;
        public string WeaponName;
        public byte UpgradeStat;
        /// <summary>
        /// SuccessChance is a signed 32-bit value; the code places no range on it.
        /// </summary>
        public int SuccessChance;
        public ulong GoldCost;
        public bool CanRefine;
        public bool CanCollect;
        public string RefineError;
        public List<int> FlatBonusItemIndexes = new List<int>();
        public List<int> TierItemIndexes = new List<int>();
        public byte EnchantTierMin;
        public byte EnchantTierMax;
        public bool PromptEnchantStatSelection;
        public bool IsRemoveEnchantTrade;
        public bool PromptJewelCraftStatSelection;
        public byte JewelCraftItemCategory;
        public bool IsRemoveJewelCraftTrade;
        public bool PromptShardCraftStatSelection;
        public bool IsRemoveShardCraftTrade;

        protected override void ReadPacket(BinaryReader reader)
        {
            Phase = reader.ReadByte();
            IsInitiator = reader.ReadBoolean();
            InitiatorName = reader.ReadString();
            ProfessionType = reader.ReadByte();
            WeaponName = reader.ReadString();
            UpgradeStat = reader.ReadByte();
            SuccessChance = reader.ReadInt32();
            GoldCost = reader.ReadUInt64();
            CanRefine = reader.ReadBoolean();
            CanCollect = reader.ReadBoolean();
            // RefineError is read unconditionally, so the writer must supply a non-null string
            // whenever it sends this message.
            RefineError = reader.ReadString();

            FlatBonusItemIndexes = new List<int>();
            int flatCount = reader.ReadInt32();
            for (int i = 0; i < flatCount; i++) FlatBonusItemIndexes.Add(reader.ReadInt32());

            TierItemIndexes = new List<int>();
            int tierCount = reader.ReadInt32();
            for (int i = 0; i < tierCount; i++) TierItemIndexes.Add(reader.ReadInt32());

            // The trailing single-byte fields follow the lists, so a miscounted list would shift
            // every one of them.
            EnchantTierMin = reader.ReadByte();
            EnchantTierMax = reader.ReadByte();
            PromptEnchantStatSelection = reader.ReadBoolean();
            IsRemoveEnchantTrade = reader.ReadBoolean();
            PromptJewelCraftStatSelection = reader.ReadBoolean();
            this.JewelCraftItemCategory = reader.ReadByte();
            IsRemoveJewelCraftTrade = reader.ReadBoolean();
            PromptShardCraftStatSelection = reader.ReadBoolean();
            IsRemoveShardCraftTrade = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Phase);
            writer.Write(IsInitiator);
            // InitiatorName, WeaponName and RefineError get no null guard, unlike the two lists
            // below, so all three must be set before writing.
            writer.Write(InitiatorName);
            writer.Write(ProfessionType);
            writer.Write(WeaponName);
            writer.Write(UpgradeStat);
            writer.Write(SuccessChance);
            writer.Write(GoldCost);
            writer.Write(CanRefine);
            writer.Write(CanCollect);
            writer.Write(RefineError);

            // Same null-to-empty replacement as in ProfessionTradeAccept, so writing can change
            // these fields.
            if (FlatBonusItemIndexes == null) FlatBonusItemIndexes = new List<int>();
            writer.Write(FlatBonusItemIndexes.Count);
            foreach (int itemIndex in FlatBonusItemIndexes) writer.Write(itemIndex);

            if (TierItemIndexes == null) TierItemIndexes = new List<int>();
            writer.Write(TierItemIndexes.Count);
            foreach (int itemIndex in TierItemIndexes) writer.Write(itemIndex);

            writer.Write(EnchantTierMin);
            writer.Write(EnchantTierMax);
            writer.Write(PromptEnchantStatSelection);
            writer.Write(IsRemoveEnchantTrade);
            writer.Write(PromptJewelCraftStatSelection);
            writer.Write(this.JewelCraftItemCategory);
            writer.Write(IsRemoveJewelCraftTrade);
            writer.Write(PromptShardCraftStatSelection);
            writer.Write(IsRemoveShardCraftTrade);
        }
    }

    /// <summary>
    /// Opens self-refining for one profession with eight count-prefixed index lists. Their order
    /// differs from ProfessionTradeAccept, where CraftersShardItemIndexes comes last and the
    /// removal lists appear in another sequence, so the two bodies cannot be parsed with a shared
    /// routine.
    /// </summary>
    public sealed class ProfessionSelfRefineOpen : Packet
    {
        public override short Index
        {
            get { return 723; }
        }

        public byte ProfessionType;
        public List<int> FlatBonusItemIndexes = new List<int>();
        public List<int> TierItemIndexes = new List<int>();
        public List<int> CraftersShardItemIndexes = new List<int>();
        public List<int> SuperShardItemIndexes = new List<int>();
        public List<int> RemoveShardCraftItemIndexes = new List<int>();
        public List<int> RemoveJewelCraftItemIndexes = new List<int>();
        public List<int> RemoveEnchantItemIndexes = new List<int>();
        public List<int> SpecialEnchantTierItemIndexes = new List<int>();

        protected override void ReadPacket(BinaryReader reader)
        {
            ProfessionType = reader.ReadByte();

            // Same rebuild-then-fill pattern as the trade messages: each count is read immediately
            // before its values.
            FlatBonusItemIndexes = new List<int>();
            int flatCount = reader.ReadInt32();
            for (int i = 0; i < flatCount; i++) FlatBonusItemIndexes.Add(reader.ReadInt32());

            TierItemIndexes = new List<int>();
            int tierCount = reader.ReadInt32();
            for (int i = 0; i < tierCount; i++) TierItemIndexes.Add(reader.ReadInt32());

            CraftersShardItemIndexes = new List<int>();
            int craftersCount = reader.ReadInt32();
            for (int i = 0; i < craftersCount; i++) CraftersShardItemIndexes.Add(reader.ReadInt32());

            SuperShardItemIndexes = new List<int>();
            int superCount = reader.ReadInt32();
            for (int i = 0; i < superCount; i++) SuperShardItemIndexes.Add(reader.ReadInt32());

            RemoveShardCraftItemIndexes = new List<int>();
            int removeShardCount = reader.ReadInt32();
            for (int i = 0; i < removeShardCount; i++) RemoveShardCraftItemIndexes.Add(reader.ReadInt32());

            RemoveJewelCraftItemIndexes = new List<int>();
            int removeJewelCount = reader.ReadInt32();
            for (int i = 0; i < removeJewelCount; i++) RemoveJewelCraftItemIndexes.Add(reader.ReadInt32());

            RemoveEnchantItemIndexes = new List<int>();
            int removeEnchantCount = reader.ReadInt32();
            for (int i = 0; i < removeEnchantCount; i++) RemoveEnchantItemIndexes.Add(reader.ReadInt32());

            SpecialEnchantTierItemIndexes = new List<int>();
            int specialEnchantTierCount = reader.ReadInt32();
            for (int i = 0; i < specialEnchantTierCount; i++) SpecialEnchantTierItemIndexes.Add(reader.ReadInt32());
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(ProfessionType);

            if (FlatBonusItemIndexes == null) FlatBonusItemIndexes = new List<int>();
            writer.Write(FlatBonusItemIndexes.Count);
            foreach (int itemIndex in FlatBonusItemIndexes) writer.Write(itemIndex);

            if (TierItemIndexes == null) TierItemIndexes = new List<int>();
            writer.Write(TierItemIndexes.Count);
            foreach (int itemIndex in TierItemIndexes) writer.Write(itemIndex);

            if (CraftersShardItemIndexes == null) CraftersShardItemIndexes = new List<int>();
            writer.Write(CraftersShardItemIndexes.Count);
            foreach (int itemIndex in CraftersShardItemIndexes) writer.Write(itemIndex);

            if (SuperShardItemIndexes == null) SuperShardItemIndexes = new List<int>();
            writer.Write(SuperShardItemIndexes.Count);
            foreach (int itemIndex in SuperShardItemIndexes) writer.Write(itemIndex);

            if (RemoveShardCraftItemIndexes == null) RemoveShardCraftItemIndexes = new List<int>();
            writer.Write(RemoveShardCraftItemIndexes.Count);
            foreach (int itemIndex in RemoveShardCraftItemIndexes) writer.Write(itemIndex);

            if (RemoveJewelCraftItemIndexes == null) RemoveJewelCraftItemIndexes = new List<int>();
            writer.Write(RemoveJewelCraftItemIndexes.Count);
            foreach (int itemIndex in RemoveJewelCraftItemIndexes) writer.Write(itemIndex);

            if (RemoveEnchantItemIndexes == null) RemoveEnchantItemIndexes = new List<int>();
            writer.Write(RemoveEnchantItemIndexes.Count);
            foreach (int itemIndex in RemoveEnchantItemIndexes) writer.Write(itemIndex);

            // The last list is written last and read last, so adding a list means appending it at
            // the same point in both methods.
            if (SpecialEnchantTierItemIndexes == null) SpecialEnchantTierItemIndexes = new List<int>();
            writer.Write(SpecialEnchantTierItemIndexes.Count);
            foreach (int itemIndex in SpecialEnchantTierItemIndexes) writer.Write(itemIndex);
        }
    }
}
