/*
 * One row of the ranking board: the player's id (which Inspect sends as the object id), name,
 * level and class, read and written in that order.
 */
using System.IO;

namespace Client
{
    public class Rank_Character_Info
    {
        public long PlayerId;
        public string Name = string.Empty;
        public int level;
        public MirClass Class;

        public Rank_Character_Info() { }

        public Rank_Character_Info(BinaryReader reader)
        {
            PlayerId = reader.ReadInt64();
            Name = reader.ReadString();
            level = reader.ReadInt32();
            Class = (MirClass)reader.ReadByte();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Name);
            writer.Write(level);
            writer.Write((byte)Class);
        }
    }
}
