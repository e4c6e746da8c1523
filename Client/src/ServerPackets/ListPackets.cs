/*
 * Lists the server sends on request or at login: a ranking board (the board and class filter it
 * answers, and its rows), the item-set bonus table, and a trade profession's recipes with the
 * player's tier and progress; a craft's result carries the new tier and progress and State 0 for
 * a failed craft.
 */
using System.Collections.Generic;
using System.IO;
using Client;

namespace ServerPackets
{
    public sealed class Rankings : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.Rankings; } }

        /// <summary>
        /// Both bytes are written before the row count, so a reader knows which board and class
        /// filter the rows answer before it reads any row.
        /// </summary>
        public byte BoardType, ClassFilter;
        public List<Rank_Character_Info> Listings = new List<Rank_Character_Info>();

        /// <summary>
        /// ReadPacket must take fields in exactly the order WritePacket emits them. Each
        /// Rank_Character_Info constructor reads its own row from the same reader, so the loop
        /// leaves the stream just after the last row.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            BoardType = reader.ReadByte();
            ClassFilter = reader.ReadByte();
            // The count is a four-byte signed int. A zero or negative count leaves Listings
            // unchanged because the loop body never runs. Rows are appended to whatever the list
            // already holds.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Listings.Add(new Rank_Character_Info(reader));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(BoardType);
            writer.Write(ClassFilter);
            writer.Write(Listings.Count);
            foreach (Rank_Character_Info listing in Listings) listing.Save(writer);
        }
    }

    public sealed class ItemSetInfoPacket : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ItemSetInfoPacket; } }

        public List<ItemSetInfo> ItemSets = new List<ItemSetInfo>();

        /// <summary>
        /// The layout is a four-byte set count followed by that many ItemSetInfo records back to
        /// back, with no length per record. A record that reads too few or too many bytes therefore
        /// shifts every record after it.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) ItemSets.Add(new ItemSetInfo(reader));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(ItemSets.Count);
            foreach (ItemSetInfo set in ItemSets) set.Save(writer);
        }
    }

    public sealed class TradeProfessionRecipeList : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.TradeProfessionRecipeList; } }

        public byte Profession;
        public List<TradeProfessionRecipeInfo> Recipes = new List<TradeProfessionRecipeInfo>();
        /// <summary>
        /// CurrentTier, TotalCrafts and the progress pair follow the recipe records on the wire, so
        /// they can only be read after every recipe has been consumed.
        /// </summary>
        public int CurrentTier, TotalCrafts;
        /// <summary>
        /// Progress is kept as a raw numerator and denominator. Nothing here divides them, so a
        /// zero denominator passes through unchanged.
        /// </summary>
        public uint ProgressNumerator, ProgressDenominator;

        protected override void ReadPacket(BinaryReader reader)
        {
            Profession = reader.ReadByte();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Recipes.Add(new TradeProfessionRecipeInfo(reader));
            CurrentTier = reader.ReadInt32();
            TotalCrafts = reader.ReadInt32();
            ProgressNumerator = reader.ReadUInt32();
            ProgressDenominator = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Profession);
            writer.Write(Recipes.Count);
            foreach (TradeProfessionRecipeInfo recipe in Recipes) recipe.Save(writer);
            writer.Write(CurrentTier);
            writer.Write(TotalCrafts);
            writer.Write(ProgressNumerator);
            writer.Write(ProgressDenominator);
        }
    }

    public sealed class TradeProfessionCraftResult : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.TradeProfessionCraftResult; } }

        public byte State;
        public int CurrentTier, TotalCrafts;
        public uint ProgressNumerator, ProgressDenominator;

        /// <summary>
        /// The four fields after State have the same types and order as the tail of
        /// TradeProfessionRecipeList: two Int32s, then two UInt32s. That is 16 bytes after the
        /// one-byte State.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            State = reader.ReadByte();
            CurrentTier = reader.ReadInt32();
            TotalCrafts = reader.ReadInt32();
            ProgressNumerator = reader.ReadUInt32();
            ProgressDenominator = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(State);
            writer.Write(CurrentTier);
            writer.Write(TotalCrafts);
            writer.Write(ProgressNumerator);
            writer.Write(ProgressDenominator);
        }
    }
}
