/*
 * Defines the milestone and achievement records exchanged with the server, plus a milestone
 * leaderboard entry. Each class pairs a reader constructor with a Save method that must handle the
 * same fields in the same order, so any change to one needs the matching change to the other. A
 * milestone row holds count-prefixed lists of tier definitions, which in turn hold item rewards,
 * and of per-tier states. Each nested record reads itself from the shared reader, so a whole row
 * is one continuous run of bytes in the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Client
{
    /// <summary>
    /// Milestone leaderboard entry sent as ID, name, class as one byte, then points, in that order
    /// on both sides.
    /// </summary>
    public class MilestoneRank_Character_Info
    {
        public long PlayerId;
        public string Name;
        public MirClass Class;
        public long MilestonePoints;

        public MilestoneRank_Character_Info() { }
        public MilestoneRank_Character_Info(BinaryReader reader)
        {
            PlayerId = reader.ReadInt64();
            Name = reader.ReadString();
            Class = (MirClass)reader.ReadByte();
            MilestonePoints = reader.ReadInt64();
        }

        /// <summary>
        /// Name is written without a null check; BinaryWriter throws on a null string, and the
        /// default constructor leaves Name null.
        /// </summary>
        public void Save(BinaryWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Name);
            writer.Write((byte)Class);
            writer.Write(MilestonePoints);
        }
    }

    public class ClientMilestoneItemReward
    {
        public int ItemIndex;
        public uint Count;

        public ClientMilestoneItemReward() { }
        /// <summary>
        /// Consumes exactly eight bytes: a 32-bit item index, then an unsigned 32-bit count.
        /// </summary>
        public ClientMilestoneItemReward(BinaryReader reader)
        {
            ItemIndex = reader.ReadInt32();
            Count = reader.ReadUInt32();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(ItemIndex);
            writer.Write(Count);
        }
    }

    public class ClientMilestoneTierDef
    {
        public int Level;
        public string Title = string.Empty;
        public int RequiredCount;
        public int Points;
        public uint ExpReward;
        public ulong GoldReward;
        public List<ClientMilestoneItemReward> Items = new List<ClientMilestoneItemReward>();

        public ClientMilestoneTierDef() { }
        /// <summary>
        /// The numeric fields come before Title in the stream even though Title is declared second,
        /// so the order here follows Save, not the declarations.
        /// </summary>
        public ClientMilestoneTierDef(BinaryReader reader)
        {
            Level = reader.ReadInt32();
            RequiredCount = reader.ReadInt32();
            Points = reader.ReadInt32();
            ExpReward = reader.ReadUInt32();
            GoldReward = reader.ReadUInt64();
            Title = reader.ReadString();

            int count = reader.ReadInt32();
            // Rewards are count-prefixed and each takes eight bytes; a count of 3 advances the
            // reader 24 bytes past the prefix, and a count of 0 leaves Items empty.
            for (int i = 0; i < count; i++) Items.Add(new ClientMilestoneItemReward(reader));
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Level);
            writer.Write(RequiredCount);
            writer.Write(Points);
            writer.Write(ExpReward);
            writer.Write(GoldReward);
            // A null Title is sent as empty, so after a round trip it reads back as an empty
            // string rather than null.
            writer.Write(Title ?? string.Empty);
            writer.Write(Items.Count);
            for (int i = 0; i < Items.Count; i++) Items[i].Save(writer);
        }
    }

    public class ClientMilestoneTierState
    {
        public int TierLevel;
        public bool Completed;
        public bool Claimed;

        public ClientMilestoneTierState() { }
        /// <summary>
        /// Reads six bytes: a 32-bit tier level and two one-byte booleans.
        /// </summary>
        public ClientMilestoneTierState(BinaryReader reader)
        {
            TierLevel = reader.ReadInt32();
            Completed = reader.ReadBoolean();
            Claimed = reader.ReadBoolean();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(TierLevel);
            writer.Write(Completed);
            writer.Write(Claimed);
        }
    }

    public class ClientMilestoneRow
    {
        public int Index;
        public string Name = string.Empty;
        public string Group = string.Empty;
        public string Description = string.Empty;
        public byte Scope;
        public byte Trigger;
        public int MonsterIndex;
        public int ItemIndex;
        public int MapIndex;
        public int QuestIndex;
        public byte RequiredClass;
        public int RequiredMinLevel;
        public int RequiredMaxLevel;
        public List<ClientMilestoneTierDef> TierDefs = new List<ClientMilestoneTierDef>();
        public int ProgressCount;
        public List<ClientMilestoneTierState> TierStates = new List<ClientMilestoneTierState>();

        public ClientMilestoneRow() { }
        /// <summary>
        /// A milestone definition, its requirement filters and the player's progress travel
        /// together in this one record.
        /// </summary>
        public ClientMilestoneRow(BinaryReader reader)
        {
            Index = reader.ReadInt32();
            Name = reader.ReadString();
            Group = reader.ReadString();
            Description = reader.ReadString();
            Scope = reader.ReadByte();
            Trigger = reader.ReadByte();
            MonsterIndex = reader.ReadInt32();
            ItemIndex = reader.ReadInt32();
            MapIndex = reader.ReadInt32();
            QuestIndex = reader.ReadInt32();
            RequiredClass = reader.ReadByte();
            RequiredMinLevel = reader.ReadInt32();
            RequiredMaxLevel = reader.ReadInt32();

            // Tier definitions and tier states carry separate counts, with the single
            // ProgressCount between them. The two lists therefore need not match in length, and
            // the reader must take them in exactly this sequence.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) TierDefs.Add(new ClientMilestoneTierDef(reader));
            ProgressCount = reader.ReadInt32();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++) TierStates.Add(new ClientMilestoneTierState(reader));
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Index);
            // Strings are coalesced to empty so Save accepts null text, but the two lists are used
            // directly and must not be null.
            writer.Write(Name ?? string.Empty);
            writer.Write(Group ?? string.Empty);
            writer.Write(Description ?? string.Empty);
            writer.Write(Scope);
            writer.Write(Trigger);
            writer.Write(MonsterIndex);
            writer.Write(ItemIndex);
            writer.Write(MapIndex);
            writer.Write(QuestIndex);
            writer.Write(RequiredClass);
            writer.Write(RequiredMinLevel);
            writer.Write(RequiredMaxLevel);
            writer.Write(TierDefs.Count);
            for (int i = 0; i < TierDefs.Count; i++) TierDefs[i].Save(writer);
            writer.Write(ProgressCount);
            writer.Write(TierStates.Count);
            for (int i = 0; i < TierStates.Count; i++) TierStates[i].Save(writer);
        }
    }

    /// <summary>
    /// Achievement entry plus styling for how its name is drawn. The field initializers give white
    /// text with a size-1 black outline at font size 8 until a stream supplies other values.
    /// </summary>
    public class ClientAchievementRow
    {
        public int Index;
        public byte Category;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public byte Points;
        public int SortHint;
        public bool Completed;
        /// <summary>
        /// Colours are kept as packed ARGB integers so they travel as plain Int32 values.
        /// </summary>
        public int NameForeColour = System.Drawing.Color.White.ToArgb();
        public int NameOutlineColour = System.Drawing.Color.Black.ToArgb();
        public bool NameOutline = true;
        public byte NameOutlineSize = 1;
        public byte NameFontSize = 8;
        public byte NameFontStyle = 0;
        public string NameFontName = string.Empty;

        public int CurrentProgress;
        public int RequiredProgress;
        public bool ShowProgress;

        public ClientAchievementRow() { }
        public ClientAchievementRow(BinaryReader reader)
        {
            Index = reader.ReadInt32();
            Category = reader.ReadByte();
            Name = reader.ReadString();
            Description = reader.ReadString();
            Points = reader.ReadByte();
            SortHint = reader.ReadInt32();
            Completed = reader.ReadBoolean();

            // Styling follows the core fields, and the three progress fields come last; Save
            // writes them in the same three groups.
            NameForeColour = reader.ReadInt32();
            NameOutlineColour = reader.ReadInt32();
            NameOutline = reader.ReadBoolean();
            NameOutlineSize = reader.ReadByte();
            NameFontSize = reader.ReadByte();
            NameFontStyle = reader.ReadByte();
            NameFontName = reader.ReadString() ?? string.Empty;

            CurrentProgress = reader.ReadInt32();
            RequiredProgress = reader.ReadInt32();
            ShowProgress = reader.ReadBoolean();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Index);
            writer.Write(Category);
            writer.Write(Name ?? string.Empty);
            writer.Write(Description ?? string.Empty);
            writer.Write(Points);
            writer.Write(SortHint);
            writer.Write(Completed);

            writer.Write(NameForeColour);
            writer.Write(NameOutlineColour);
            writer.Write(NameOutline);
            writer.Write(NameOutlineSize);
            writer.Write(NameFontSize);
            writer.Write(NameFontStyle);
            writer.Write(NameFontName ?? string.Empty);

            writer.Write(CurrentProgress);
            writer.Write(RequiredProgress);
            writer.Write(ShowProgress);
        }
    }

}
