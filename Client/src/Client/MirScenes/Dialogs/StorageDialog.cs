/*
 * Shows the player's storage as one 320-cell grid split into four pages of 80. Only the active
 * page's cells are visible, and every page uses the same on-screen positions. The tab buttons call
 * the RefreshStorage methods, which set ActivePage, swap the tab images and toggle cell
 * visibility. Pages 2 and 3 depend on unlock flags on GameScene.User; while a page is locked, the
 * LockedPage overlay is shown instead, and clicking it opens a paid unlock prompt that sends a
 * chat command to the server. The search box greys item cells whose names miss the typed text, and
 * GetCell finds a cell by item UniqueID on any page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirSounds;
using Client.MirNetwork;
using C = ClientPackets;
using S = ServerPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class StorageDialog : MirImageControl
    {
        #region MyRegion

        /// <summary>
        /// Holds every storage slot of all four pages, and each index equals that cell's ItemSlot,
        /// so page n owns indices (n-1)*80 to n*80-1.
        /// </summary>
        public MirItemCell[] Grid;
        public MirButton Storage1Button, Storage2Button, Storage3Button, Storage4Button, ProtectButton, CloseButton;
        public MirImageControl LockedPage;
        public MirTextBox SearchTextBox;
        public MirLabel SpaceLeft;
        public int Slots = 0;

        /// <summary>
        /// 1-based number of the page whose cells are visible; only the RefreshStorage methods
        /// change it.
        /// </summary>
        public int ActivePage = 1;

        public StorageDialog()
        {
            Index = 2167;
            Library = Libraries.NewUI;
            Location = new Point(450, -10);
            Sort = true;

            // Overlay drawn over the grid area while the selected page is still locked; clicking
            // it offers the unlock.
            LockedPage = new MirImageControl
            {
                Index = 2445,
                Library = Libraries.Prguse,
                Location = new Point(155, 144),
                Parent = this,
                Visible = false,
                Sound = SoundList.ButtonA,
            };
            LockedPage.Click += (o, e) => ShowStorageUnlockPrompt();

            Storage1Button = new MirButton
            {
                HoverIndex = 2075,
                Index = 2075,
                Location = new Point(0, 135),
                Library = Libraries.NewUI,
                Parent = this,
                PressedIndex = 2076,
                Sound = SoundList.ButtonA,
            };
            // Each tab swaps visibility only; no request is sent when changing pages.
            Storage1Button.Click += (o, e) => { RefreshStorage1(); };

            Storage2Button = new MirButton
            {
                HoverIndex = 2078,
                Index = 2077,
                Location = new Point(0, 192),
                Library = Libraries.NewUI,
                Parent = this,
                PressedIndex = 2079,
                Sound = SoundList.ButtonA,
                Visible = true
            };
            Storage2Button.Click += (o, e) => { RefreshStorage2(); };

            Storage3Button = new MirButton
            {
                HoverIndex = 2092,
                Index = 2091,
                PressedIndex = 2093,
                Location = new Point(0, 250),
                Library = Libraries.NewUI,
                Parent = this,
                Sound = SoundList.ButtonA,
                Visible = true,
            };
            Storage3Button.Click += (o, e) => { RefreshStorage3(); };

            Storage4Button = new MirButton
            {
                Index = 2730,
                HoverIndex = 2731,
                PressedIndex = 2732,
                Location = new Point(0, 308),
                Library = Libraries.NewUI,
                Parent = this,
                Sound = SoundList.ButtonA,
                Visible = true,
            };
            Storage4Button.Click += (o, e) => { RefreshStorage4(); };

            ProtectButton = new MirButton
            {
                HoverIndex = 114,
                Index = 113,
                Location = new Point(328, 33),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 115,
                Sound = SoundList.ButtonA,
                Visible = false
            };

            CloseButton = new MirButton
            {
                HoverIndex = 122,
                Index = 121,
                Location = new Point(510, 30),
                Movable = true,
                Library = Libraries.Prguse3,
                Parent = this,
                PressedIndex = 123,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();



            // Ten columns by 32 rows, and rows wrap every 8 through y % 8, so each page's 80 cells
            // land on the same positions. For slot 95, y = 9 and x = 5, giving location (285,
            // 122), the same place as slot 15 on page 1.
            Grid = new MirItemCell[320];
            for (int x = 0; x < 10; x++)
                for (int y = 0; y < 32; y++)
                {
                    int slot = 10*y + x;

                    Grid[slot] = new MirItemCell
                    {
                        ItemSlot = slot,
                        GridType = MirGridType.Storage,
                        Size = new Size(40, 38),
                        Library = Libraries.Items,
                        Parent = this,
                        Location = new Point(x*50 + 30 + x, (y % 8) * 55 + 66 + (y % 8))
                    };

                    // Only page 1 starts visible, matching the state RefreshStorage1 produces.
                    if (slot >= 80) Grid[slot].Visible = false;
                }

            SearchTextBox = new MirTextBox
            {
                Location = new Point(400, 30),
                Parent = this,
                Size = new Size(105, 15),
                MaxLength = 20,
                CanLoseFocus = true
            };

            // Hooks the inner WinForms TextBox, so the handler receives that TextBox as its
            // sender.
            SearchTextBox.TextBox.TextChanged += new EventHandler(SearchTextBox_TextChanged);
        }

        #endregion

        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            var txt = textBox.Text;

            // Filtering starts at three characters, and shorter text, including an empty box,
            // resets every cell to white. The match is a case-insensitive substring test, so "swo"
            // keeps a cell named "Bronze Sword" white.
            if (txt.Length > 2)
            {
                for (int i = 0; i < Grid.Length; i++)
                {
                    // Empty cells are skipped. Hidden pages are coloured too, so the highlight
                    // still holds after switching pages.
                    if (Grid[i].Item == null) continue;
                    if (Grid[i].Item.Name.IndexOf(txt, StringComparison.OrdinalIgnoreCase) == -1)
                        Grid[i].ForeColour = Color.Gray;
                    else Grid[i].ForeColour = Color.White;
                }
            }
            else
            {
                for (int i = 0; i < Grid.Length; i++)
                {
                    Grid[i].ForeColour = Color.White;
                }
            }
        }


        public void Hide()
        {
            Visible = false;
        }

        public void Show()
        {
            // Opens the inventory as well, and always returns to page 1 whatever page was last
            // viewed.
            GameScene.Scene.InventoryDialog.Show();
            RefreshStorage1();
            Visible = true;
        }

        public void RefreshStorage1()
        {
            // Does nothing until the user exists, leaving the previous page state in place.
            if (GameScene.User == null) return;

            ActivePage = 1;

            // The active tab gets a different image index from the others. Each page method sets
            // all four tabs, so the previous tab's highlight is cleared.
            Storage1Button.Index = 2075;
            Storage2Button.Index = 2077;
            Storage3Button.Index = 2091;
            Storage4Button.Index = 2730;

            foreach(MirItemCell cell in Grid)
            {
                if (cell.ItemSlot < 80)
                {
                    cell.Visible = true;
                }
                else
                {
                    cell.Visible = false;
                }
            }

            // Page 1 has no lock, so the overlay is hidden and search is restored.
            LockedPage.Visible = false;
            SearchTextBox.Visible = true;
        }

        void ShowStorageUnlockPrompt()
        {
            if (GameScene.User == null) return;
            if (GameScene.User.HasExpandedStorage2) return;

            // The cost appears only in the prompt text; the request sent on Yes carries no amount.
            var unlockCost = 400u;
            var prompt = new MirMessageBox(string.Format("Would you like to unlock this storage page for {0} GameGold?", unlockCost), MirMessageBoxButtons.YesNo, true);

            prompt.YesButton.Click += (o, a) =>
            {
                // Sends the unlock as a chat command and changes nothing locally. The page stays
                // locked here until the user's flags change and the page is refreshed.
                Network.Enqueue(new C.Chat { Message = "@ADDSTORAGEGG" });
            };

            prompt.Show();
        }

        public void RefreshStorage2()
        {
            if (GameScene.User == null) return;

            ActivePage = 2;

            Storage1Button.Index = 2074;
            Storage2Button.Index = 2078;
            Storage3Button.Index = 2091;
            Storage4Button.Index = 2730;

            // On a locked page 2 the overlay replaces search. The loop below then hides every
            // cell, because the AddedStorage test fails for all of them.
            if (!GameScene.User.AddedStorage)
            {
                LockedPage.Visible = true;
                SearchTextBox.Visible = false;
            }
            else
            {
                LockedPage.Visible = false;
                SearchTextBox.Visible = true;
            }

            // Cells outside 80 to 159 are hidden, including page 1's.
            foreach (MirItemCell cell in Grid)
            {
                if (cell.ItemSlot >= 80 && cell.ItemSlot < 160 && GameScene.User.AddedStorage)
                {
                    cell.Visible = true;
                }
                else
                {
                    cell.Visible = false;
                }
            }
        }

        public void RefreshStorage3()
        {
            if (GameScene.User == null) return;

            ActivePage = 3;

            Storage1Button.Index = 2074;
            Storage2Button.Index = 2077;
            Storage3Button.Index = 2092;
            Storage4Button.Index = 2730;

            // Page 3 follows the same pattern as page 2 but is gated by HasExpandedStorage2.
            if (!GameScene.User.HasExpandedStorage2)
            {
                LockedPage.Visible = true;
                SearchTextBox.Visible = false;
            }
            else
            {
                LockedPage.Visible = false;
                SearchTextBox.Visible = true;
            }

            foreach (MirItemCell cell in Grid)
            {
                if (cell.ItemSlot >= 160 && cell.ItemSlot < 240 && GameScene.User.HasExpandedStorage2)
                {
                    cell.Visible = true;
                }
                else
                {
                    cell.Visible = false;
                }
            }
        }

        public void RefreshStorage4()
        {
            if (GameScene.User == null) return;

            ActivePage = 4;

            Storage1Button.Index = 2074;
            Storage2Button.Index = 2077;
            Storage3Button.Index = 2091;
            Storage4Button.Index = 2731;

            // Page 4 checks no unlock flag, so the overlay is always hidden and slots 240 to 319
            // are shown.
            LockedPage.Visible = false;
            SearchTextBox.Visible = true;

            foreach (MirItemCell cell in Grid)
            {
                if (cell.ItemSlot >= 240 && cell.ItemSlot < 320)
                {
                    cell.Visible = true;
                }
                else
                {
                    cell.Visible = false;
                }
            }
        }

        /// <summary>
        /// Linear search of all 320 cells by item UniqueID, regardless of the visible page. Returns
        /// null when no stored item has that ID, so callers must check the result.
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
    }
}
