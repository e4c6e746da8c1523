/*
 * Holds the per-player and per-team results of an instance and moves them to and from a binary
 * stream. InstanceTeam writes a member count followed by each InstanceParticipant, and each
 * participant writes its fields in one fixed order. The reading constructors must therefore
 * consume fields in exactly the order Save writes them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class InstanceParticipant
{
    public int PlayerIndex { get; set; }
    public int Kills { get; set; }
    public int Deaths { get; set; }
    public int MonsterKills { get; set; }
    public int DamageDone { get; set; }
    public string PlayerName { get; set; }

    public InstanceParticipant() { }

    public InstanceParticipant(BinaryReader reader)
    {
        PlayerIndex = reader.ReadInt32();
        Kills = reader.ReadInt32();
        Deaths = reader.ReadInt32();
        MonsterKills = reader.ReadInt32();
        DamageDone = reader.ReadInt32();
        PlayerName = reader.ReadString();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(PlayerIndex);
        writer.Write(Kills);
        writer.Write(Deaths);
        writer.Write(MonsterKills);
        writer.Write(DamageDone);
        // Save throws if PlayerName is null, because BinaryWriter.Write(string) rejects null.
        writer.Write(PlayerName);
    }
}

public class InstanceTeam
{
    public List<InstanceParticipant> Members { get; set; }
    /// <summary>
    /// This is the sum of the members' own Kills, recomputed on every read, so an empty team gives
    /// 0.
    /// </summary>
    public int EnemeyKills => Members.Sum(mk => mk.Kills);

    public InstanceTeam() { Members = new List<InstanceParticipant>(); }

    public InstanceTeam(BinaryReader reader)
    {
        int count = reader.ReadInt32();

        Members = new List<InstanceParticipant>();
        for (int i = 0; i < count; i++)
        {
            Members.Add(new InstanceParticipant(reader));
        }
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Members.Count);
        foreach (InstanceParticipant member in Members)
        {
            member.Save(writer);
        }
    }

}
