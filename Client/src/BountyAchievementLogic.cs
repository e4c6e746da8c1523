/*
 * One achievement step of a bounty task (BountKillMobInfo.AchievementInfo): its index, text, how
 * many kills it asks for and how many are made. The packet flag of the reader and of Save tells a
 * packet from a stored record; both carry the same fields.
 */
using System.IO;

namespace Server.DBModels
{
    public class BountyAchievementLogic
    {
        public int Index;
        public string Description = string.Empty;
        public int Required, Progress;

        public BountyAchievementLogic() { }

        public BountyAchievementLogic(BinaryReader reader, bool packet)
        {
            Index = reader.ReadInt32();
            Description = reader.ReadString();
            Required = reader.ReadInt32();
            Progress = reader.ReadInt32();
        }

        public void Save(BinaryWriter writer, bool packet)
        {
            writer.Write(Index);
            writer.Write(Description);
            writer.Write(Required);
            writer.Write(Progress);
        }
    }
}
