/*
 * A cell that shows one item: the UserItem at ItemSlot in the array of its GridType (the user's
 * inventory, quest or profession bag), or, for a grid with no such array, the item given to the
 * cell itself. It draws the item's image from Library (the Items library unless set) in its
 * middle, in greys while Locked, with the count of a stack over it. OldCell is the cell an item
 * came from; SocketId and SocketType name the socket a socket cell shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirGraphics;
using Client.MirScenes;

namespace Client.MirControls
{
    public class MirItemCell : MirImageControl
    {
        public int ItemSlot;
        public MirGridType GridType;
        public bool Locked;
        public MirItemCell OldCell;
        public Guid SocketId;
        public SocketType SocketType;
        private UserItem _item;
        private static readonly Font CountFont = new Font(Settings.FontName, 7F);

        public MirItemCell()
        {
            DrawImage = false;
        }

        public UserItem[] ItemArray
        {
            get
            {
                switch (GridType)
                {
                    case MirGridType.Inventory: return GameScene.User?.Inventory;
                    case MirGridType.QuestInventory: return GameScene.User?.QuestInventory;
                    case MirGridType.ProfessionInventory: return GameScene.User?.ProfessionInventory;
                    default: return null;
                }
            }
        }

        public UserItem Item
        {
            get
            {
                UserItem[] array = ItemArray;
                if (array == null) return _item;
                return ItemSlot >= 0 && ItemSlot < array.Length ? array[ItemSlot] : null;
            }
            set
            {
                UserItem[] array = ItemArray;
                if (array == null) _item = value;
                else if (ItemSlot >= 0 && ItemSlot < array.Length) array[ItemSlot] = value;
            }
        }

        /// <summary>Cells are drawn anew each frame from their state, so there is nothing kept to redraw.</summary>
        public void Redraw()
        {
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            UserItem item = Item;
            if (item?.Info == null) return;

            MLibrary library = Library ?? Libraries.Items;
            Size size = library.GetTrueSize(item.Image);
            Point location = new Point(DisplayLocation.X + (Size.Width - size.Width) / 2, DisplayLocation.Y + (Size.Height - size.Height) / 2);
            library.Draw(item.Image, location, Color.White, false, Opacity, Locked || GrayScale);

            if (item.Info.StackSize > 1 && item.Count > 1)
                TextRenderer.DrawText(CMain.Graphics, item.Count.ToString(), CountFont, DisplayRectangle, ForeColour, TextFormatFlags.Right | TextFormatFlags.Bottom);
        }
    }
}
