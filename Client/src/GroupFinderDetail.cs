/*
 * Holds a group-finder listing and round-trips it through a binary stream in one fixed field
 * order, ending with a count-prefixed list of member names. GroupMemberCount is stored as its own
 * value and does not depend on how many names the list holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class GroupFinderDetail
{
    public Guid Id { get; set; }
    public int MinimumLevel { get; set; }
    public string PlayerName { get; set; }
    public string Title { get; set; }
    public DateTime Created { get; set; }
    public string Description { get; set; }

    public int PlayerLimit { get; set; }

    public int GroupMemberCount { get; set; }
    public List<string> GroupMemberNames = new List<string>();

    public GroupFinderDetail() { }

    public GroupFinderDetail(BinaryReader reader)
    {
        // The Guid travels as its string form, so a malformed string makes the Guid constructor
        // throw FormatException.
        Id = new Guid(reader.ReadString());
        MinimumLevel = reader.ReadInt32();
        PlayerName = reader.ReadString();
        Title = reader.ReadString();
        Created = DateTime.FromBinary(reader.ReadInt64());
        Description = reader.ReadString();
        PlayerLimit = reader.ReadInt32();
        GroupMemberCount = reader.ReadInt32();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++) GroupMemberNames.Add(reader.ReadString());
    }

    /// <summary>
    /// The string properties start as null on a default instance, and BinaryWriter rejects null
    /// strings, so they must be assigned before Save is called.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(Id.ToString());
        writer.Write(MinimumLevel);
        writer.Write(PlayerName);
        writer.Write(Title);
        writer.Write(Created.ToBinary());
        writer.Write(Description);
        writer.Write(PlayerLimit);
        writer.Write(GroupMemberCount);
        writer.Write(GroupMemberNames.Count);
        for (int i = 0; i < GroupMemberNames.Count; i++) writer.Write(GroupMemberNames[i]);
    }
}
