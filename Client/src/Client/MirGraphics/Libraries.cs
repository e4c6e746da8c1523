/*
 * The client's image libraries, each a file in the Data folder beside the client (the helper
 * pets' in Data/Pet, numbered). A library reads its file only when first drawn from.
 */
using System;
using System.IO;

namespace Client.MirGraphics
{
    public static class Libraries
    {
        public static readonly string DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        public static readonly MLibrary
            Prguse = Make("Prguse"), Prguse2 = Make("Prguse2"), Prguse3 = Make("Prguse3"), Prguse4 = Make("Prguse4"),
            NewUI = Make("NewUI"), Items = Make("Items"), StateItems = Make("StateItems"), StateEffect = Make("StateEffect"),
            PLE = Make("PLE"), Title = Make("Title"), Cards = Make("Cards"), MiniMap = Make("MiniMap"),
            MagIcon3 = Make("MagIcon3"), Emojis = Make("Emojis"), Help = Make("Help");

        /// <summary>Helper pet libraries: 18 plus a PetSystemType value (at most 99).</summary>
        public static readonly MLibrary[] Pets = new MLibrary[118];

        static Libraries()
        {
            for (int i = 0; i < Pets.Length; i++) Pets[i] = Make(Path.Combine("Pet", i.ToString("00")));
        }

        private static MLibrary Make(string name)
        {
            return new MLibrary(Path.Combine(DataPath, name));
        }
    }
}
