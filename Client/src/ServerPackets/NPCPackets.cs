/*
 * What the server sends when an NPC or the world opens something for the player: the season pass
 * page, the town defense state, the instance finder (which list it shows), the list of map
 * instances, the end of an instance, the public gamble (its pot) and a roll's result, the stat
 * upgrade window and an upgrade's result (the upgraded item only when it succeeded), and an offer
 * to join a team of a match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Client;

namespace ServerPackets
{
    public sealed class NPCSeasonDialog : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.SeasonDialog; } }

        /// <summary>
        /// Awards come first on the wire, prefixed by their count. The two ranks and SeasonMaxExp
        /// follow, so every award record must be read in full before the ranks can be.
        /// </summary>
        public List<SeasonAward> Awards = new List<SeasonAward>();
        public int SeasonRank, PvPRank;
        /// <summary>
        /// SeasonMaxExp is written as a long and read back with ReadInt64, eight bytes. It closes
        /// the packet.
        /// </summary>
        public long SeasonMaxExp;

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Awards.Add(new SeasonAward(reader));
            SeasonRank = reader.ReadInt32();
            PvPRank = reader.ReadInt32();
            SeasonMaxExp = reader.ReadInt64();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Awards.Count);
            foreach (SeasonAward award in Awards) award.Save(writer);
            writer.Write(SeasonRank);
            writer.Write(PvPRank);
            writer.Write(SeasonMaxExp);
        }
    }

    /// <summary>Phase 1 counts down to the start; SecondsRemaining is what is left of the phase.</summary>
    public sealed class TownDefenseState : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.TownDefenseState; } }

        /// <summary>
        /// The wire order is Phase, TownHP, TownMaxHP, ContributionPercent, SecondsRemaining,
        /// MapTitle, which differs from the order the fields are declared. ContributionPercent goes
        /// after the two HP values, so the fixed part is 1 + 4 + 4 + 1 + 4 = 14 bytes before the
        /// title.
        /// </summary>
        public byte Phase, ContributionPercent;
        public uint TownHP, TownMaxHP;
        public int SecondsRemaining;
        /// <summary>
        /// MapTitle uses BinaryWriter's length-prefixed string encoding. The empty default keeps
        /// WritePacket from passing null to Write(string), which throws.
        /// </summary>
        public string MapTitle = string.Empty;

        protected override void ReadPacket(BinaryReader reader)
        {
            Phase = reader.ReadByte();
            TownHP = reader.ReadUInt32();
            TownMaxHP = reader.ReadUInt32();
            ContributionPercent = reader.ReadByte();
            SecondsRemaining = reader.ReadInt32();
            MapTitle = reader.ReadString();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Phase);
            writer.Write(TownHP);
            writer.Write(TownMaxHP);
            writer.Write(ContributionPercent);
            writer.Write(SecondsRemaining);
            writer.Write(MapTitle);
        }
    }

    /// <summary>Opens the PvP or the gold-entry finder when its flag is set, else the PvE one.</summary>
    public sealed class NPCInstanceFinder : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.NPCInstanceFinder; } }

        /// <summary>
        /// Each flag is one byte on the wire, with IsPvP first. Swapping the read order would swap
        /// which finder opens.
        /// </summary>
        public bool IsPvP, IsGoldEntry;

        protected override void ReadPacket(BinaryReader reader)
        {
            IsPvP = reader.ReadBoolean();
            IsGoldEntry = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(IsPvP);
            writer.Write(IsGoldEntry);
        }
    }

    public sealed class MapInstanceInfo : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.GetMapInstanceInfo; } }

        /// <summary>
        /// The instance list is a four-byte count followed by MapInstanceItem records, each read by
        /// its own constructor. Reading appends to Instances.
        /// </summary>
        public List<MapInstanceItem> Instances = new List<MapInstanceItem>();

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) Instances.Add(new MapInstanceItem(reader));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Instances.Count);
            foreach (MapInstanceItem instance in Instances) instance.Save(writer);
        }
    }

    public sealed class InstanceEnded : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.InstanceEnded; } }

        /// <summary>
        /// This packet carries no fields, so neither method reads or writes a byte. Receiving the
        /// packet is the whole message.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader) { }
        protected override void WritePacket(BinaryWriter writer) { }
    }

    public sealed class NPCPublicGamble : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.NPCPublicGamble; } }

        /// <summary>
        /// The pot is a four-byte unsigned value, so it ranges from 0 to 4,294,967,295.
        /// </summary>
        public uint CurrentPot;

        protected override void ReadPacket(BinaryReader reader)
        {
            CurrentPot = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(CurrentPot);
        }
    }

    public sealed class GambleRollValue : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.GambleRollValue; } }

        public uint RolledValue, BetValue;

        /// <summary>
        /// RolledValue is read before BetValue. Both are four-byte unsigned ints, so a mismatch in
        /// order between the two sides would silently exchange the numbers rather than fail.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            RolledValue = reader.ReadUInt32();
            BetValue = reader.ReadUInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(RolledValue);
            writer.Write(BetValue);
        }
    }

    public sealed class NPCStatUpgrade : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.NPCStatUpgrade; } }

        /// <summary>
        /// Like InstanceEnded, this has no payload: its arrival alone opens the stat upgrade
        /// window.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader) { }
        protected override void WritePacket(BinaryWriter writer) { }
    }

    public sealed class StatUpgradeResult : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.StatUpgradeResult; } }

        public bool Success;
        public byte Slot;
        public StatUpgradeType Stat;
        public UserItem Item;

        protected override void ReadPacket(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Slot = reader.ReadByte();
            // The stat travels as one byte, so each StatUpgradeType value must fit in 0 to 255 to
            // survive the cast in WritePacket.
            Stat = (StatUpgradeType)reader.ReadByte();
            // A presence byte comes before the item. True means a UserItem record follows; false
            // leaves Item null. The flag comes from Item != null in WritePacket, not from Success,
            // so the two are set independently.
            if (reader.ReadBoolean()) Item = new UserItem(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Slot);
            writer.Write((byte)Stat);
            writer.Write(Item != null);
            Item?.Save(writer);
        }
    }

    public sealed class JoinGame : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.JoinGame; } }

        /// <summary>
        /// MatchID travels as the 16 bytes of Guid.ToByteArray and is rebuilt with the matching
        /// Guid(byte[]) constructor. If the stream ends early, ReadBytes returns fewer bytes and
        /// that constructor throws.
        /// </summary>
        public Guid MatchID;
        /// <summary>
        /// The two team counts follow the match id, team one first, each a four-byte int.
        /// </summary>
        public int TeamOnePlayers, TeamTwoPlayers;

        protected override void ReadPacket(BinaryReader reader)
        {
            MatchID = new Guid(reader.ReadBytes(16));
            TeamOnePlayers = reader.ReadInt32();
            TeamTwoPlayers = reader.ReadInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(MatchID.ToByteArray());
            writer.Write(TeamOnePlayers);
            writer.Write(TeamTwoPlayers);
        }
    }
}
