/*
 * Shows the group-loot roll window on the client. GroupLootDialog holds the pending GroupLootItem
 * list and pages through it four entries at a time, building one GroupLootCell for each entry that
 * has no vote yet. Each cell draws the item icon and name and shows a hover tooltip. Its Need,
 * Greed, Pass and close buttons send a GroupLootItemVote packet, then ask GameScene.LootDialogs to
 * drop voted or expired entries, which rebuilds the grid through RefreshItems. ProcessItems
 * updates the countdown labels and sends an empty vote once an entry's expiry time passes, while
 * ItemInspectCell is a separate movable panel that draws one UserItem given through Update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public class GroupLootDialog : MirImageControl
    {

        /// <summary>
        /// Offset into CurrentItems of the entry shown in the first slot; the page buttons set it
        /// to Grid.Length * Page, e.g. page 2 with four slots starts at entry 8.
        /// </summary>
        public int StartIndex = 0;
        public int Page = 0;
        public int CStartIndex = 0;
        public GroupLootCell[] Grid;
        /// <summary>
        /// Pending loot entries in arrival order; RemoveExpiredItems removes them once voted or
        /// expired, and the cells only reflect this list after RefreshItems runs.
        /// </summary>
        public List<GroupLootItem> CurrentItems = new List<GroupLootItem>();
        /// <summary>
        /// Upper bound checked by NextButton: a step is undone when Page + 1 would exceed it, so
        /// with maxPage 3 the highest reachable Page is 2.
        /// </summary>
        public decimal maxPage;
        public MirLabel PageNumberLabel;
        public MirButton CloseButton, PreviousButton, NextButton;

        public GroupLootDialog()
        {
            Index = 619;
            Library = Libraries.Prguse3;
            Movable = true;
            Location = new Point(Right.X, 250);
            Sort = true;
            DrawImage = false;
            BeforeDraw += OnBeforeDraw;

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(435, 4),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
                Visible = false,
            };
            CloseButton.Click += (o, e) => Hide();

            PageNumberLabel = new MirLabel
            {
                Text = "",
                Parent = this,
                Size = new Size(83, 17),
                Location = new Point(197, 165),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Font = new Font(Settings.FontName, 7F)
            };
            PreviousButton = new MirButton
            {
                Index = 240,
                HoverIndex = 241,
                PressedIndex = 242,
                Library = Libraries.Prguse2,
                Parent = this,
                Location = new Point(200, 166),
                Sound = SoundList.ButtonA,
                Visible = false,
            };
            PreviousButton.Click += (o, e) =>
            {
                // Clamp at the first page, then recompute the offset and rebuild the cells for it.
                Page--;
                if (Page < 0) Page = 0;

                StartIndex = Grid.Length * Page;

                RefreshItems();
            };

            NextButton = new MirButton
            {
                Index = 243,
                HoverIndex = 244,
                PressedIndex = 245,
                Library = Libraries.Prguse2,
                Parent = this,
                Location = new Point(260, 166),
                Sound = SoundList.ButtonA,
                Visible = false,
            };
            NextButton.Click += (o, e) =>
            {
                Page++;
                if (Page + 1 > maxPage) Page--;

                StartIndex = Grid.Length * Page;

                RefreshItems();
            };

            // Four placeholder cells, so that RefreshItems can always dispose and clear each slot
            // before creating visible cells in their place.
            Grid = new GroupLootCell[4];

            for (int i = 0; i < 4; i++)
            {
                Grid[i] = new GroupLootCell
                {
                    Size = new System.Drawing.Size(200, 112),
                    Visible = false,
                    Parent = Parent
                };
            }
        }

        void OnBeforeDraw(object sender, EventArgs eventArgs)
        {

        }

        /// <summary>
        /// Prunes voted or expired entries before hiding. If that empties the list, RefreshItems
        /// calls Hide again; the nested call finds every cell disposed with a null Item, prunes
        /// nothing, and the recursion ends there.
        /// </summary>
        public void Hide()
        {
            RemoveExpiredItems();

            if (!Visible) return;
            Visible = false;
        }

        /// <summary>
        /// Rebuilds the visible cells from CurrentItems starting at StartIndex: it picks a
        /// background for the entry count, tears down every slot, hides the dialog when nothing is
        /// pending, and otherwise creates one cell per unvoted entry on the current page.
        /// </summary>
        public void RefreshItems()
        {
            int tempIndex = 0;

            // Later checks overwrite earlier ones, so the background follows the count capped at
            // four: 1 entry gives 620, 2 give 621, 3 give 590, 4 or more give 619. With no entries
            // the current image is kept.
            if (!(CurrentItems.Count < 1)) tempIndex = 620;
            if (!(CurrentItems.Count < 2)) tempIndex = 621;
            if (!(CurrentItems.Count < 3)) tempIndex = 590;
            if (!(CurrentItems.Count < 4)) tempIndex = 619;

            if (tempIndex > 0)
            {
                Index = tempIndex;
            }

            for (int i = 0; i < Grid.Length; i++)
            {
                // Disposing a cell nulls its Item and GameScene.HoverItem, which lets
                // RemoveExpiredItems skip these slots later; the two assignments below clear the
                // references again.
                if (Grid[i] != null) Grid[i].Dispose();

                Grid[i].ShowItem = null;
                Grid[i].Item = null;
            }

            if (CurrentItems.Count == 0)
            {
                Hide();
                return;
            }

            for (int i = 0; i < Grid.Length; i++)
            {
                // Stops at the end of the list, and slots past it stay disposed, e.g. 6 entries on
                // page 1 (StartIndex 4) fill slots 0 and 1 only.
                if (i + StartIndex >= CurrentItems.Count) return;

                GroupLootItem scrapItem = CurrentItems[i + StartIndex];

                // An entry that already carries a non-zero vote gets no cell. Its slot stays
                // disposed instead of closing the gap, so the remaining cells keep their
                // positions.
                if ((sbyte)scrapItem.Vote != 0)
                {
                    if (Grid[i] != null) Grid[i].Dispose();
                    continue;
                }
                else {
                    if (Grid[i] != null) Grid[i].Dispose();
                }

                // Cells are stacked 112 pixels apart by slot number and parented to the dialog,
                // then RefreshButtons sets the button images for the entry's vote.
                Grid[i] = new GroupLootCell
                {
                    Visible = true,
                    Item = scrapItem,
                    Size = new Size(125, 146),
                    Location = new Point(20, i * 112),
                    Parent = this
                };
                Grid[i].RefreshButtons();
            }
        }

        /// <summary>
        /// Prunes first, so a reopened dialog does not list entries that were voted on or expired
        /// while it was hidden.
        /// </summary>
        public void Show()
        {
            RemoveExpiredItems();

            if (Visible) return;
            Visible = true;
        }

        /// <summary>
        /// Only entries that currently have a cell are checked, so pending entries on other pages
        /// are not pruned here. An entry is dropped once the clock passes its ExpiryTime or its
        /// vote is non-zero, and its UserItem reference is cleared before removal. The grid is
        /// rebuilt once at the end, and only if something was dropped.
        /// </summary>
        public void RemoveExpiredItems()
        {
            bool update = false;
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i] == null) continue;

                if (Grid[i].Item == null) continue;

                if (DateTime.Now > Grid[i].Item.ExpiryTime || (sbyte)Grid[i].Item.Vote != 0)
                {
                    Grid[i].Item.Item = null;
                    CurrentItems.Remove(Grid[i].Item);
                    update = true;
                }
            }

            if (update) RefreshItems();
        }

        /// <summary>
        /// For each shown entry, writes the countdown while time remains. Past expiry it marks the
        /// entry None, reports that to the server and prunes through the scene's loot dialog.
        /// </summary>
        public void ProcessItems()
        {
            for (int i = 0; i < Grid.Length; i++)
            {
                if (Grid[i] == null) continue;

                if (Grid[i].Item == null) continue;

                if (DateTime.Now < Grid[i].Item.ExpiryTime)
                {
                    var time = Grid[i].Item.ExpiryTime - DateTime.Now;
                    // TimeSpan.Minutes and Seconds drop hours and fractions, so 1 minute 5.7
                    // seconds left shows as 65.
                    Grid[i].ExpiryLabel.Text = string.Format("Expires in {0} Seconds", (time.Minutes * 60) + time.Seconds);
                }
                else
                {
                    Grid[i].ExpiryLabel.Text = "Expired";
                    Grid[i].Item.Vote = GroupLootVote.None;
                    // The empty vote carries the entry's loot id and the user's id narrowed to
                    // int.
                    Network.Enqueue(new GroupLootItemVote
                    {
                        LootID = Grid[i].Item.GroupLootID,
                        Vote = Grid[i].Item.Vote,
                        PlayerIndex = (int)MapControl.User.Id
                    });
                    // This prune may rebuild Grid in the middle of the loop; on the following
                    // iterations disposed slots have a null Item and are skipped, and new cells
                    // are processed.
                    GameScene.LootDialogs.RemoveExpiredItems();
                }
            }
        }
    }

    /// <summary>
    /// One pending roll: the server's loot id, the offered UserItem, the local vote and the local
    /// time after which the roll counts as expired.
    /// </summary>
    public class GroupLootItem
    {
        public Guid GroupLootID = Guid.Empty;
        public uint ExpirySeconds = 0;
        /// <summary>
        /// Only the three-argument constructor sets this. The parameterless one leaves
        /// DateTime.MinValue, so RemoveExpiredItems and ProcessItems treat such an entry as already
        /// expired.
        /// </summary>
        public DateTime ExpiryTime;

        public UserItem Item;
        public GroupLootVote Vote = GroupLootVote.None;

        public GroupLootItem()
        {
        }

        public GroupLootItem(Guid groupLootID, uint expirySeconds, UserItem newItem)
        {
            GroupLootID = groupLootID;
            ExpirySeconds = expirySeconds;
            Item = newItem;
            // Expiry is measured from local construction time, e.g. 30 seconds given now ends the
            // roll 30 seconds after this client builds the entry.
            ExpiryTime = DateTime.Now.AddSeconds(expirySeconds);
        }
    }

    /// <summary>
    /// One roll entry: icon, truncated name, countdown label and vote buttons. Item must be set
    /// before a button is clicked or the mouse moves over the cell, because those handlers
    /// dereference it.
    /// </summary>
    public sealed class GroupLootCell : MirImageControl
    {
        public MirLabel nameLabel;
        public MirLabel ExpiryLabel;
        public GroupLootItem Item;
        public UserItem ShowItem;
        private Rectangle ItemDisplayArea;
        public MirButton NeedButton, GreedButton, PassButton, CloseButton;

        public GroupLootCell()
        {
            NotControl = false;
            Size = new Size(210, 115);
            Index = 344;
            Library = Libraries.Prguse3;
            MouseLeave += (o, e) =>
            {
                GameScene.Scene.DisposeItemLabel();
                GameScene.HoverItem = null;
                ShowItem = null;
            };

            nameLabel = new MirLabel
            {
                Size = new Size(125, 15),
                DrawFormat = TextFormatFlags.HorizontalCenter,
                Location = new Point(55, 28),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 8F)
            };

            ExpiryLabel = new MirLabel
            {
                Size = new Size(125, 15),
                DrawFormat = TextFormatFlags.HorizontalCenter,
                Location = new Point(55, 43),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 7F, FontStyle.Regular)
            };

            NeedButton = new MirButton
            {
                Index = 55,
                PressedIndex = 56,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(27, 83),
                Sound = SoundList.ButtonA,
            };
            // Each vote button records the vote locally, locks the buttons, sends the vote to the
            // server, then prunes. A non-zero vote makes RemoveExpiredItems drop the entry and
            // rebuild the grid, which disposes this cell.
            NeedButton.Click += (o, e) =>
            {
                Item.Vote = GroupLootVote.Need;
                RefreshButtons();
                Network.Enqueue(new GroupLootItemVote
                {
                    LootID = Item.GroupLootID,
                    Vote = Item.Vote,
                    PlayerIndex = (int)MapControl.User.Id
                });
                GameScene.LootDialogs.RemoveExpiredItems();
            };
            GreedButton = new MirButton
            {
                Index = 53,
                PressedIndex = 54,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(77, 83),
                Sound = SoundList.ButtonA,
            };
            GreedButton.Click += (o, e) =>
            {
                Item.Vote = GroupLootVote.Greed;
                RefreshButtons();
                Network.Enqueue(new GroupLootItemVote
                {
                    LootID = Item.GroupLootID,
                    Vote = Item.Vote,
                    PlayerIndex = (int)MapControl.User.Id
                });
                GameScene.LootDialogs.RemoveExpiredItems();
            };
            PassButton = new MirButton
            {
                Index = 57,
                PressedIndex = 58,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(127, 83),
                Sound = SoundList.ButtonA,
            };
            PassButton.Click += (o, e) =>
            {
                Item.Vote = GroupLootVote.Pass;
                RefreshButtons();
                Network.Enqueue(new GroupLootItemVote
                {
                    LootID = Item.GroupLootID,
                    Vote = Item.Vote,
                    PlayerIndex = (int)MapControl.User.Id
                });
                GameScene.LootDialogs.RemoveExpiredItems();
            };

            var closeButton = new MirButton
            {
                Index = 121,
                HoverIndex = 122,
                PressedIndex = 123,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(180, 5),
                Sound = SoundList.ButtonA,
            };
            // Closing an entry with no vote counts as Pass and sends that vote; an entry that
            // already has a vote is only pruned, with no further packet.
            closeButton.Click += (o, e) =>
            {
                if (Item.Vote == GroupLootVote.None)
                {
                    Item.Vote = GroupLootVote.Pass;
                    Network.Enqueue(new GroupLootItemVote
                    {
                        LootID = Item.GroupLootID,
                        Vote = Item.Vote,
                        PlayerIndex = (int)MapControl.User.Id
                    });
                }
                GameScene.LootDialogs.RemoveExpiredItems();
            };
        }

        /// <summary>
        /// Keeps the shared item tooltip in step with the pointer: another item's tooltip is
        /// cleared first, a tooltip is built when the pointer enters the icon rectangle, and it is
        /// cleared when the pointer leaves.
        /// </summary>
        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // GameScene.HoverItem is shared with other windows; if it holds an item of a different
            // type, this cell drops its own tooltip state.
            if (GameScene.HoverItem != null && Item.Item.Info.Index != GameScene.HoverItem.Info.Index)
            {
                GameScene.Scene.DisposeItemLabel();
                GameScene.HoverItem = null;
                ShowItem = null;
            }

            // ItemDisplayArea is set by DrawControl, so before the first draw it is an empty
            // rectangle and no tooltip appears.
            if (ShowItem == null && ItemDisplayArea.Contains(CMain.MPoint))
            {
                // The tooltip uses a copy whose current and maximum durability both equal the
                // template's Durability, with count, grade and stats copied from the offered item.
                // The early return skips the leave check on this move.
                ShowItem = new UserItem(Item.Item.Info)
                {
                    MaxDura = Item.Item.Info.Durability,
                    CurrentDura = Item.Item.Info.Durability,
                    Count = Item.Item.Count,
                    Grade = Item.Item.Grade,
                    IsGradeUpgraded = Item.Item.IsGradeUpgraded,
                    AC = Item.Item.AC,
                    Accuracy = Item.Item.Accuracy,
                    MAC = Item.Item.MAC,
                    MaxAC = Item.Item.MaxAC,
                    DC = Item.Item.DC,
                    MaxDC = Item.Item.MaxDC,
                    MaxMAC = Item.Item.MaxMAC,
                    MaxMC = Item.Item.MaxMC,
                    MC = Item.Item.MC,
                    MaxSC = Item.Item.MaxSC,
                    MinAc = Item.Item.MinAc,
                    SC = Item.Item.SC,
                    MinDC = Item.Item.MinDC,
                    MinSC = Item.Item.MinSC,
                    MinMAC = Item.Item.MinMAC,
                    MinMC = Item.Item.MinMC,
                };
                GameScene.Scene.CreateItemLabel(ShowItem, false, "");
                return;
            }
            if (ShowItem != null && !ItemDisplayArea.Contains(CMain.MPoint))
            {
                GameScene.Scene.DisposeItemLabel();
                GameScene.HoverItem = null;
                ShowItem = null;
            }
        }

        public void UpdateText()
        {
            nameLabel.Text = Item.Item.Info.FriendlyName;
            // Names longer than 17 characters are cut, e.g. a 20-character name keeps its first
            // 17.
            nameLabel.Text = nameLabel.Text.Length > 17 ? nameLabel.Text.Substring(0, 17) : nameLabel.Text;
            nameLabel.ForeColour = GameScene.Scene.GradeNameColor(Item.Item.Grade);
        }

        /// <summary>
        /// Once a vote is cast, all three buttons are disabled and their images switched, so the
        /// chosen button shows its pressed frame (Need 56, Greed 54, Pass 58) and the others show
        /// other frames. With no vote the buttons are left as they are.
        /// </summary>
        public void RefreshButtons()
        {
            switch (Item.Vote)
            {
                case GroupLootVote.Pass:
                    NeedButton.Enabled = false;
                    GreedButton.Enabled = false;
                    PassButton.Enabled = false;
                    NeedButton.Index = 60;
                    GreedButton.Index = 59;
                    PassButton.Index = 58;
                    break;
                case GroupLootVote.Greed:
                    NeedButton.Enabled = false;
                    GreedButton.Enabled = false;
                    PassButton.Enabled = false;
                    NeedButton.Index = 60;
                    GreedButton.Index = 54;
                    PassButton.Index = 61;
                    break;
                case GroupLootVote.Need:
                    NeedButton.Enabled = false;
                    GreedButton.Enabled = false;
                    PassButton.Enabled = false;
                    NeedButton.Index = 56;
                    GreedButton.Index = 59;
                    PassButton.Index = 61;
                    break;
            }
        }

        /// <summary>
        /// Draws the icon centred in a 32 by 32 box offset 22 by 35 from the cell, and records the
        /// icon's rectangle for hover tests.
        /// </summary>
        protected internal override void DrawControl()
        {
            base.DrawControl();

            if (Item == null) return;

            UpdateText();
            Size imgSize = Libraries.Items.GetTrueSize((int)Item.Item.Info.Image);

            // Example: a 24 by 28 icon gives p = (4, 2), so it is drawn at DisplayLocation plus
            // (26, 37).
            Point p = new Point((32 - imgSize.Width) / 2, (32 - imgSize.Height) / 2);
            Libraries.Items.Draw((int)Item.Item.Info.Image, p.X + DisplayLocation.X + 22, p.Y + DisplayLocation.Y + 35); //Image

            ItemDisplayArea = new Rectangle(new Point(p.X + DisplayLocation.X + 22, p.Y + DisplayLocation.Y + 35), imgSize);
        }

        /// <summary>
        /// After the base dispose, the references are dropped and the shared hover item is cleared;
        /// RefreshItems and RemoveExpiredItems rely on a disposed cell's Item being null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Item = null;
            GameScene.HoverItem = null;
            ShowItem = null;
        }
    }

    /// <summary>
    /// Movable panel that shows one UserItem supplied through Update, with its name, icon and a
    /// hover tooltip; its close button only hides it.
    /// </summary>
    public sealed class ItemInspectCell : MirImageControl
    {
        public MirLabel nameLabel;
        public MirLabel ExpiryLabel;
        public UserItem ShowItem;
        public UserItem UserItem;
        private Rectangle ItemDisplayArea;
        public MirButton CloseButton;

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        /// <summary>
        /// Only stores the item; the name and icon follow on the next draw.
        /// </summary>
        public void Update(UserItem item)
        {
            this.UserItem = item;
        }

        public ItemInspectCell()
        {
            CloseButton = new MirButton
            {
                HoverIndex = 121,
                Index = 122,
                Location = new Point(180, 4),
                Library = Libraries.Prguse3,
                Parent = this,
                PressedIndex = 123,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();
            Size = new Size(210, 115);
            Index = 344;
            Library = Libraries.Prguse3;
            Movable = true;
            Location = Center;
            MouseLeave += (o, e) =>
            {
                GameScene.Scene.DisposeItemLabel();
                GameScene.HoverItem = null;
                ShowItem = null;
            };

            nameLabel = new MirLabel
            {
                Size = new Size(125, 15),
                DrawFormat = TextFormatFlags.HorizontalCenter,
                Location = new Point(55, 43),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 8F)
            };
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Unlike GroupLootCell, the tooltip shows the stored item itself rather than a copy.
            if (ShowItem == null && ItemDisplayArea.Contains(CMain.MPoint))
            {
                ShowItem = this.UserItem;
                GameScene.Scene.CreateItemLabel(ShowItem, false, "");
            }
            else
            {
                if (ShowItem != null && !ItemDisplayArea.Contains(CMain.MPoint))
                {
                    GameScene.Scene.DisposeItemLabel();
                    GameScene.HoverItem = null;
                    ShowItem = null;
                }
            }

            // Runs after the enter and leave handling, so a different item type hovered elsewhere
            // clears this panel's tooltip state on the same move. UserItem must be set here.
            if (GameScene.HoverItem != null && this.UserItem.Info.Index != GameScene.HoverItem.Info.Index)
            {
                GameScene.Scene.DisposeItemLabel();
                GameScene.HoverItem = null;
                ShowItem = null;
            }
        }

        public void UpdateText()
        {
            nameLabel.Text = this.UserItem.Info.FriendlyName;
            nameLabel.Text = nameLabel.Text.Length > 17 ? nameLabel.Text.Substring(0, 17) : nameLabel.Text;
            nameLabel.ForeColour = GameScene.Scene.GradeNameColor(this.UserItem.Grade);
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();

            // Nothing is drawn or made hoverable until Update supplies an item.
            if (this.UserItem == null) return;

            UpdateText();
            Size imgSize = Libraries.Items.GetTrueSize(this.UserItem.Info.Image);

            Point p = new Point((32 - imgSize.Width) / 2, (32 - imgSize.Height) / 2);
            Libraries.Items.Draw(this.UserItem.Info.Image, p.X + DisplayLocation.X + 22, p.Y + DisplayLocation.Y + 35); //Image

            ItemDisplayArea = new Rectangle(new Point(p.X + DisplayLocation.X + 22, p.Y + DisplayLocation.Y + 35), imgSize);
        }

        /// <summary>
        /// Drops the item and tooltip references and clears the shared hover item after the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.UserItem = null;
            GameScene.HoverItem = null;
            ShowItem = null;
        }
    }
}
