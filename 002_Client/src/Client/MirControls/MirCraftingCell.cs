/*
 * The output cell of the crafting window: shows the image of the item a recipe makes, with the
 * amount it makes in CountLabel at its bottom left.
 */
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirControls
{
    public class MirCraftingCell : MirImageControl
    {
        public readonly MirLabel CountLabel;
        private ItemInfo _item;

        public ItemInfo Item
        {
            get { return _item; }
            set { _item = value; Index = value?.Image ?? 0; }
        }

        public MirCraftingCell()
        {
            Library = Libraries.Items;
            Size = new Size(36, 32);
            CountLabel = new MirLabel { Parent = this, AutoSize = true, NotControl = true, ForeColour = Color.Yellow, Location = new Point(2, 18) };
        }
    }
}
