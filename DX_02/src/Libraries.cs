/*
 * The map image libraries, indexed by a cell's BackIndex: files in the Data/Map folder beside the
 * editor, read with the client's MLibrary. CellDetail's preview draws from them; a missing library
 * file or image, or a BackIndex with no library, gives the client's blank placeholder.
 */
using System;
using System.IO;
using System.Linq;
using Client.MirGraphics;

namespace DX_02
{
    public static class Libraries
    {
        public static readonly MLibrary[] MapLibs = new[] { "Tiles", "SmallTiles", "Objects" }
            .Select(name => new MLibrary(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Map", name))).ToArray();
    }
}
