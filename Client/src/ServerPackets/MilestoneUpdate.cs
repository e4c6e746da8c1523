/*
 * Defines the messages the server sends to the client. Each one is a sealed Packet subclass that
 * reports its message id through Index and moves its public fields through a BinaryReader and
 * BinaryWriter pair. In every class, ReadPacket and WritePacket must handle the same fields in the
 * same order and with the same widths, because nothing on the wire names a field; if one value is
 * out of place, every value after it is read wrong. Collections travel as an Int32 count followed
 * by that many items. Nested types such as Card or GroupFinderDetail serialize themselves through
 * a reader constructor and a Save method, and strings use BinaryReader's length-prefixed format.
 */
using System;
using System.IO;
using Client;
using ClientPackets;
using System.Collections.Generic;

namespace ServerPackets
{
    /// <summary>
    /// Sends the player's running milestone total together with the state of one milestone tier;
    /// the body is always 22 bytes: 8 for the Int64 total, 12 for the three Int32 fields and 2 for
    /// the booleans.
    /// </summary>
    public sealed class MilestoneUpdate : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.MilestoneUpdate; }
        }
        public long TotalMilestonePoints;
        public int MilestoneIndex, Count, TierLevel;
        public bool TierCompleted, TierClaimed;

        /// <summary>
        /// The Int64 must be read first and at full width; reading it as an Int32 would take the
        /// remaining 4 bytes as MilestoneIndex and misalign everything after it.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            TotalMilestonePoints = reader.ReadInt64();
            MilestoneIndex = reader.ReadInt32();
            Count = reader.ReadInt32();
            TierLevel = reader.ReadInt32();
            TierCompleted = reader.ReadBoolean();
            TierClaimed = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(TotalMilestonePoints);
            writer.Write(MilestoneIndex);
            writer.Write(Count);
            writer.Write(TierLevel);
            writer.Write(TierCompleted);
            writer.Write(TierClaimed);
        }
    }
    /// <summary>
    /// Carries milestone ranking rows: a RankType byte, an Int32 row count, then each row laid out
    /// by MilestoneRank_Character_Info.
    /// </summary>
    public sealed class MilestoneRanking : Packet
    {
        public byte RankType = 0;

        public List<MilestoneRank_Character_Info> Listings = new List<MilestoneRank_Character_Info>();

        public override short Index
        {
            get { return (short)ServerPacketIds.MilestoneRanking; }
        }


        protected override void ReadPacket(BinaryReader reader)
        {
            RankType = reader.ReadByte();
            // The count read here decides how many rows follow; a count of 0 leaves Listings empty
            // and ends the body.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                Listings.Add(new MilestoneRank_Character_Info(reader));
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(RankType);
            // The count written must equal the number of rows saved by the loop below, since the
            // reader trusts it exactly.
            writer.Write(Listings.Count);
            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
        }
    }
    /// <summary>
    /// Laid out like MilestoneRanking, except that the IsPvP flag comes after the rows, so the
    /// reader reaches it only after consuming every listing.
    /// </summary>
    public sealed class AdvRankings : Packet
    {
        public byte RankType = 0;
        public bool IsPvP = false;

        public List<AdvRank_Character_Info> Listings = new List<AdvRank_Character_Info>();

        public override short Index
        {
            get { return (short)ServerPacketIds.AdvRankings; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            RankType = reader.ReadByte();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Listings.Add(new AdvRank_Character_Info(reader));
            }
            // Read last to match WritePacket; moving this above the loop on one side only would
            // make the flag come from a row's first byte.
            IsPvP = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(RankType);
            writer.Write(Listings.Count);
            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
            writer.Write(IsPvP);
        }
    }

    /// <summary>
    /// Door message made of a door index byte and a Close flag; it has the same two-byte body as
    /// Opendoor, and only Index tells the two apart.
    /// </summary>
    public sealed class FailOpenConquestdoor : Packet
    {
        public byte DoorIndex;
        public bool Close = false;

        public override short Index
        {
            get { return (short)ServerPacketIds.FailOpenConquestDoor; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            DoorIndex = reader.ReadByte();
            Close = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(DoorIndex);
            writer.Write(Close);
        }
    }

    /// <summary>
    /// Same two-byte layout as FailOpenConquestdoor: DoorIndex, then Close, which defaults to false
    /// when the sender leaves it unset.
    /// </summary>
    public sealed class Opendoor : Packet
    {
        public byte DoorIndex;
        public bool Close = false;

        public override short Index
        {
            get { return (short)ServerPacketIds.Opendoor; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            DoorIndex = reader.ReadByte();
            Close = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(DoorIndex);
            writer.Write(Close);
        }
    }

    /// <summary>
    /// One-byte message telling the client whether the player is in a safe area.
    /// </summary>
    public sealed class InSafeArea : Packet
    {
        public bool Safe;

        public override short Index
        {
            get { return (short)ServerPacketIds.SafeArea; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            Safe = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Safe);
        }
    }

    /// <summary>
    /// Sends a batch of combat log lines as an Int32 count followed by each string.
    /// </summary>
    public sealed class ShowCombatLogs : Packet
    {
        public List<string> Logs = new List<string>();
        public override short Index
        {
            get { return (short)ServerPacketIds.ShowCombatLogs; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            // A count of 0 gives an empty Logs; a count larger than the number of strings present
            // runs the reader off the end of the stream, and BinaryReader throws
            // EndOfStreamException.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                Logs.Add(reader.ReadString());
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Logs.Count);
            for (int i = 0; i < Logs.Count; i++)
                writer.Write(Logs[i]);
        }
    }

    /// <summary>
    /// Public event state: event name, objective text, stage number and the objective list, written
    /// in that order.
    /// </summary>
    public sealed class EnterOrUpdatePublicEvent : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.EnterPublicEvent; } }

        public string EventName = string.Empty;
        public string ObjectiveMessage = string.Empty;
        public List<MonsterEventObjective> Objectives = new List<MonsterEventObjective>();
        public int Stage = 0;
        public EventType Type = EventType.None;

        public EnterOrUpdatePublicEvent() { }

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so changes to that list made before
        /// the packet is written appear in it.
        /// </summary>
        public EnterOrUpdatePublicEvent(string eventName, EventType type, string objective, int stage, List<MonsterEventObjective> monsters)
        {
            EventName = eventName;
            ObjectiveMessage = objective;
            Stage = stage;
            Type = type;
            Objectives = monsters;
        }
        protected override void ReadPacket(BinaryReader reader)
        {
            EventName = reader.ReadString();
            ObjectiveMessage = reader.ReadString();
            Stage = reader.ReadInt32();
            // Objectives are appended to the existing list, which starts empty on an instance
            // built with the parameterless constructor.
            int c = reader.ReadInt32();
            for (int i = 0; i < c; i++)
            {
                Objectives.Add(new MonsterEventObjective(reader));
            }
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(EventName);
            writer.Write(ObjectiveMessage);
            writer.Write(Stage);
            writer.Write(Objectives.Count);
            foreach(MonsterEventObjective objective in Objectives)
                objective.Save(writer);
        }
    }

    /// <summary>
    /// Tells the client it has left the named public event; the body is only the name string.
    /// </summary>
    public sealed class LeavePublicEvent : Packet
    {
        /// <summary>
        /// Must be non-null when writing, because BinaryWriter.Write(string) throws
        /// ArgumentNullException for null.
        /// </summary>
        public string EventName;

        public override short Index { get { return (short)ServerPacketIds.LeavePublicEvent; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            EventName = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(EventName);
        }
    }
    /// <summary>
    /// Wraps one MapEventClientSide, whose layout is decided entirely by that type's reader
    /// constructor and Save method.
    /// </summary>
    public sealed class ActivateEvent : Packet
    {
        public MapEventClientSide Event;

        public override short Index { get { return (short)ServerPacketIds.ActivateEvent; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            Event = new MapEventClientSide(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Event must be set before sending; a null Event makes this call throw.
            Event.Save(writer);
        }
    }
    /// <summary>
    /// Same body as ActivateEvent; only Index differs.
    /// </summary>
    public sealed class DeactivateEvent : Packet
    {
        public MapEventClientSide Event;

        public override short Index { get { return (short)ServerPacketIds.DeactivateEvent; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            Event = new MapEventClientSide(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            Event.Save(writer);
        }
    }
    /// <summary>
    /// Group finder listings followed by the total page count; because Pages comes after the rows,
    /// it is read only once every GroupFinderDetail has been consumed.
    /// </summary>
    public sealed class GroupFinderPacket : Packet
    {
        public List<GroupFinderDetail> Listings = new List<GroupFinderDetail>();
        public int Pages;
        public override short Index
        {
            get { return (short)ServerPacketIds.GroupFinder; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Listings.Add(new GroupFinderDetail(reader));
            Pages = reader.ReadInt32();

        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Listings.Count);

            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
            writer.Write(Pages);
        }
    }
    /// <summary>
    /// Poker notice giving the game id, the table name and the seat index whose decision is
    /// current.
    /// </summary>
    public sealed class PokerGameOutThisRound : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.PokerGameOutThisRoundPacket; }
        }

        public string TableName { get; set; }
        public Guid GameId { get; set; }
        public int PlayerIndexCurrentDecision { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            // The Guid travels as the 16 raw bytes from ToByteArray and is rebuilt from exactly 16
            // bytes; if fewer remain, ReadBytes returns a shorter array and the Guid constructor
            // throws.
            GameId = new Guid(reader.ReadBytes(16));
            TableName = reader.ReadString();
            PlayerIndexCurrentDecision = reader.ReadInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GameId.ToByteArray());
            // TableName must be non-null here, or the write throws.
            writer.Write(TableName);
            writer.Write(PlayerIndexCurrentDecision);
        }
    }
    /// <summary>
    /// Announces one player's decision. On the wire the seat index comes before the player name,
    /// which is the reverse of the property order above.
    /// </summary>
    public sealed class PokerGameDecision : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.PokerGameDecisionPacket; }
        }

        public string TableName { get; set; }
        public Guid GameId { get; set; }
        public string PlayerName { get; set; }
        public int PlayerIndex { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            GameId = new Guid(reader.ReadBytes(16));
            TableName = reader.ReadString();
            PlayerIndex = reader.ReadInt32();
            PlayerName = reader.ReadString();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GameId.ToByteArray());
            writer.Write(TableName);
            writer.Write(PlayerIndex);
            writer.Write(PlayerName);
        }
    }
    /// <summary>
    /// Full poker table snapshot. The body is: the 16-byte game id, table name, stage byte, started
    /// flag, the current decision seat and its remaining seconds, three counted lists (table cards,
    /// the receiving player's cards, players), then the dealer button seat and the minimum bet.
    /// </summary>
    public sealed class PokerGamePacket : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.PokerGamePacket; }
        }

        public List<Card> TableCards { get; set; } = new List<Card>();
        public List<Card> PlayerCards { get; set; } = new List<Card>();
        public List<GamePlayerInfo> Players { get; set; } = new List<GamePlayerInfo>();
        public string TableName { get; set; }
        public Guid GameId { get; set; }
        public byte Stage { get; set; }
        public bool HasStarted { get; set; }
        public int PlayerIndexCurrentDecision { get; set; }
        public int RemainingSecondsCurrentDecision { get; set; }
        public int DealButtonIndex { get; set; }
        public int MinimumBet { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            GameId = new Guid(reader.ReadBytes(16));
            TableName = reader.ReadString();
            Stage = reader.ReadByte();
            HasStarted = reader.ReadBoolean();
            PlayerIndexCurrentDecision = reader.ReadInt32();
            RemainingSecondsCurrentDecision = reader.ReadInt32();

            // Each list is replaced rather than appended to, so reading into a reused instance
            // does not keep cards from an earlier snapshot.
            TableCards = new List<Card>();
            int cardsCount = reader.ReadInt32();
            for (int i = 0; i < cardsCount; i++)
            {
                TableCards.Add(new Card(reader));
            }

            PlayerCards = new List<Card>();
            // cardsCount is reused for the second list; the player card count is a fresh Int32,
            // read only after every table card.
            cardsCount = reader.ReadInt32();
            for (int i = 0; i < cardsCount; i++)
            {
                PlayerCards.Add(new Card(reader));
            }

            Players = new List<GamePlayerInfo>();
            int playersCount = reader.ReadInt32();
            for (int i = 0; i < playersCount; i++)
            {
                Players.Add(new GamePlayerInfo(reader));
            }

            DealButtonIndex = reader.ReadInt32();
            MinimumBet = reader.ReadInt32();
        }

        /// <summary>
        /// Must mirror ReadPacket field for field. For example, a table with 3 table cards, 2
        /// player cards and 4 players writes the counts 3, 2 and 4, each just before its own items.
        /// </summary>
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GameId.ToByteArray());
            writer.Write(TableName);
            writer.Write(Stage);
            writer.Write(HasStarted);
            writer.Write(PlayerIndexCurrentDecision);
            writer.Write(RemainingSecondsCurrentDecision);

            writer.Write(TableCards.Count);
            for (int i = 0; i < TableCards.Count; i++)
            {
                TableCards[i].Save(writer);
            }

            writer.Write(PlayerCards.Count);
            for (int i = 0; i < PlayerCards.Count; i++)
            {
                PlayerCards[i].Save(writer);
            }

            writer.Write(Players.Count);
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Save(writer);
            }

            writer.Write(DealButtonIndex);
            writer.Write(MinimumBet);
        }
    }
    /// <summary>
    /// Sends one seat's cards for a game: the 16-byte game id, the seat index, then a counted card
    /// list.
    /// </summary>
    public sealed class PlayerCardsPacket : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.PlayerCards; }
        }

        public List<Card> TableCards { get; set; } = new List<Card>();
        public List<Card> PlayerCards { get; set; } = new List<Card>();
        public Guid GameId { get; set; }
        public int SeatIndex { get; set; }

        protected override void ReadPacket(BinaryReader reader)
        {
            GameId = new Guid(reader.ReadBytes(16));
            SeatIndex = reader.ReadInt32();

            PlayerCards = new List<Card>();
            int cardsCount = reader.ReadInt32();
            for (int i = 0; i < cardsCount; i++)
            {
                PlayerCards.Add(new Card(reader));
            }
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(GameId.ToByteArray());
            writer.Write(SeatIndex);

            writer.Write(PlayerCards.Count);
            for (int i = 0; i < PlayerCards.Count; i++)
            {
                PlayerCards[i].Save(writer);
            }

        }
    }
    /// <summary>
    /// Card game listings followed by a total page count, laid out the same way as
    /// GroupFinderPacket.
    /// </summary>
    public sealed class GameFinderPacket : Packet
    {
        public List<CardGameInfo> Listings = new List<CardGameInfo>();
        public int Pages;
        public override short Index
        {
            get { return (short)ServerPacketIds.GameFinder; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Listings.Add(new CardGameInfo(reader));
            Pages = reader.ReadInt32();

        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Listings.Count);

            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
            writer.Write(Pages);
        }
    }
    /// <summary>
    /// One page of card game listings: the rows first, then Page and TotalPage as two Int32 values
    /// in that order.
    /// </summary>
    public sealed class GameFinderPagePacket : Packet
    {
        public List<CardGameInfo> Listings = new List<CardGameInfo>();
        public int Page { get; set; }
        public int TotalPage { get; set; }
        public override short Index
        {
            get { return (short)ServerPacketIds.GameFinderPage; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Listings.Add(new CardGameInfo(reader));
            Page = reader.ReadInt32();
            TotalPage = reader.ReadInt32();

        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Listings.Count);

            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
            writer.Write(Page);
            writer.Write(TotalPage);
        }
    }
    /// <summary>
    /// Group finder rows with no page numbers; the body is only the count and the listings.
    /// </summary>
    public sealed class GroupFinderPagePacket : Packet
    {
        public List<GroupFinderDetail> Listings = new List<GroupFinderDetail>();

        public override short Index
        {
            get { return (short)ServerPacketIds.GroupFinderPage; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Listings.Add(new GroupFinderDetail(reader));
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Listings.Count);

            for (int i = 0; i < Listings.Count; i++)
                Listings[i].Save(writer);
        }
    }

    /// <summary>
    /// Carries a single name string for a group finder request.
    /// </summary>
    public sealed class GroupFinderRequest : Packet
    {
        public string Name = string.Empty;

        public override short Index
        {
            get { return (short)ServerPacketIds.GroupFinderRequest; }
        }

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
    /// Carries the name string of the group finder entry to delete; same body as
    /// GroupFinderRequest.
    /// </summary>
    public sealed class DeleteGroupFinder : Packet
    {
        public string Name = string.Empty;

        public override short Index
        {
            get { return (short)ServerPacketIds.DeleteGroupFinder; }
        }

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
    /// Has no body, so the message id from Index is the whole message.
    /// </summary>
    public sealed class PlayerBounty : Packet
    {
        public override short Index
        {
            get { return (short)ServerPacketIds.PlayerBounty; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
        }
        protected override void WritePacket(BinaryWriter writer)
        {
        }
    }
    /// <summary>
    /// Map opening state. The body is always 27 bytes: two flags, the map index, zone X and Y, a
    /// UInt16 zone size, Int64 release ticks, two single bytes for the countdown display and the go
    /// frame, and the sound flag.
    /// </summary>
    public sealed class LiveOpening : Packet
    {
        public bool Active;
        public bool Locked;
        public int MapIndex;
        public int ZoneX;
        public int ZoneY;
        public ushort ZoneSize;
        public long ReleaseTicks;
        /// <summary>
        /// Starts at 255 on a new instance; ReadPacket always overwrites it with the byte that was
        /// sent.
        /// </summary>
        public byte CountdownDisplay = 255;
        public byte GoFrame;
        public bool PlayCountdownSound;

        public override short Index
        {
            get { return (short)ServerPacketIds.LiveOpening; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            Active = reader.ReadBoolean();
            Locked = reader.ReadBoolean();
            MapIndex = reader.ReadInt32();
            ZoneX = reader.ReadInt32();
            ZoneY = reader.ReadInt32();
            // ZoneSize is 16 bits, so it holds at most 65535; reading it at any other width would
            // shift every later field.
            ZoneSize = reader.ReadUInt16();
            ReleaseTicks = reader.ReadInt64();
            CountdownDisplay = reader.ReadByte();
            GoFrame = reader.ReadByte();
            PlayCountdownSound = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Active);
            writer.Write(Locked);
            writer.Write(MapIndex);
            writer.Write(ZoneX);
            writer.Write(ZoneY);
            writer.Write(ZoneSize);
            writer.Write(ReleaseTicks);
            writer.Write(CountdownDisplay);
            writer.Write(GoFrame);
            writer.Write(PlayCountdownSound);
        }
    }

    /// <summary>
    /// Five-byte transition state: Active, Locked, Alpha, Phase and SnowWeather, in that order.
    /// </summary>
    public sealed class MapTransition : Packet
    {
        public bool Active;
        public bool Locked;
        public byte Alpha;
        public byte Phase;
        public bool SnowWeather;

        public override short Index
        {
            get { return (short)ServerPacketIds.MapTransition; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            Active = reader.ReadBoolean();
            Locked = reader.ReadBoolean();
            Alpha = reader.ReadByte();
            Phase = reader.ReadByte();
            SnowWeather = reader.ReadBoolean();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Active);
            writer.Write(Locked);
            writer.Write(Alpha);
            writer.Write(Phase);
            writer.Write(SnowWeather);
        }
    }

    /// <summary>
    /// Bounty targets and a list of cave names, each sent as an Int32 count followed by its items.
    /// </summary>
    public sealed class BountyMobInfo : Packet
    {
        public List<BountKillMobInfo> BountyList = new List<BountKillMobInfo>();

        public List<string> Caves = new List<string>();

        public override short Index
        {
            get { return (short)ServerPacketIds.BountyMobInfo; }
        }

        protected override void ReadPacket(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Clearing first means a reused instance holds only this packet's entries, unlike the
            // other list packets here, which append.
            BountyList.Clear();
            // Items are read with the flag true, while WritePacket saves them with false; the
            // bytes BountKillMobInfo produces and consumes under these two flags must match for
            // the two sides to agree.
            for (int i = 0; i < count; i++)
                BountyList.Add(new BountKillMobInfo(reader, true));
            Caves.Clear();

            count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Caves.Add(reader.ReadString());
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(BountyList.Count);
            foreach (var info in BountyList)
                info.Save(writer, false);

            writer.Write(Caves.Count);
            foreach (var info in Caves)
                writer.Write(info);
        }
    }

    /// <summary>
    /// The full achievement list: the points total, counted rows, then a counted list of tracked
    /// Int32 indexes.
    /// </summary>
    public sealed class AchievementList : Packet
    {
        public int TotalAchievementPoints;
        public List<ClientAchievementRow> Rows = new List<ClientAchievementRow>();
        public List<int> TrackedIndexes = new List<int>();

        public override short Index { get { return (short)ServerPacketIds.AchievementList; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            TotalAchievementPoints = reader.ReadInt32();
            int rowCount = reader.ReadInt32();
            for (int i = 0; i < rowCount; i++)
                Rows.Add(new ClientAchievementRow(reader));
            // The tracked list comes only after every row, so any change to ClientAchievementRow's
            // layout moves the position where this count is read.
            int trackedCount = reader.ReadInt32();
            for (int i = 0; i < trackedCount; i++)
                TrackedIndexes.Add(reader.ReadInt32());
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(TotalAchievementPoints);
            writer.Write(Rows.Count);
            for (int i = 0; i < Rows.Count; i++)
                Rows[i].Save(writer);
            writer.Write(TrackedIndexes.Count);
            for (int i = 0; i < TrackedIndexes.Count; i++)
                writer.Write(TrackedIndexes[i]);
        }
    }

    /// <summary>
    /// Announces a completed achievement along with how its name is drawn: colours, outline, font
    /// size, style and font name, then a sound id.
    /// </summary>
    public sealed class AchievementComplete : Packet
    {
        public int AchievementIndex;
        public string Name = string.Empty;
        public byte Points;
        /// <summary>
        /// Colours travel as packed ARGB integers; Color.White.ToArgb() is 0xFFFFFFFF, which is -1
        /// as an int, and black is 0xFF000000.
        /// </summary>
        public int NameForeColour = System.Drawing.Color.White.ToArgb();
        public int NameOutlineColour = System.Drawing.Color.Black.ToArgb();
        public bool NameOutline = true;
        public byte NameOutlineSize = 1;
        public byte NameFontSize = 8;
        public byte NameFontStyle = 0;
        public string NameFontName = string.Empty;
        /// <summary>
        /// These initial values matter only on the sending side, since ReadPacket replaces every
        /// field with what arrives.
        /// </summary>
        public int CompleteSoundId = 10156;

        public override short Index { get { return (short)ServerPacketIds.AchievementComplete; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            AchievementIndex = reader.ReadInt32();
            Name = reader.ReadString();
            Points = reader.ReadByte();
            NameForeColour = reader.ReadInt32();
            NameOutlineColour = reader.ReadInt32();
            NameOutline = reader.ReadBoolean();
            NameOutlineSize = reader.ReadByte();
            NameFontSize = reader.ReadByte();
            NameFontStyle = reader.ReadByte();
            NameFontName = reader.ReadString() ?? string.Empty;
            CompleteSoundId = reader.ReadInt32();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(AchievementIndex);
            // Null strings are written as empty strings, so the receiver gets "" instead of the
            // write throwing.
            writer.Write(Name ?? string.Empty);
            writer.Write(Points);
            writer.Write(NameForeColour);
            writer.Write(NameOutlineColour);
            writer.Write(NameOutline);
            writer.Write(NameOutlineSize);
            writer.Write(NameFontSize);
            writer.Write(NameFontStyle);
            writer.Write(NameFontName ?? string.Empty);
            writer.Write(CompleteSoundId);
        }
    }

    /// <summary>
    /// Sends one achievement row, whose layout belongs entirely to ClientAchievementRow.
    /// </summary>
    public sealed class AchievementUpdate : Packet
    {
        public ClientAchievementRow Row = new ClientAchievementRow();

        public override short Index { get { return (short)ServerPacketIds.AchievementUpdate; } }

        protected override void ReadPacket(BinaryReader reader)
        {
            Row = new ClientAchievementRow(reader);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            Row.Save(writer);
        }
    }

    /// <summary>
    /// Title appearance table made of three parallel arrays of exactly 91 entries each; index i in
    /// all three refers to the same title slot.
    /// </summary>
    public sealed class TitleAppearanceConfig : Packet
    {
        public int[] ForeColour = new int[91];
        public int[] OutlineColour = new int[91];
        public string[] TitleText = new string[91];

        public override short Index { get { return (short)ServerPacketIds.TitleAppearanceConfig; } }

        /// <summary>
        /// Builds a packet from stored appearance data. Null data falls back to defaults. Each
        /// array with exactly 91 entries is cloned, so later edits to data do not reach the packet;
        /// any other array is replaced, colours with fresh defaults and text with 91 nulls.
        /// </summary>
        public static TitleAppearanceConfig FromData(PlayerTitleAppearanceData data)
        {
            if (data == null) data = PlayerTitleAppearanceData.CreateDefaults();
            var p = new TitleAppearanceConfig();
            // For example, a ForeColour of length 90 fails the length test and is replaced by
            // CreateDefaults().ForeColour, whatever its 90 values held.
            p.ForeColour = (data.ForeColour != null && data.ForeColour.Length == 91) ? (int[])data.ForeColour.Clone() : PlayerTitleAppearanceData.CreateDefaults().ForeColour;
            p.OutlineColour = (data.OutlineColour != null && data.OutlineColour.Length == 91) ? (int[])data.OutlineColour.Clone() : PlayerTitleAppearanceData.CreateDefaults().OutlineColour;
            p.TitleText = (data.TitleText != null && data.TitleText.Length == 91) ? (string[])data.TitleText.Clone() : new string[91];
            return p;
        }

        /// <summary>
        /// The reverse of FromData, with the same exact-length test and clone, so the returned data
        /// never shares arrays with this packet.
        /// </summary>
        public PlayerTitleAppearanceData ToData()
        {
            var d = new PlayerTitleAppearanceData();
            d.ForeColour = (ForeColour != null && ForeColour.Length == 91) ? (int[])ForeColour.Clone() : PlayerTitleAppearanceData.CreateDefaults().ForeColour;
            d.OutlineColour = (OutlineColour != null && OutlineColour.Length == 91) ? (int[])OutlineColour.Clone() : PlayerTitleAppearanceData.CreateDefaults().OutlineColour;
            d.TitleText = (TitleText != null && TitleText.Length == 91) ? (string[])TitleText.Clone() : new string[91];
            return d;
        }

        /// <summary>
        /// Fresh arrays are allocated before reading. The body is always 91 Int32 fore colours,
        /// then 91 Int32 outline colours, then 91 strings, which puts 728 bytes of colours before
        /// the first string.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            ForeColour = new int[91];
            OutlineColour = new int[91];
            TitleText = new string[91];
            for (int i = 0; i < 91; i++) ForeColour[i] = reader.ReadInt32();
            for (int i = 0; i < 91; i++) OutlineColour[i] = reader.ReadInt32();
            for (int i = 0; i < 91; i++) TitleText[i] = reader.ReadString() ?? string.Empty;
        }

        /// <summary>
        /// Both colour arrays must be non-null and hold at least 91 entries, or indexing throws;
        /// null title strings are written as empty strings.
        /// </summary>
        protected override void WritePacket(BinaryWriter writer)
        {
            for (int i = 0; i < 91; i++) writer.Write(ForeColour[i]);
            for (int i = 0; i < 91; i++) writer.Write(OutlineColour[i]);
            for (int i = 0; i < 91; i++) writer.Write(TitleText[i] ?? string.Empty);
        }
    }

    /// <summary>
    /// Sends the equipped title id byte, then the unlocked title ids as an Int32 count followed by
    /// one byte each.
    /// </summary>
    public sealed class UnlockedTitlesList : Packet
    {
        public byte[] UnlockedTitleIds = Array.Empty<byte>();
        public byte EquippedTitle;

        public override short Index => (short)ServerPacketIds.UnlockedTitlesList;

        protected override void ReadPacket(BinaryReader reader)
        {
            EquippedTitle = reader.ReadByte();
            int count = reader.ReadInt32();
            // The count sizes the array directly: a count of 0 gives an empty array, and a
            // negative count makes the allocation throw.
            UnlockedTitleIds = new byte[count];
            for (int i = 0; i < count; i++) UnlockedTitleIds[i] = reader.ReadByte();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(EquippedTitle);
            // A null array writes a count of 0 and stops there, so the receiver sees an empty list
            // rather than a failure.
            writer.Write(UnlockedTitleIds?.Length ?? 0);
            if (UnlockedTitleIds == null) return;
            for (int i = 0; i < UnlockedTitleIds.Length; i++) writer.Write(UnlockedTitleIds[i]);
        }
    }
}
