/*
 * Carries one crafting index, read and written as a single 32-bit integer, four bytes in the
 * stream.
 */
using System.IO;

namespace Client
{
    public class RecipeInfo
    {
        public int CraftingIndex;

        public RecipeInfo()
        {
        }

        public RecipeInfo(BinaryReader reader)
        {
            CraftingIndex = reader.ReadInt32();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(CraftingIndex);
        }
    }
}
