/*
 * Describes one map instance entry and converts it to and from a binary stream. The reader
 * constructor must consume fields in exactly the order Save writes them: a count-prefixed list of
 * info strings, then index, name, level requirement, instance type and expiry minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Client
{
    public class MapInstanceItem
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public int RequiredLevel { get; set; }
        public sbyte InstanceType { get; set; }
        public List<string> Info { get; set; }
        public int ExpireAfterMins { get; set; }

        public MapInstanceItem()
        {
            Info = new List<string>();
        }

        public MapInstanceItem(BinaryReader reader)
        {

            // The count comes from Save; zero gives an empty list, and a count larger than the
            // strings present makes the read throw at end of stream.
            int count = reader.ReadInt32();
            Info = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string info = reader.ReadString();
                Info.Add(info);
            }
            Index = reader.ReadInt32();
            Name = reader.ReadString();
            RequiredLevel = reader.ReadInt32();
            InstanceType = reader.ReadSByte();
            ExpireAfterMins = reader.ReadInt32();

        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Info.Count);
            foreach (var info in Info)
            {
                writer.Write(info);
            }
            writer.Write(Index);
            // Name must be set before saving, because BinaryWriter throws on a null string and the
            // default constructor leaves Name null.
            writer.Write(Name);
            writer.Write(RequiredLevel);
            writer.Write(InstanceType);
            writer.Write(ExpireAfterMins);

        }
    }
}
