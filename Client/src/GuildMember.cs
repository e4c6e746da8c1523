/*
 * Reads and writes one guild member record over binary streams; the reader constructor consumes
 * fields in exactly the order Save writes them, so both must change together.
 */
using System;

public class GuildMember
{
    public Int32 Id;
    public int AccId;
    public string name = "";
    public string Info = "N/A";
    public Object Player = null;
    public DateTime LastLogin;
    public Boolean hasvoted = false, Online = false;

    public GuildMember() { }
    public GuildMember(System.IO.BinaryReader reader, bool Offline = false)
    {
        name = reader.ReadString();
        Id = reader.ReadInt32();
        LastLogin = DateTime.FromBinary(reader.ReadInt64());
        hasvoted = reader.ReadBoolean();
        Online = reader.ReadBoolean();

        // Offline forces Online to false only after the stored flag is read, so the stream still
        // advances past it.
        Online = (Offline == true) ? false : Online;
    }

    public void Save(System.IO.BinaryWriter writer)
    {
        writer.Write(name);
        writer.Write(Id);
        writer.Write(LastLogin.ToBinary());
        writer.Write(hasvoted);
        writer.Write(Online);
    }
}
