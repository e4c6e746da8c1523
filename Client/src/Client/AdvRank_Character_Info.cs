/*
 * Holds one character leaderboard entry, read and written as ID, name, game level, class byte,
 * season level, PvP rating and rank. The order in the stream differs from the order the fields are
 * declared in, so the constructor and Save must be kept in step with each other rather than with
 * the field list.
 */
using System.IO;

namespace Client
{
    public class AdvRank_Character_Info
    {
        public long PlayerId;
        public string Name;
        public MirClass Class;
        public int GameLevel;
        public int Rank;
        public uint SeasonLevel;
        public uint PvPRating;

        public AdvRank_Character_Info()
        {

        }

        public AdvRank_Character_Info(BinaryReader reader)
        {
            PlayerId = reader.ReadInt64();
            Name = reader.ReadString();
            GameLevel = reader.ReadInt32();
            Class = (MirClass)reader.ReadByte();
            SeasonLevel = reader.ReadUInt32();
            PvPRating = reader.ReadUInt32();
            Rank = reader.ReadInt32();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Name);
            writer.Write(GameLevel);
            writer.Write((byte)Class);
            writer.Write(SeasonLevel);
            writer.Write(PvPRating);
            writer.Write(Rank);
        }
    }
}
