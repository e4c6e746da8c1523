/*
 * The map image libraries, indexed by a cell's BackIndex. CellDetail's preview draws from them; a
 * missing library file or image gives the client's blank placeholder.
 */
using System.Linq;
using Client.MirGraphics;

namespace DX_02
{
    public static class Libraries
    {
        public static readonly MLibrary[] MapLibs = new[] { "Data/Map/Tiles", "Data/Map/SmallTiles", "Data/Map/Objects" }.Select(file => new MLibrary(file)).ToArray();
    }
}
