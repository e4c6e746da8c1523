/*
 * Runs the crafting window: a chosen recipe decides how many of the eight material slots open, and
 * the labels show its gold cost, success chance and output item. Update is the single refresh
 * point; it wipes every slot, unlocks the source cells of any placed materials, then applies
 * ChosenItem if one is set. Show and Hide both end in Update, so opening or closing the window
 * always discards materials already placed. The craft button reads the filled slots and sends a
 * start request only after the count and busy checks pass.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class CraftingPanel : MirImageControl
    {
        private MirImageControl[] CoveringShit = new MirImageControl[3];
        /// <summary>
        /// Overlay images that cover slots the current recipe does not use; Update shows all eight,
        /// then hides one per required material.
        /// </summary>
        private MirImageControl[] LockedSpot = new MirImageControl[8];

        /// <summary>
        /// Material slots indexed to match their ItemSlot and LockedSpot; the top row holds slots 0
        /// to 2 and the bottom row holds 3 to 7.
        /// </summary>
        public MirItemCell[] ItemCells = new MirItemCell[8];
        public static UserItem[] Items = new UserItem[8];
        private MirLabel GoldLabel;
        private MirLabel OutputLabel;
        private MirLabel SuccessLabel;
        private MirButton CloseButton, CraftButton;
        /// <summary>
        /// Preview of the recipe's product with its amount, visible only while a recipe is chosen.
        /// </summary>
        private MirCraftingCell Output;

        /// <summary>
        /// Recipe that drives Update; while it is null, Update leaves every slot disabled and
        /// locked and the craft button only posts an error line.
        /// </summary>
        public CraftingInfo ChosenItem = null;

        public CraftingPanel()
        {
            Index = 1110;
            Library = Libraries.Prguse;
            Movable = true;
            Sort = true;
            Location = BottomRight;

            // Lock overlays use the same two rows as the item cells: i = 0..2 gives x = 109, 152,
            // 195 at y 44, and i = 3..7 gives x = 73, 112, 151, 190, 229 at y 86.
            for (int i = 0; i < LockedSpot.Length; i++)
            {
                if (i < 3)
                {
                    LockedSpot[i] = new MirImageControl
                    {
                        Index = 1124,
                        Library = Libraries.Prguse,
                        Parent = this,
                        Location = new Point(109 + (43 * i), 44),
                        Visible = true,
                    };
                }
                else
                {
                    LockedSpot[i] = new MirImageControl
                    {
                        Index = 1124,
                        Library = Libraries.Prguse,
                        Parent = this,
                        Location = new Point(73 + (39*(i-3)), 86),
                        Visible = true,
                    };
                }
            }

            #region ItemCells
            ItemCells[0] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(108, 44),
                ItemSlot = 0
            };
            // Clicking a filled slot hands the material back by unlocking the linked OldCell and
            // clearing both the link and the item; a slot with no OldCell ignores the click. The
            // same handler is repeated for each slot.
            ItemCells[0].Click += (o, e) =>
            {
                if (ItemCells[0].OldCell != null)
                {
                    ItemCells[0].OldCell.Locked = false;
                    ItemCells[0].OldCell = null;
                    ItemCells[0].Item = null;
                }
            };

            ItemCells[1] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(151, 44),
                ItemSlot = 1
            };
            ItemCells[1].Click += (o, e) =>
            {
                if (ItemCells[1].OldCell != null)
                {
                    ItemCells[1].OldCell.Locked = false;
                    ItemCells[1].OldCell = null;
                    ItemCells[1].Item = null;
                }
            };

            ItemCells[2] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(194, 44),
                ItemSlot = 2
            };
            ItemCells[2].Click += (o, e) =>
            {
                if (ItemCells[2].OldCell != null)
                {
                    ItemCells[2].OldCell.Locked = false;
                    ItemCells[2].OldCell = null;
                    ItemCells[2].Item = null;
                }
            };

            ItemCells[3] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(73, 86),
                ItemSlot = 3
            };
            ItemCells[3].Click += (o, e) =>
            {
                if (ItemCells[3].OldCell != null)
                {
                    ItemCells[3].OldCell.Locked = false;
                    ItemCells[3].OldCell = null;
                    ItemCells[3].Item = null;
                }
            };

            ItemCells[4] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(112, 86),
                ItemSlot = 4
            };
            ItemCells[4].Click += (o, e) =>
            {
                if (ItemCells[4].OldCell != null)
                {
                    ItemCells[4].OldCell.Locked = false;
                    ItemCells[4].OldCell = null;
                    ItemCells[4].Item = null;
                }
            };

            ItemCells[5] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(151, 86),
                ItemSlot = 5
            };
            ItemCells[5].Click += (o, e) =>
            {
                if (ItemCells[5].OldCell != null)
                {
                    ItemCells[5].OldCell.Locked = false;
                    ItemCells[5].OldCell = null;
                    ItemCells[5].Item = null;
                }
            };

            ItemCells[6] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(190, 86),
                ItemSlot = 6
            };
            ItemCells[6].Click += (o, e) =>
            {
                if (ItemCells[6].OldCell != null)
                {
                    ItemCells[6].OldCell.Locked = false;
                    ItemCells[6].OldCell = null;
                    ItemCells[6].Item = null;
                }
            };

            ItemCells[7] = new MirItemCell
            {
                BorderColour = Color.Lime,
                GridType = MirGridType.Crafting,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(229, 86),
                ItemSlot = 7
            };
            ItemCells[7].Click += (o, e) =>
            {
                if (ItemCells[7].OldCell != null)
                {
                    ItemCells[7].OldCell.Locked = false;
                    ItemCells[7].OldCell = null;
                    ItemCells[7].Item = null;
                }
            };
            #endregion

            #region Output cell
            // Starts hidden; Update fills in the item and count and reveals it once a recipe is
            // set.
            Output = new MirCraftingCell
            {
                Location = new Point(100, 140),
                Visible = false,
                Parent = this,
                BorderColour = Color.Lime,
            };
            #endregion

            CloseButton = new MirButton
            {
                HoverIndex = 360,
                Index = 361,
                Location = new Point(Size.Width - 25, 3),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
                Hint = "Close"
            };
            // Closing goes through Hide, so the recipe is dropped and every placed material is
            // unlocked, not just hidden.
            CloseButton.Click += (o, e) => Hide();

            CraftButton = new MirButton
            {
                HoverIndex = 360,
                Index = 361,
                Location = new Point(230, 186),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
                Hint = "Start Crafting"
            };
            // Gathers the UniqueID of every filled slot, then checks that the number of filled
            // slots matches the recipe's material count and that no craft is already running
            // before sending the request.
            CraftButton.Click += (o, e) =>
            {
                int FilledCellCount = 0;
                // IDs are collected in slot order, so the request lists materials in the same
                // order as the recipe's ItemList.
                List<ulong> MaterialIndex = new List<ulong>();
                if (ChosenItem != null)
                {
                    foreach (var cell in ItemCells)
                    {
                        if (cell.Item != null)
                        {
                            MaterialIndex.Add(cell.Item.UniqueID);
                            FilledCellCount += 1;
                        }
                    }
                    // Only the count is compared: a recipe with 3 materials and 2 filled slots
                    // prints the prompt, and 3 filled slots moves on to the busy check.
                    if (FilledCellCount != ChosenItem.ItemList.Count)
                        GameScene.Scene.ChatDialog.ReceiveChat("Fill all the cells with the required items", ChatType.System, false, "", 0);
                    else if (GameScene.Scene.CraftingLeft > 0)
                        GameScene.Scene.ChatDialog.ReceiveChat("You can only craft one item at a time", ChatType.System, false, "", 0);
                    else
                        Network.Enqueue(new StartCraftingItem { ItemIndex = ChosenItem.UniqueIndex, MaterialIndex = MaterialIndex });
                }
                else
                    GameScene.Scene.ChatDialog.ReceiveChat("You have an error please contant Daltarel", ChatType.System, false, "", 0);
            };

            GoldLabel = new MirLabel
            {
                Text = "Free",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                Location = new Point(40, 189),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            SuccessLabel = new MirLabel
            {
                Text = "Success chance : 0%",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                Location = new Point(150, 149),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            OutputLabel = new MirLabel
            {
                Text = "Output : ",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                Location = new Point(40, 147),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
        }
        /// <summary>
        /// Rebuilds the whole panel from ChosenItem, starting from a fully cleared and locked state
        /// every time.
        /// </summary>
        public void Update()
        {
            #region Clean items and cells
            foreach (var item in LockedSpot)
                item.Visible = true;

            // Releasing OldCell unlocks the cell the material was linked from; disabling the slot
            // and clearing its hint keeps unused slots inert until the recipe loop enables them
            // again.
            foreach (MirItemCell cell in ItemCells)
            {
                if (cell.OldCell != null)
                {
                    cell.OldCell.Locked = false;
                    cell.OldCell = null;
                }
                cell.Item = null;
                cell.Enabled = false;
                cell.Hint = string.Empty;
            }
            SuccessLabel.Text = "Success chance : 0%";
            GoldLabel.Text = "";
            Output.Visible = false;
            #endregion

            if (ChosenItem == null)
                return;

            // Gold uses thousands separators, so 12500 shows as "12,500", and a requirement of 0
            // or less shows "Free".
            GoldLabel.Text = ChosenItem.GoldReq > 0 ? ChosenItem.GoldReq.ToString("#,##0") : "Free";
            SuccessLabel.Text = "Success chance : " + ChosenItem.Chance.ToString() + "%";
            Output.Item = ChosenItem.Item;
            Output.CountLabel.Text = ChosenItem.Amount.ToString();
            Output.Visible = true;

            #region Set needed stuff
            // Enables one slot per recipe material and stops at ItemList.Count. For a 3-material
            // recipe, slots 0 to 2 open and lose their overlays, while slots 3 to 7 stay disabled
            // and covered. The loop bound stops at eight slots whatever the count.
            for (int i = 0; i < ItemCells.Length; i++)
            {
                if (i == ChosenItem.ItemList.Count)
                    break;
                ItemCells[i].Enabled = true;
                LockedSpot[i].Visible = false;
                ItemCells[i].Hint = "[Recipe]\nMaterial : " + ChosenItem.ItemList[i].ItemReq.Name + "\nAmount : " + ChosenItem.ItemList[i].Amount.ToString();
                // Each slot stores the required item and amount so it can match what is dropped
                // into it.
                ItemCells[i].CraftItem = ChosenItem.ItemList[i].ItemReq;
                ItemCells[i].CraftAmount = ChosenItem.ItemList[i].Amount;
            }
            #endregion
        }
        /// <summary>
        /// ChosenItem is cleared before Update, so Update wipes and unlocks everything and then
        /// returns early with an empty panel.
        /// </summary>
        public void Hide()
        {
            if (!Visible)
                return;

            Visible = false;
            ChosenItem = null;
            Update();
        }

        /// <summary>
        /// Opens the inventory alongside the panel so materials can be dragged in; the Update here
        /// clears slots even when the panel was already visible.
        /// </summary>
        public void Show()
        {
            if (!Visible)
                Visible = true;

            GameScene.Scene.InventoryDialog.Show();
            Update();
        }
    }
}
