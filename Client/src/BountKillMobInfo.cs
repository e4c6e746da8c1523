/*
 * Holds one monster-kill bounty task and round-trips it through a binary stream. The reading
 * constructor consumes fields in exactly the order Save writes them, then reads a count-prefixed
 * list of achievement entries that each read and write themselves. Completed is neither written
 * nor read, so it is false after a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Server.DBModels;

public class BountKillMobInfo
{
    public int BKIndex;
    public string Name = "";
    public int MonsterIndex;
    public int AmountToKill;
    public string Description = "";
    public int ExpTime;
    public int Progress;
    public string Cave = "";
    public List<BountyAchievementLogic> AchievementInfo = new List<BountyAchievementLogic>();
    public bool Completed;
    public BountKillMobInfo()
    {
    }

    public BountKillMobInfo(BinaryReader reader, bool packet = false)
    {
        BKIndex = reader.ReadInt32();
        Name = reader.ReadString();
        MonsterIndex = reader.ReadInt32();
        AmountToKill = reader.ReadInt32();
        Description = reader.ReadString();
        ExpTime = reader.ReadInt32();
        Progress = reader.ReadInt32();
        Cave = reader.ReadString();
        // The count prefix tells the loop how many achievement entries follow; a count of zero
        // leaves the list empty.
        var AchievementCount = reader.ReadInt32();
        for (int i = 0; i < AchievementCount; i++)
        {
            AchievementInfo.Add(new BountyAchievementLogic(reader, false));
        }
    }

    public void Save(BinaryWriter writer, bool packet = false)
    {
        writer.Write(BKIndex);
        writer.Write(Name);
        writer.Write(MonsterIndex);
        writer.Write(AmountToKill);
        writer.Write(Description);
        writer.Write(ExpTime);
        writer.Write(Progress);
        writer.Write(Cave);
        writer.Write(AchievementInfo.Count);
        foreach (var data in AchievementInfo)
        {
            data.Save(writer, false);
        }
    }

    public override string ToString()
    {
        // For MonsterIndex 12 and Name Wolf this yields "12:   Wolf", with three spaces after the
        // colon.
        return string.Format("{0}:   {1}", MonsterIndex, Name);
    }
}
