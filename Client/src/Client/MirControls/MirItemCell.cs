/*
 * A cell that shows one item: the UserItem at ItemSlot in the array of its GridType (the user's
 * inventory, equipment, quest or profession bag, storage), or, for a grid with no such array (a
 * socket, the inspected player's equipment), the item given to the cell itself. An item shown gets
 * its ItemInfo from the scene's list. It draws the item's image from Library (the Items library
 * unless set) in its middle, tinted by ForeColour and in greys while Locked or picked up, with the
 * count of a stack over it. SocketId and SocketType name the socket a socket cell shows.
 * The pointer over it shows the item's tooltip; a right click on an item with sockets opens the
 * socket window beside the window that holds the cell. A left click picks the item up
 * (GameScene.SelectedCell; a recipe's preview, TradeProfessionPreview, is not picked up), a second
 * click on another cell asks the server to move it there: bag to storage and back, a bag item onto
 * the body if the profession rules let it be worn, a shard into a socket and out to the bag; a
 * material the recipe of a crafting cell asks for is placed there,
 * its own cell (OldCell) locked. Locked cells take no click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using C = ClientPackets;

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
        // Professions: a crafting material cell holds the material and amount its recipe asks for.
        public ItemInfo CraftItem;
        public int CraftAmount;
        public bool SuppressNextTradeMatSlotClickClear;
        public event EventHandler ItemCraftAssign;
        private UserItem _item;
        private static readonly Font CountFont = new Font(Settings.FontName, 7F);

        public MirItemCell()
        {
            DrawImage = false;
            MouseEnter += (o, e) => { if (Item != null) GameScene.Scene?.CreateItemLabel(Item); };
            MouseLeave += (o, e) => GameScene.Scene?.DisposeItemLabel();
        }

        public UserItem[] ItemArray
        {
            get
            {
                switch (GridType)
                {
                    case MirGridType.Inventory: return GameScene.User?.Inventory;
                    case MirGridType.Equipment: return GameScene.User?.Equipment;
                    case MirGridType.QuestInventory: return GameScene.User?.QuestInventory;
                    case MirGridType.ProfessionInventory: return GameScene.User?.ProfessionInventory;
                    case MirGridType.Storage: return GameScene.Storage;
                    default: return null;
                }
            }
        }

        public UserItem Item
        {
            get
            {
                UserItem[] array = ItemArray;
                UserItem item = array == null ? _item : ItemSlot >= 0 && ItemSlot < array.Length ? array[ItemSlot] : null;
                if (item != null && item.Info == null) GameScene.Bind(item);
                return item;
            }
            set
            {
                UserItem[] array = ItemArray;
                if (array == null) _item = value;
                else if (ItemSlot >= 0 && ItemSlot < array.Length) array[ItemSlot] = value;
            }
        }

        /// <summary>Cells are drawn anew each frame from their state; once redrawn, a cell draws its border in BorderColour too.</summary>
        public void Redraw()
        {
            Border = true;
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            if (Locked) return;
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Right && Item?.ItemSockets.Length > 0)
            {
                MirControl window = this;
                while (window.Parent != null && !(window.Parent is MirScene)) window = window.Parent;
                GameScene.Scene.ItemSocketsDialog.Show(Item, new Point(window.DisplayLocation.X + window.Size.Width, DisplayLocation.Y));
            }
            if (e.Button != MouseButtons.Left) return;
            MirItemCell from = GameScene.SelectedCell;
            if (from == null)
            {
                if (Item != null && GridType != MirGridType.TradeProfessionPreview) GameScene.SelectedCell = this;
                return;
            }
            GameScene.SelectedCell = null;
            if (from == this || from.Item == null) return;
            if ((GridType == MirGridType.Crafting || GridType == MirGridType.TradeProfessionCrafting) && OldCell == null && from.Item.Info.Name == CraftItem?.Name)
            {
                Item = from.Item;
                OldCell = from;
                from.Locked = true;
                return;
            }
            Packet p = MoveTo(from);
            if (p != null) Network.Enqueue(p);
        }

        /// <summary>The request that moves the item of from into this cell, or null where no move between these grids exists.</summary>
        private Packet MoveTo(MirItemCell from)
        {
            if (from.GridType == MirGridType.Inventory && GridType == MirGridType.Equipment && GameScene.User.CanEquip(from.Item, ItemSlot))
                return new C.EquipItem { Grid = from.GridType, UniqueID = from.Item.UniqueID, To = ItemSlot };
            if (from.GridType == MirGridType.Inventory && GridType == MirGridType.Storage)
                return new C.StoreItem { From = from.ItemSlot, To = ItemSlot };
            if (from.GridType == MirGridType.Storage && GridType == MirGridType.Inventory)
                return new C.TakeBackItem { From = from.ItemSlot, To = ItemSlot };
            if (from.GridType == MirGridType.Inventory && GridType == MirGridType.ItemSockets && Item == null && from.Item.CanEquipToSocket(SocketType))
                return new C.MoveSocketShard { GridFrom = from.GridType, GridTo = GridType, ShardUniqueID = from.Item.UniqueID, ItemUniqueID = ItemSocketsDialog.Item.UniqueID, SocketId = SocketId, ToIndex = ItemSlot };
            if (from.GridType == MirGridType.ItemSockets && GridType == MirGridType.Inventory && Item == null)
                return new C.MoveSocketShard { GridFrom = from.GridType, GridTo = GridType, ShardUniqueID = from.Item.UniqueID, ItemUniqueID = ItemSocketsDialog.Item.UniqueID, SocketId = from.SocketId, ToIndex = ItemSlot };
            return null;
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            UserItem item = Item;
            if (item?.Info == null) return;

            MLibrary library = Library ?? Libraries.Items;
            Size size = library.GetTrueSize(item.Image);
            Point location = new Point(DisplayLocation.X + (Size.Width - size.Width) / 2, DisplayLocation.Y + (Size.Height - size.Height) / 2);
            library.Draw(item.Image, location, ForeColour, false, Opacity, Locked || GrayScale || GameScene.SelectedCell == this);

            if (item.Info.StackSize > 1 && item.Count > 1)
                TextRenderer.DrawText(CMain.Graphics, item.Count.ToString(), CountFont, DisplayRectangle, Color.Yellow, TextFormatFlags.Right | TextFormatFlags.Bottom);
        }
    }
}
