/*
 * Shows up to three socket slots for one item and rebuilds its cells each time it is shown or
 * refreshed. Show positions the dialog and calls Refresh. Refresh stores the item in the static
 * Item field, disposes the previous cells and lock images, then builds one cell per entry of the
 * item's ItemSockets array. A null socket becomes a disabled, grey-bordered cell under a lock
 * image; a filled socket becomes an enabled cell holding its equipped shard, with border colour
 * and hint taken from ProfessionTradeShardCraftingRules. Hide disposes everything and clears Item,
 * and GetCell finds a filled cell by socket id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirGraphics;
using Client.MirControls;
using Client.MirNetwork;
using C = ClientPackets;
using Client.MirObjects;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public class ItemSocketsDialog : MirImageControl
    {
        MirButton CloseButton;

        /// <summary>
        /// Static, so every instance of this dialog shares it; Refresh sets it and Hide sets it
        /// back to null.
        /// </summary>
        public static UserItem Item;
        /// <summary>
        /// Refresh fills one entry per socket of the item, so an item with more than three sockets
        /// would index past this array.
        /// </summary>
        public MirItemCell[] Grid = new MirItemCell[3];
        public int StartIndex = 0;
        MirImageControl[] LockedSocket = new MirImageControl[3];
        public bool InitDefaultLocation = false;
        public ItemSocketsDialog()
        {
                        Library = Libraries.Prguse;
                        Index = 1111;

            Movable = true;
            Sort = true;

            Grid = new MirItemCell[3];
            Visible = false;
            LockedSocket = new MirImageControl[3];

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(133, 2),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();
        }

        public void Hide()
        {
            Item = null;
            // Disposed cells and lock images stay in the arrays; the next Refresh disposes
            // whatever is there before it builds new ones.
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i] != null)
                {
                    Grid[i].Item = null;
                    Grid[i].Dispose();
                }
            }
            for (int i = 0; i < LockedSocket.Length; i++)
            {
                if (LockedSocket[i] != null)
                    LockedSocket[i].Dispose();
            }
            Visible = false;
        }
        public void Show(UserItem item, Point location)
        {
            Location = location;
            Refresh(item);
            BringToFront();
        }

        public void Refresh(UserItem item)
        {
            // item must be non-null, because its ItemSockets array is read below.
            Item = item;

            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i] != null)
                {
                    Grid[i].Item = null;
                    Grid[i].Dispose();
                }
            }
            for (int i = 0; i < LockedSocket.Length; i++)
            {
                if (LockedSocket[i] != null)
                    LockedSocket[i].Dispose();
            }

            // Cells sit 38 pixels apart from x 22, so socket 0 is at 22, socket 1 at 60 and socket
            // 2 at 98, which leaves a 4-pixel gap between the 34-wide cells.
            for (int i = 0; i < Item.ItemSockets.Length; i++)
            {
                // A null socket entry becomes a locked, disabled cell, and the lock image is drawn
                // at the same spot.
                if (Item.ItemSockets[i] == null)
                {
                    Grid[i] = new MirItemCell
                    {
                        ItemSlot = i,
                        GridType = MirGridType.ItemSockets,
                        Parent = this,
                        Size = new Size(34, 30),
                        Location = new Point(22 + 38 * i, 16),
                        Locked = true,
                        Enabled = false,
                        BorderColour = Color.Gray
                    };
                    LockedSocket[i] = new MirImageControl
                    {
                        Index = 1122,
                        Library = Libraries.Prguse,
                        Parent = this,
                        Location = new Point(22 + 38 * i, 16),
                        Visible = true
                    };

                }
                else
                {
                    UserItem equippedShard = Item.ItemSockets[i].EquippedShard;
                    Color socketDisplayColor = ProfessionTradeShardCraftingRules.GetSocketDisplayColor(
                        Item.ItemSockets[i].Type,
                        equippedShard,
                        GameScene.Scene?.ProfessionTradeCraftersShardItemIndexes);
                    // An unequipped socket shows its type name, an equipped crafter's shard
                    // display item shows "Special", and any other equipped shard gets an empty
                    // hint.
                    string hoverHint = !Item.ItemSockets[i].IsEquipped
                        ? Item.ItemSockets[i].Type.ToString()
                        : ProfessionTradeShardCraftingRules.IsCraftersShardDisplayItem(
                            equippedShard,
                            GameScene.Scene?.ProfessionTradeCraftersShardItemIndexes)
                            ? "Special"
                            : string.Empty;

                    Grid[i] = new MirItemCell
                    {
                        ItemSlot = i,
                        GridType = MirGridType.ItemSockets,
                        Parent = this,
                        Size = new Size(34, 30),
                        Location = new Point(22 + 38 * i, 16),
                        Item = Item.ItemSockets[i].EquippedShard,
                        Locked = false,
                        Enabled = true,
                        SocketId = Item.ItemSockets[i].Id,
                        SocketType = Item.ItemSockets[i].Type,
                        Border = true,
                        BorderColour = socketDisplayColor,
                        Hint = hoverHint
                    };
                }
            }
            Visible = true;
        }

        /// <summary>
        /// Returns the first cell that holds a shard and whose SocketId matches. Cells without an
        /// item are skipped, including every locked position, so asking for an empty socket gives
        /// null.
        /// </summary>
        public MirItemCell GetCell(Guid socketId)
        {
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i].Item == null)
                    continue;

                if (Grid[i].SocketId != socketId)
                    continue;

                return Grid[i];
            }

            return null;
        }
    }
}
