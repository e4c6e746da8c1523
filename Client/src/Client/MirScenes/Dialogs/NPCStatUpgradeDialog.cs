/*
 * Lets the player choose one equipped item and one stat, then asks the server to upgrade that
 * stat. The constructor builds a cell for each equipment slot listed in SlotLayout and fills the
 * stat dropdown. LayoutControls then positions everything relative to the dialog's size.
 * SelectSlot records the chosen cell, the dropdown feeds OnStatTypeSelect, and TryUpgrade checks
 * that both choices are made before enqueuing a StatUpgradeItem packet. Show and Hide clear the
 * selection, so each opening starts with nothing chosen.
 */
using System;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class NPCStatUpgradeDialog : MirImageControl
    {
        public MirButton UpgradeButton, CloseButton;
        public MirItemCell[] Grid;
        /// <summary>
        /// Stays None until a real stat is picked, and TryUpgrade refuses to send while it is None.
        /// </summary>
        public StatUpgradeType CurrentStatType = StatUpgradeType.None;
        /// <summary>
        /// Index into Grid of the chosen item, or -1 when nothing is selected.
        /// </summary>
        public int SelectedSlot = -1;

        public MirDropDownBox SelectStatType;
        public MirLabel DescriptionLabel;

        /// <summary>
        /// Order matters here. OnStatTypeSelect casts the dropdown index straight to
        /// StatUpgradeType, and index 0 is the placeholder, so entry i maps to enum value i + 1.
        /// </summary>
        static readonly string[] StatLabels =
        {
            "DC", "MC", "SC", "AC", "AMC",
            "Attack Speed", "Accuracy", "Agility", "Durability", "Luck"
        };

        const int LayoutOffsetY = 30;

        /// <summary>
        /// Offsets are relative to a 160-pixel-wide grid origin that LayoutControls centres in the
        /// dialog. Slots not listed here get no cell.
        /// </summary>
        static readonly (EquipmentSlot Slot, Point Offset)[] SlotLayout =
        {
            (EquipmentSlot.Necklace, new Point(40, 0)),
            (EquipmentSlot.BraceletL, new Point(80, 0)),
            (EquipmentSlot.BraceletR, new Point(80, 40)),
            (EquipmentSlot.RingL, new Point(80, 80)),
            (EquipmentSlot.RingR, new Point(120, 80)),
            (EquipmentSlot.Weapon, new Point(0, 80)),
            (EquipmentSlot.ShoulderPads, new Point(120, 120)),
            (EquipmentSlot.Armour, new Point(0, 120)),
            (EquipmentSlot.Badge, new Point(40, 160)),
            (EquipmentSlot.Helmet, new Point(80, 160)),
            (EquipmentSlot.Torch, new Point(120, 160)),
            (EquipmentSlot.Crystal, new Point(0, 40)),
            (EquipmentSlot.Medalion, new Point(120, 0)),
            (EquipmentSlot.Boots, new Point(80, 200)),
            (EquipmentSlot.Stone, new Point(40, 200)),
            (EquipmentSlot.Belt, new Point(0, 200)),
            (EquipmentSlot.Mount, new Point(0, 160)),
            (EquipmentSlot.Amulet, new Point(120, 200)),
        };

        public NPCStatUpgradeDialog()
        {
            Index = 2473;
            Library = Libraries.Prguse;
            // Size follows the background image, with a 300x440 fallback when the library reports
            // none, so the grid lies inside the dialog and the upgrade button below the cells.
            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(300, 440);
            Location = new Point(0, 0);
            Sort = true;
            Movable = true;

            DescriptionLabel = new MirLabel
            {
                AutoSize = false,
                Size = new Size(220, 36),
                Location = new Point(24, 64),
                Parent = this,
                NotControl = true,
                ForeColour = Color.White,
                OutLine = true,
                Text = "Select an equipped item and stat.\n80%: +1 to +7 bonus — 20%: item breaks.",
            };

            CloseButton = new MirButton
            {
                HoverIndex = 2815,
                Index = 2814,
                Location = new Point(0, 40),
                Library = Libraries.NewUI,
                Parent = this,
                PressedIndex = 2816,
                Sound = MirSounds.SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            UpgradeButton = new MirButton
            {
                HoverIndex = 713,
                Index = 712,
                Location = new Point(0, 0),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 714,
                Sound = MirSounds.SoundList.ButtonA,
            };
            UpgradeButton.Click += (o, e) => TryUpgrade();

            SelectStatType = new MirDropDownBox
            {
                Parent = this,
                Location = new Point(24, 102),
                Size = new Size(140, 14),
                ForeColour = Color.White,
                Visible = true,
                Enabled = true
            };
            SelectStatType.Items.Add("Select stat...");
            for (int i = 0; i < StatLabels.Length; i++)
                SelectStatType.Items.Add(StatLabels[i]);
            SelectStatType.SelectedIndex = 0;
            // Passes _WantedIndex, the index being chosen, so the stat type and the box stay in
            // step.
            SelectStatType.ValueChanged += (o, e) => OnStatTypeSelect(SelectStatType._WantedIndex);

            // Sized to the number of EquipmentSlot names and indexed by each slot's byte value.
            // Entries for slots missing from SlotLayout stay null.
            Grid = new MirItemCell[Enum.GetNames(typeof(EquipmentSlot)).Length];

            for (int i = 0; i < SlotLayout.Length; i++)
                CreateSlot(SlotLayout[i].Slot, SlotLayout[i].Offset);

            LayoutControls();
        }

        void LayoutControls()
        {
            // Skips layout while the dialog has no size yet, because every position below is
            // derived from Width and Height.
            if (Size.Width <= 0 || Size.Height <= 0) return;

            int inset = 24;
            // With a width of 300, contentW is 252, so the label spans 252 pixels and the dropdown
            // is capped at 160.
            int contentW = Size.Width - (inset * 2);

            DescriptionLabel.Location = new Point(inset, 94);
            DescriptionLabel.Size = new Size(contentW, 36);

            SelectStatType.Location = new Point(inset, 132);
            SelectStatType.Size = new Size(Math.Min(160, contentW), 14);

            // Centres the 160-pixel grid horizontally. With a width of 300 the origin is (70,
            // 160), and Weapon's offset (0, 80) puts that cell at (70, 240).
            Point gridOrigin = new Point((Size.Width - 160) / 2, 160);
            for (int i = 0; i < SlotLayout.Length; i++)
            {
                MirItemCell cell = Grid[(byte)SlotLayout[i].Slot];
                if (cell == null) continue;
                cell.Location = new Point(
                    gridOrigin.X + SlotLayout[i].Offset.X,
                    gridOrigin.Y + SlotLayout[i].Offset.Y);
            }

            // Falls back to a 24-pixel width when the button reports none, so the button still
            // sits inset from the right edge.
            int closeW = CloseButton.Size.Width > 0 ? CloseButton.Size.Width : 24;
            CloseButton.Location = new Point(Size.Width - closeW - inset, 40);

            // The upgrade button sits 36 pixels above the bottom edge, centred, with a 72-pixel
            // fallback width.
            int buttonH = Size.Height - 36;
            int buttonW = UpgradeButton.Size.Width > 0 ? UpgradeButton.Size.Width : 72;
            UpgradeButton.Location = new Point((Size.Width - buttonW) / 2, buttonH);
        }

        void CreateSlot(EquipmentSlot slot, Point offsetFromOrigin)
        {
            // The starting y of 130 is replaced by LayoutControls' 160-based origin once the
            // dialog has a size.
            Grid[(byte)slot] = new MirItemCell
            {
                ItemSlot = (byte)slot,
                GridType = MirGridType.StatUpgradeEquipment,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point((Size.Width - 160) / 2 + offsetFromOrigin.X, 130 + offsetFromOrigin.Y),
                Size = new Size(36, 36),
                BorderColour = Color.Gray,
            };
        }

        public void SelectSlot(int slot)
        {
            // Out-of-range indexes are ignored silently. An empty slot gives a warning and keeps
            // the previous selection.
            if (slot < 0 || slot >= Grid.Length) return;
            if (Grid[slot].Item == null)
            {
                GameScene.Scene.OutputMessage("That equipment slot is empty.", OutputMessageType.Warning);
                return;
            }

            SelectedSlot = slot;
            RefreshSlotBorders();
        }

        public void RefreshSlotBorders()
        {
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i] == null) continue;
                // The selected cell is lime, empty cells are dim grey and filled cells are grey.
                // Redraw is called for every cell so each new border is drawn.
                if (i == SelectedSlot)
                    Grid[i].BorderColour = Color.Lime;
                else if (Grid[i].Item == null)
                    Grid[i].BorderColour = Color.DimGray;
                else
                    Grid[i].BorderColour = Color.Gray;

                Grid[i].Redraw();
            }
        }

        public void OnStatTypeSelect(int index)
        {
            SelectStatType.SelectedIndex = index;
            // An index of 0 or below is the placeholder. For example, choosing "MC" at index 2
            // yields (StatUpgradeType)2.
            CurrentStatType = index <= 0
                ? StatUpgradeType.None
                : (StatUpgradeType)(byte)index;
        }

        void TryUpgrade()
        {
            if (SelectedSlot < 0 || Grid[SelectedSlot].Item == null)
            {
                GameScene.Scene.OutputMessage("Select an equipped item first.", OutputMessageType.Warning);
                return;
            }

            if (CurrentStatType == StatUpgradeType.None)
            {
                GameScene.Scene.OutputMessage("Select a stat to upgrade.", OutputMessageType.Warning);
                return;
            }

            // Only the slot and stat are sent, and the selection is kept afterward, so the same
            // request can be sent again.
            Network.Enqueue(new C.StatUpgradeItem
            {
                Slot = (byte)SelectedSlot,
                Stat = CurrentStatType,
            });
        }

        public void Show()
        {
            // Clears any earlier choice, then re-runs layout and borders so they match the
            // dialog's size and the items now in the cells.
            SelectedSlot = -1;
            CurrentStatType = StatUpgradeType.None;
            SelectStatType.SelectedIndex = 0;
            LayoutControls();
            RefreshSlotBorders();
            Visible = true;

            // Places the inventory to the right of this dialog with a 5-pixel gap.
            GameScene.Scene.InventoryDialog.Location = new Point(Size.Width + 5, 0);
            GameScene.Scene.InventoryDialog.Show();
        }

        public void Hide()
        {
            // Clears both choices but leaves the dropdown showing its last entry; Show resets it
            // to the placeholder.
            SelectedSlot = -1;
            CurrentStatType = StatUpgradeType.None;
            Visible = false;
        }
    }
}
