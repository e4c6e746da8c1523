/*
 * Builds and runs the bag window. It holds a 100-cell main grid split into two 50-cell pages, plus
 * separate quest and profession grids, all drawn over the same area. Tab buttons set the Showing
 * flags and call Button_Click. That call hides everything through Reset, then shows only the
 * chosen set of cells. Process is called repeatedly to refresh currency text and weekly-cap hints,
 * and to switch the grade animations in GridEff on or off for the matching Grid cells.
 * Disenchanting and buying a bag row only enqueue packets after the player clicks Yes in a message
 * box.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using System.Drawing;
using System;
using System.Linq;
using System.Collections.Generic;
using S = ServerPackets;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Cells are found by item unique ID across this dialog's grids and the belt and character
    /// dialogs. DisplayItemGridEffect uses that lookup to play a one-shot effect over the cell.
    /// </summary>
    public sealed class InventoryDialog : MirImageControl
    {
        public MirImageControl WeightBar;
        /// <summary>
        /// Invisible 8x8 buttons placed on the same points as the matching value labels. They exist
        /// to carry hover hints, which Process rewrites each time it runs.
        /// </summary>
        public MirButton ProfessionLabel, ValorPointLabel, ConquestLabel, HonorLabel;
        /// <summary>
        /// Main bag cells: index i holds server slot 7 + i, so indexes 0–49 form page one and 50–99
        /// form page two. GridEff holds one grade overlay per Grid cell at the same index, and
        /// Process relies on both arrays having equal length.
        /// </summary>
        public CustomMirItemCell[] Grid;
        public MirAnimatedControl[] GridEff;

        /// <summary>
        /// These cells number their slots from 0 and share the bag area with Grid, so only one set
        /// may be visible at a time.
        /// </summary>
        public CustomMirItemCell[] QuestGrid, ProfessionGrid;
        public MirButton CloseButton, Goldbtn;

        public MirButton DismantleButton, ClearSelectionButton;

        public MirLabel GoldLabel, GameGoldLabel;

        /// <summary>
        /// One lock image per page-two row; RefreshInventory2 hides the first rowCount of them, one
        /// for each row already bought.
        /// </summary>
        public MirImageControl[] LockBar = new MirImageControl[5];
        /// <summary>
        /// Set by the tab buttons before Button_Click runs; Process reads ShowingQuest and
        /// ShowingProfession to turn off grade animations.
        /// </summary>
        public bool ShowingPage2 = false;
        public bool ShowingQuest = false;
        public bool ShowingProfession = false;
        public MirLabel ProfessionLabelValue,
        ValorPointLabelValue,
        ConquestLabelValue ,
        HonorLabelValue;

        public MirButton ItemButton, ItemButton2,
        ProfessionButton,
        QuestButton,
        AddButton;

        public InventoryDialog()
        {
            Index = 2183;
            Library = Libraries.NewUI;
            Movable = true;
            Sort = true;
            Visible = false;
            DrawImage = true;

            // The four value labels show numbers that Process formats on every call; "0" is only
            // the text shown before the first Process call.
            ProfessionLabelValue = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Location = new Point(148, 312),
                Sound = SoundList.Gold,
                Font = new Font(Settings.FontName, 8F),
                Text = "0"
            };

            ValorPointLabelValue = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Location = new Point(266, 312),
                Font = new Font(Settings.FontName, 8F),
                Text = "0"
            };

            HonorLabelValue = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Location = new Point(148, 338),
                Font = new Font(Settings.FontName, 8F),
                Text = "0"
            };

            ConquestLabelValue = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Location = new Point(266, 338),
                Font = new Font(Settings.FontName, 8F),
                Text = "0"
            };

            // DrawImage false keeps this hint button invisible, so the value label at the same
            // point still shows while this control supplies the hover text.
            ProfessionLabel = new MirButton
            {
                Index = 24,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(8, 8),
                Location = new Point(148, 312),
                Hint = " Profession",
                DrawImage = false,
            };

            ValorPointLabel = new MirButton
            {
                Index = 24,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(8, 8),
                Location = new Point(266, 312),
                Hint = " ValorPoint",
                DrawImage = false,
            };

            HonorLabel = new MirButton
            {
                Index = 24,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(8, 8),
                Location = new Point(148, 338),
                Hint = " Honor",
                DrawImage = false,
            };

            ConquestLabel = new MirButton
            {
                Index = 24,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(8, 8),
                Location = new Point(266, 338),
                Hint = " Conquest",
                DrawImage = false,
            };
            // With DrawImage false and NotControl set, this bar neither draws nor takes mouse
            // input here.
            WeightBar = new MirImageControl
            {
                Index = 24,
                Library = Libraries.Prguse,
                Location = new Point(182, 217),
                Parent = this,
                DrawImage = false,
                NotControl = true,

            };
            Goldbtn = new MirButton
            {
                Index = 406,
                HoverIndex = 406,
                Movable = true,
                PressedIndex = 416,
                Library = Libraries.Prguse3,
                Location = new Point(80, 285),
                Parent = this,
                Sound = SoundList.ButtonA,
                Hint = "Gold",
                Visible = true
            };
            // Works only when no cell is picked up, and toggles gold pickup. Pickup can become
            // true only when Gold is not zero, and a second click always sets it back to false.
            // For example, Gold 0 with PickedUpGold false gives false.
            Goldbtn.Click += (o, e) => { if (GameScene.SelectedCell == null) GameScene.PickedUpGold = !GameScene.PickedUpGold && GameScene.Gold != 0; };

            // Stays hidden until RefreshEnchantUI finds that the user can disenchant.
            DismantleButton = new MirButton
            {
                Index = 410,
                HoverIndex = 411,
                PressedIndex = 412,
                Library = Libraries.Prguse3,
                Location = new Point(436, 285),
                Sound = SoundList.ButtonA,
                Hint = "Disenchant - Select Items in bag by holding ctrl and right clicking the item",
                Visible = false,
                Parent = this
            };

            // Process shows this only while at least one Grid cell is selected.
            ClearSelectionButton = new MirButton { Index = 2416, HoverIndex = 2417, PressedIndex = 2418, Library = Libraries.NewUI, Location = new Point(466, 280), Sound = SoundList.ButtonA, Hint = "Clear Selected", Visible = false, Parent = this };
            ClearSelectionButton.Click += (o, e) =>
            {
                // Only main-bag selections are cleared; quest and profession cells are not
                // touched.
                for (int i = 0; i < Grid.Length; i++)
                {
                    Grid[i].Deselect();
                }
            };

            DismantleButton.Click += (o, e) =>
            {
                // names and uids stay in step: each selected cell that holds an item adds one
                // entry to both lists.
                List<string> names = new List<string>();
                List<ulong> uids = new List<ulong>();
                for (int i = 0; i < Grid.Length; i++)
                {
                    // Selected cells with no item are skipped, so a selection alone never sends a
                    // packet.
                    if (Grid[i].Selected && Grid[i].Item != null)
                    {
                        uids.Add((Grid[i].Item.UniqueID));
                        names.Add(Grid[i].Item.FriendlyName ?? "");
                    }
                }

                // With nothing collected, the player gets a chat hint and no confirmation box
                // opens.
                if (!uids.Any())
                {
                    GameScene.Scene.ChatDialog.ReceiveChat("You have not selected any items for disenchant, Select items by holding CTRL and using  right click you should see a yellow check icon", ChatType.System);
                    return;
                }

                // Builds the list shown in the box. Every name ends with a comma, and a line break
                // follows the names at index 5, 10, 15 and so on. With seven names a to g the text
                // is "a,b,c,d,e,f,\ng,", so the first line holds six names and each later full
                // line holds five.
                var cSerialized = "";
                for (int i = 0; i < names.Count; i++)
                {
                    var item = names[i];
                    // The += on item changes only the local copy; the names list itself is not
                    // modified.
                    cSerialized += item += ",";
                    if (i % 5 == 0 && i != 0)
                    {
                        cSerialized += "\n";
                    }
                }

                MirControls.MirLongMessageBox messageBox = new MirControls.MirLongMessageBox(string.Format("Disenchanting an item means it will be destroyed, This action cannot be undone.\n{0}\nAre you sure you want to disenchant?", cSerialized), MirControls.MirMessageBoxButtons.YesNo, true);
                // Packets go out only on Yes, one DisenchantItem for each unique ID collected when
                // the box opened, so the IDs sent are fixed at that moment.
                messageBox.YesButton.Click += (b, a) =>
                {
                    foreach (var item in uids)
                    {
                        Network.Enqueue(new ClientPackets.DisenchantItem { IDFrom = item });
                    }

                    // The selection is cleared right after sending, without waiting for any server
                    // reply.
                    for (int i = 0; i < Grid.Length; i++)
                    {
                        Grid[i].Deselect();
                    }
                };
                // Places the box 50 pixels right of and below the dialog's current position.
                messageBox.Location = new Point(Location.X + 50, Location.Y + 50);
                messageBox.Show();
            };

            // RefreshInventory2 shows this only on page two while fewer than five extra rows are
            // unlocked; Reset hides it again.
            AddButton = new MirButton { Index = 430, HoverIndex = 431, PressedIndex = 432, Library = Libraries.Prguse3, Location = new Point(468, 285), Parent = this, Size = new Size(72, 23), Sound = SoundList.ButtonA, Visible = false };
            AddButton.Click += (o1, e) =>
            {
                // The 150 in the text is display only; the request sent on Yes is a chat command
                // that carries no amount.
                MirMessageBox messageBox = new MirMessageBox(string.Format("Would you like to unlock 1 extra bag row (10 slots) for {0} GameGold?", 150u), MirControls.MirMessageBoxButtons.YesNo, true);
                messageBox.YesButton.Click += (o, a) =>
                {
                    Network.Enqueue(new ClientPackets.Chat { Message = "@ADDINVENTORYGG" });
                };
                messageBox.Show();
            };

            CloseButton = new MirButton { HoverIndex = 122, Index = 121, Location = new Point(492, 44), Library = Libraries.Prguse3, Parent = this, PressedIndex = 123, Sound = SoundList.ButtonA };
            // Closing goes through Hide, so it shares Hide's exception handling.
            CloseButton.Click += (o, e) => Hide();


            GoldLabel = new MirLabel { Parent = this, Location = new Point(151, 287), Size = new Size(100, 25), Sound = SoundList.Gold, Font = new Font(Settings.FontName, 8F), };
            // Same gold pickup toggle as Goldbtn, so clicking the amount also picks up gold.
            GoldLabel.Click += (o, e) => { if (GameScene.SelectedCell == null) GameScene.PickedUpGold = !GameScene.PickedUpGold && GameScene.Gold != 0; };

            GameGoldLabel = new MirLabel { Parent = this, Location = new Point(321, 286), Size = new Size(120, 14), Sound = SoundList.Gold, Font = new Font(Settings.FontName, 8F), };


            // Builds the 10 by 10 grid with index = 10 * y + x. Cell x sits 81 + 43x across.
            // Because of y % 5, rows 5–9 reuse the positions of rows 0–4, which is how both pages
            // share one area, and odd rows shift one pixel down. For example, index 57 is x 7, y
            // 5, slot 64, drawn at (382, 69).
            Grid = new CustomMirItemCell[10 * 10];
            GridEff = new MirAnimatedControl[10 * 10];
            for (int x = 0; x < 10; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    int index = 10 * y + x;
                    Grid[index] = new CustomMirItemCell
                    {
                        ItemSlot = 7 + index,
                        GridType = MirGridType.Inventory,
                        Library = Libraries.Items,
                        Size = new Size(38, 38),
                        Parent = this,
                        Location = new Point(81 + x * 42 + x, 68 + (y % 5) * 42 + (y % 2))
                    };

                    // The overlay for the same index sits at 77 + 43x across and 65 + 43 * (y % 5)
                    // down. It starts unanimated and is left for Process to show.
                    GridEff[index] = new MirAnimatedControl
                    {
                        Animated = false,
                        AnimationCount = 14,
                        AnimationDelay = 170,
                        Index = 2819,
                        Library = Libraries.Prguse2,
                        Location = new Point(100 + x * 42 + x - 23, 65 + (y % 5) * 42 + (y % 5)),
                        Loop = true,
                        Parent = this,
                        NotControl = true,
                        UseOffSet = true,
                        Blending = true,
                        BlendingRate = 1F,
                        Opacity = 1F
                    };

                    // Page two starts hidden; RefreshInventory or RefreshInventory2 later decides
                    // which page shows.
                    if (index >= 50) Grid[index].Visible = false;
                }
            }

            // Quest cells use the same layout as Grid but map slots 0–99 directly and start
            // hidden; Button_Click shows only those inside the user's quest bag.
            QuestGrid = new CustomMirItemCell[10 * 10];
            for (int i = 0; i < 10; i++) //x
            {
                for (int j = 0; j < 10; j++) //y
                {
                    int index = 10 * j + i;
                    QuestGrid[index] = new CustomMirItemCell
                    {
                        ItemSlot = 10 * j + i,
                        GridType = MirGridType.QuestInventory,
                        Library = Libraries.Items,
                        Parent = this,
                        Size = new Size(38, 38),
                        Location = new Point(81 + i * 42 + i, 68 + (j % 5) * 42 + (j % 2)),
                        Visible = false,
                    };
                }
            }

            // Profession cells mirror the quest grid: slots 0–99, hidden at first, and sized to
            // the profession bag by Button_Click.
            ProfessionGrid = new CustomMirItemCell[10 * 10];
            for (int i = 0; i < 10; i++) //x
            {
                for (int j = 0; j < 10; j++) //y
                {
                    int index = 10 * j + i;
                    ProfessionGrid[index] = new CustomMirItemCell
                    {
                        ItemSlot = 10 * j + i,
                        GridType = MirGridType.ProfessionInventory,
                        Library = Libraries.Items,
                        Parent = this,
                        Size = new Size(38, 38),
                        Location = new Point(81 + i * 42 + i, 68 + (j % 5) * 42 + (j % 2)),
                        Visible = false,
                    };
                }
            }

            // Five lock bars at 43-pixel steps line up with the five visible rows; they start
            // hidden.
            for (int i = 0; i < LockBar.Length; i++)
            {
                LockBar[i] = new MirImageControl { Index = 433, Library = Libraries.Prguse3, Location = new Point(80, 65 + i * 43), Parent = this, DrawImage = true, NotControl = true, Visible = false };
            }

            ItemButton = new MirButton
            {
                Index = 2075,
                Library = Libraries.NewUI,
                Location = new Point(52, 96),
                Parent = this,
                Size = new Size(72, 23),
                Sound = SoundList.ButtonA,
            };
            // Each tab click sets all three flags, so exactly one view is marked before
            // Button_Click shows it; page one clears all three.
            ItemButton.Click += (o, e) =>
            {
                ShowingPage2 = false;
                ShowingQuest = false;
                ShowingProfession = false;
                Button_Click(o, e);
            };


            ItemButton2 = new MirButton
            {
                Index = 2077,
                Library = Libraries.NewUI,
                Location = new Point(52, 148),
                Parent = this,
                Size = new Size(72, 23),
                Sound = SoundList.ButtonA ,
            };
            ItemButton2.Click += (o, e) =>
            {
                ShowingPage2 = true;
                ShowingQuest = false;
                ShowingProfession = false;
                Button_Click(o, e);
            };


            ProfessionButton = new MirButton
            {
                Index = 2730,
                HoverIndex = 2731,
                PressedIndex = 2732,
                Library = Libraries.NewUI,
                Location = new Point(52, 200),
                Parent = this,
                Size = new Size(72, 23),
                Sound = SoundList.ButtonA
            };
            ProfessionButton.Click += (o, e) =>
            {
                ShowingPage2 = false;
                ShowingQuest = false;
                ShowingProfession = true;
                Button_Click(o, e);
            };


            QuestButton = new MirButton
            {
                Index = 2080,
                Library = Libraries.NewUI,
                Location = new Point(52, 252),
                Parent = this,
                Size = new Size(72, 23),
                Sound = SoundList.ButtonA,
            };
            QuestButton.Click += (o, e) =>
            {
                ShowingPage2 = false;
                ShowingQuest = true;
                ShowingProfession = false;
                Button_Click(o, e);
            };
        }
        public void RefreshEnchantUI()
        {
            // A missing user hides the button as well; it shows only when a user exists and that
            // user's CanDisenchant is set.
            if (DismantleButton != null)
                DismantleButton.Visible = GameScene.User != null && GameScene.User.CanDisenchant;
        }

        /// <summary>
        /// Restarts the overlay with default frame settings and shows it for Rare and higher
        /// grades. For those grades it then swaps in a NewUI animation of 10 frames at 150 ms when
        /// this dialog is wider than 30 pixels. Process calls this on every run for each visible
        /// graded cell.
        /// </summary>
        public void Check(UserItem item, MirAnimatedControl control)
        {
            // These defaults are applied before the null check, so even a null item leaves the
            // control animated with 25 frames.
            control.Animated = true;
            control.Index = 0;
            control.AnimationCount = 0;
            control.AnimationCount = 25;
            control.AnimationDelay = 100;
            if (item != null)
            {
                // Process calls this only for grades above Common, so the None and Common cases
                // leave Visible unchanged.
                switch (item.Grade)
                {
                    case ItemGrade.None:
                        break;
                    case ItemGrade.Common:
                        break;
                    case ItemGrade.Rare:
                        control.Visible = true;
                        break;
                    case ItemGrade.Mythical:
                        control.Visible = true;
                        break;
                    case ItemGrade.Legendary:
                        control.Visible = true;
                        break;
                    case ItemGrade.Godly:
                        control.Visible = true;
                        break;
                    default:
                        break;
                }

                if (item.Grade == ItemGrade.Godly)
                {
                    // Size is the dialog's own size, not the overlay's; when this test fails, the
                    // 25-frame defaults set above stay in place.
                    if (Size.Width > 30)
                    {
                        control.Library = Libraries.NewUI;
                        control.Index = 2107;
                        control.AnimationCount = 10;
                        control.AnimationDelay = 150;
                    }
                }

                if (item.Grade == ItemGrade.Mythical)
                {
                    if (Size.Width > 30)
                    {
                        control.Library = Libraries.NewUI;
                        control.Index = 2147;
                        control.AnimationCount = 10;
                        control.AnimationDelay = 150;
                    }
                }

                if (item.Grade == ItemGrade.Legendary)
                {
                    if (Size.Width > 30)
                    {
                        control.Library = Libraries.NewUI;
                        control.Index = 2097;
                        control.AnimationCount = 10;
                        control.AnimationDelay = 150;
                    }
                }

                if (item.Grade == ItemGrade.Rare)
                {
                    if (Size.Width > 30)
                    {
                        control.Library = Libraries.NewUI;
                        control.Index = 2157;
                        control.AnimationCount = 10;
                        control.AnimationDelay = 150;
                    }
                }
            }
        }


        private void SortInventory(object sender, EventArgs e)
        {
        }
        private void Button_Click(object sender, EventArgs e)
        {
            // Page two needs more than 56 slots. With exactly 56, the page-two click opens the
            // same purchase prompt as AddButton instead of changing the view.
            if (GameScene.User.Inventory.Length == 56 && (sender == ItemButton2))
            {
                MirMessageBox messageBox = new MirMessageBox(string.Format("Would you like to unlock 1 extra bag row (10 slots) for {0} GameGold?", 150u), MirControls.MirMessageBoxButtons.YesNo, true);
                messageBox.YesButton.Click += (o1, a) =>
                {
                    Network.Enqueue(new ClientPackets.Chat { Message = "@ADDINVENTORYGG" });
                };
                messageBox.Show();

            }
            else
            {
                {
                    // Page one and page two hand off to the refresh methods, which also run Reset
                    // and set the tab images.
                    if (sender == ItemButton)
                    {
                        RefreshInventory();
                    }
                    else if (sender == ItemButton2)
                    {
                        RefreshInventory2();
                    }
                    else if (sender == QuestButton)
                    {
                        // Reset hides every grid, overlay, lock bar and the add button before one
                        // set is shown again.
                        Reset();//clear off all the item buttons

                        // The active tab gets its alternate image index while the other three keep
                        // their base index.
                        ItemButton.Index = 2074;
                        ItemButton2.Index = 2077;
                        ProfessionButton.Index = 2730;
                        QuestButton.Index = 2081;

                        // Shows cells below the quest bag size, or 40 slots when the user or the
                        // quest bag is null. For example, a length of 40 shows indexes 0–39, which
                        // is four rows.
                        foreach (var cell in QuestGrid)
                            cell.Visible = cell.ItemSlot < (GameScene.User?.QuestInventory?.Length ?? 40);
                    }
                    else if (sender == ProfessionButton)
                    {
                        Reset();//clear off all the item buttons

                        ItemButton.Index = 2074;
                        ItemButton2.Index = 2077;
                        ProfessionButton.Index = 2731;
                        QuestButton.Index = 2080;

                        // Same rule for the profession bag: cells below its length show, with 40
                        // assumed when the user or the bag is null.
                        foreach (var cell in ProfessionGrid)
                            cell.Visible = cell.ItemSlot < (GameScene.User?.ProfessionInventory?.Length ?? 40);
                    }
                }
            }
        }

        /// <summary>
        /// Hides every grid cell, overlay, lock bar and AddButton, leaving the caller to show one
        /// set; it changes neither the Showing flags nor the tab images.
        /// </summary>
        private void Reset()
        {
            //remove quest stuff
            foreach (var grid in QuestGrid)
                grid.Visible = false;

            //remove profession stuff
            foreach (var grid in ProfessionGrid)
                grid.Visible = false;

            // Grid and GridEff share indexes, so one loop clears both.
            for (int i = 0; i < Grid.Length; i++)
            {
                var grid = Grid[i];
                grid.Visible = false;
                var eff = GridEff[i];
                eff.Visible = false;
            }

            for (int i = 0; i < LockBar.Length; i++)
            {
                LockBar[i].Visible = false;
            }

            AddButton.Visible = false;
        }

        /// <summary>
        /// Shows page one: cells at indexes 0–49, slots 7–56, whatever the user's bag size is.
        /// </summary>
        public void RefreshInventory()
        {
            Reset();//clear all
            ItemButton.Index = 2075;
            ItemButton2.Index = 2077;
            ProfessionButton.Index = 2730;
            QuestButton.Index = 2080;

            foreach (var cell in Grid)
                cell.Visible = cell.ItemSlot < 57;
        }

        /// <summary>
        /// Shows page two: cells from slot 57 up that fall inside the user's inventory, then locks
        /// the rows not yet bought. It reads GameScene.User, so a user must be set.
        /// </summary>
        public void RefreshInventory2()
        {
            Reset();//clear off all the item buttons
            ItemButton.Index = 2074;
            ItemButton2.Index = 2078;
            ProfessionButton.Index = 2730;
            QuestButton.Index = 2080;

            // For example, with an Inventory.Length of 76, slots 57–75 show, which are indexes
            // 50–68.
            foreach (var cell in Grid)
                cell.Visible = (cell.ItemSlot >= 57) && !(cell.ItemSlot >= GameScene.User.Inventory.Length);

            // Each extra row is ten slots beyond the base 56, and integer division drops a partial
            // row. With 76 slots, rowCount is 2, so LockBar 0 and 1 hide and LockBar 2–4 stay
            // visible.
            int rowCount = (GameScene.User.Inventory.Length - 56) / 10;
            for (int i = 0; i < LockBar.Length; i++)
                LockBar[i].Visible = i >= rowCount;

            // The add button shows while fewer than five rows are bought; at 106 slots rowCount
            // reaches 5 and the button hides.
            AddButton.Visible = (rowCount >= 5) ? false : true;
        }


        /// <summary>
        /// Reads GameScene state and writes only to controls; it sends nothing.
        /// </summary>
        public void Process()
        {
            // The format groups thousands and always prints at least one digit: 1234567 becomes
            // "1,234,567" and 0 becomes "0".
            GoldLabel.Text = GameScene.Gold.ToString("###,###,##0");
            GameGoldLabel.Text = GameScene.Credit.ToString("###,###,##0");

            bool selected = Grid.Any(c => c != null && c.Selected);

            ClearSelectionButton.Visible = selected;

            // Grade overlays belong to Grid only, so all of them are turned off while the quest or
            // profession view is showing.
            if (ShowingQuest || ShowingProfession)
            {
                for (int i = 0; i < Grid.Length; i++)
                {
                    GridEff[i].Visible = false;
                    GridEff[i].Animated = false;
                    GridEff[i].Index = 0;
                    GridEff[i].AnimationCount = 0;
                }
            }
            else
                for (int i = 0; i < Grid.Length; i++)
                {
                    // An empty cell gets its overlay reset to frame 0 and stopped, so a moved or
                    // removed item leaves no animation behind.
                    if (Grid[i].Item == null)
                    {
                        GridEff[i].Visible = false;
                        GridEff[i].Animated = false;
                        GridEff[i].Index = 0;
                        GridEff[i].AnimationCount = 0;
                        continue;
                    }

                    // Only visible cells graded above Common get an overlay. Both pages share
                    // positions, so an overlay on a hidden cell would draw over the other page.
                    if ((Grid[i].Item.Grade != ItemGrade.None && Grid[i].Item.Grade != ItemGrade.Common) && (Grid[i].Visible))
                    {
                        GridEff[i].Visible = true;
                        Check(Grid[i].Item, GridEff[i]);
                    }
                    else
                    {
                        GridEff[i].Visible = false;
                        GridEff[i].Animated = false;
                        GridEff[i].Index = 0;
                        GridEff[i].AnimationCount = 0;
                    }
                }

            HonorLabelValue.Text = $"{ GameScene.Honor.ToString("###,###,##0")}";
            ConquestLabelValue.Text = $"{GameScene.Conquest.ToString("###,###,##0")}";
            ValorPointLabelValue.Text = $"{GameScene.Valor.ToString("###,###,##0")}";
            ProfessionLabelValue.Text = $"{GameScene.Profession.ToString("###,###,##0")}";

            // The value-label hints show weekly progress against each weekly maximum.
            HonorLabelValue.Hint = $"{"Weekly Cap:"}{GameScene.HonorWeeklyValue}/{GameScene.HonorMaxWeeklyValue}";
            ConquestLabelValue.Hint = $"{"Weekly Cap:"}{GameScene.ConquestWeeklyValue}/{GameScene.ConquestMaxWeeklyValue}";
            ValorPointLabelValue.Hint = $"{"Weekly Cap:"}{GameScene.ValorPointWeeklyValue}/{GameScene.ValorMaxWeeklyValue}";
            ProfessionLabelValue.Hint = $"{"Weekly Cap:"}{GameScene.ProfessionWeeklyValue}/{GameScene.ProfessionMaxWeeklyValue}";

            // The hint buttons show the same weekly counts, each prefixed with its currency name.
            HonorLabel.Hint = $"Honor:{GameScene.HonorWeeklyValue}/{GameScene.HonorMaxWeeklyValue}";
            ConquestLabel.Hint = $"Conquest:{GameScene.ConquestWeeklyValue}/{GameScene.ConquestMaxWeeklyValue}";
            ValorPointLabel.Hint = $"Valor:{GameScene.ValorPointWeeklyValue}/{GameScene.ValorMaxWeeklyValue}";
            ProfessionLabel.Hint = $"Profession :{GameScene.ProfessionWeeklyValue}/{GameScene.ProfessionMaxWeeklyValue}";
        }

        /// <summary>
        /// Any exception thrown while setting Visible is discarded, so closing never passes an
        /// error back to the click handler.
        /// </summary>
        public void Hide()
        {
            try
            {
                Visible = false;
            }
            catch (Exception)
            {
            }
        }

        public void Show()
        {
            Visible = true;
        }

        /// <summary>
        /// Searches all 100 Grid cells, visible or not, and returns the first cell whose item has
        /// the ID, or null.
        /// </summary>
        public MirItemCell GetCell(ulong id)
        {
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i].Item == null || Grid[i].Item.UniqueID != id) continue;

                return Grid[i];
            }
            return null;
        }
        /// <summary>
        /// Searches quest cells, visible or not, and returns the first match or null.
        /// </summary>
        public MirItemCell GetQuestCell(ulong id)
        {
            foreach (var t in QuestGrid)
                if (t.Item != null && t.Item.UniqueID == id) return t;

            return null;
        }
        /// <summary>
        /// Searches profession cells, visible or not, and returns the first match or null.
        /// </summary>
        public MirItemCell GetProfessionCell(ulong id)
        {
            foreach (var t in ProfessionGrid)
                if (t.Item != null && t.Item.UniqueID == id) return t;

            return null;
        }

        /// <summary>
        /// Tries the main bag, then the profession and quest grids, then the scene's belt and
        /// character dialogs. The first hit wins, and null comes back when none holds the ID or no
        /// scene exists.
        /// </summary>
        private MirItemCell ResolveItemCell(ulong id)
        {
            MirItemCell cell = GetCell(id);
            if (cell != null) return cell;

            cell = GetProfessionCell(id);
            if (cell != null) return cell;

            cell = GetQuestCell(id);
            if (cell != null) return cell;

            GameScene scene = GameScene.Scene;
            if (scene == null) return null;

            cell = scene.BeltDialog?.GetCell(id);
            if (cell != null) return cell;

            return scene.CharacterDialog?.GetCell(id);
        }

        /// <summary>
        /// Plays a one-shot effect over the cell holding the item. Type 0 is the only case handled,
        /// so any other type does nothing after the lookup.
        /// </summary>
        public void DisplayItemGridEffect(ulong id, int type = 0)
        {
            MirItemCell c = ResolveItemCell(id);
            if (c == null || c.Item == null) return;

            // The effect shares the cell's parent so that c.Location, which is relative to that
            // parent, lines up; a cell without a parent falls back to this dialog.
            MirControl parent = c.Parent ?? this;
            MirAnimatedControl animEffect = null;

            switch (type)
            {
                case 0:
                    animEffect = new MirAnimatedControl
                    {
                        Animated = true,
                        AnimationCount = 9,
                        AnimationDelay = 150,
                        Index = 410,
                        Library = Libraries.Prguse,
                        Location = c.Location,
                        Parent = parent,
                        Loop = false,
                        NotControl = true,
                        UseOffSet = true,
                        Blending = true,
                    };
                    // The effect runs once without looping and disposes itself at the end, so
                    // repeated calls do not leave controls behind.
                    animEffect.AfterAnimation += (o, e) => animEffect.Dispose();
                    SoundManager.PlaySound(20430);
                    break;
            }

        }
    }
}
