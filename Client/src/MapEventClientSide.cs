/*
 * Records that public-event packets carry. A MonsterEventObjective is one line of an event's
 * objective list: the monster to slay, how many are slain and how many the stage asks for. A
 * MapEventClientSide is an event area the client draws on its map: its index, centre cell and
 * radius in cells. Each reads its fields in the order Save writes them.
 */
using System.Drawing;
using System.IO;

public class MonsterEventObjective
{
    public string MonsterName = string.Empty;
    public int Killed, Required;

    public MonsterEventObjective() { }

    public MonsterEventObjective(BinaryReader reader)
    {
        MonsterName = reader.ReadString();
        Killed = reader.ReadInt32();
        Required = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(MonsterName);
        writer.Write(Killed);
        writer.Write(Required);
    }
}

public class MapEventClientSide
{
    public int Index;
    public Point Location;
    public int Size;

    public MapEventClientSide() { }

    public MapEventClientSide(BinaryReader reader)
    {
        Index = reader.ReadInt32();
        Location = new Point(reader.ReadInt32(), reader.ReadInt32());
        Size = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Index);
        writer.Write(Location.X);
        writer.Write(Location.Y);
        writer.Write(Size);
    }
}
