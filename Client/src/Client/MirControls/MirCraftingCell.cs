/*
 * A cell that shows what a recipe makes: the image of Item from the Items library in its middle,
 * and the amount in CountLabel at its lower right.
 */
using System.Drawing;
using System.Windows.Forms;
using Client.MirGraphics;

namespace Client.MirControls
{
    public class MirCraftingCell : MirControl
    {
        public ItemInfo Item;
        public readonly MirLabel CountLabel;

        public MirCraftingCell()
        {
            Size = new Size(36, 32);
            CountLabel = new MirLabel { Parent = this, Size = Size, DrawFormat = TextFormatFlags.Right | TextFormatFlags.Bottom, NotControl = true };
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            if (Item == null) return;
            Size size = Libraries.Items.GetTrueSize(Item.Image);
            Libraries.Items.Draw(Item.Image, new Point(DisplayLocation.X + (Size.Width - size.Width) / 2, DisplayLocation.Y + (Size.Height - size.Height) / 2), Color.White, false);
        }
    }
}
