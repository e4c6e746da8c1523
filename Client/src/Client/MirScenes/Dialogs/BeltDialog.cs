/*
 * The belt: the bag's first slots (before the bag window's grid, which starts at slot 7) as a
 * row of cells above the bottom bar, for potions and scrolls kept at hand.
 */
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public sealed class BeltDialog : MirControl
    {
        public MirItemCell[] Grid = new MirItemCell[7];

        public BeltDialog()
        {
            Size = new Size(Grid.Length * 38 + 4, 38);
            Location = new Point(Settings.ScreenWidth / 2 - Size.Width / 2 - 150, Settings.ScreenHeight - 150);
            BackColour = Color.FromArgb(120, 0, 0, 0);
            for (int i = 0; i < Grid.Length; i++)
                Grid[i] = new MirItemCell { Parent = this, ItemSlot = i, GridType = MirGridType.Inventory, Library = Libraries.Items, Location = new Point(2 + i * 38, 3) };
        }

        public MirItemCell GetCell(ulong id)
        {
            for (int i = 0; i < Grid.Length; i++)
                if (Grid[i].Item != null && Grid[i].Item.UniqueID == id) return Grid[i];
            return null;
        }
    }
}
