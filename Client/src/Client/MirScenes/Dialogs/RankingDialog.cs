/*
 * Shows one cached ranking list at a time, keyed by board and class filter, and fetches lists from
 * the server. Tab and class buttons update the current selection and call RequestRanks.
 * RequestRanks either redraws from the cache or enqueues a GetRanking packet and stamps the slot's
 * request time. The reply comes back through RecieveRanks, which fills that slot and redraws only
 * if it is still selected. A static edit-mode flag, toggled by a chat command, makes the buttons
 * and the first row draggable and prints their new positions to chat.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Dialog window built from the layout class's image indices and positions.
    /// </summary>
    public class RankingDialog : MirImageControl
    {
        public const int BoardCount = 3;
        public const int ClassFilterCount = 8;

        public MirButton CloseButton;
        public MirButton[] TabButtons = new MirButton[BoardCount];
        public MirButton[] ClassButtons = new MirButton[ClassFilterCount];
        public RankingRow[] Rows = new RankingRow[RankingDialogLayout.RowsPerPage];

        public byte BoardType;
        public byte ClassFilter;

        /// <summary>
        /// One list per board and filter pair, created in the constructor, so every slot is
        /// non-null after construction.
        /// </summary>
        public List<Rank_Character_Info>[,] RankList = new List<Rank_Character_Info>[BoardCount, ClassFilterCount];
        /// <summary>
        /// Time of the last GetRanking sent for each pair; zero means never requested, which forces
        /// a request.
        /// </summary>
        public long[,] LastRequest = new long[BoardCount, ClassFilterCount];

        /// <summary>
        /// Static so the chat command can toggle it even when no dialog instance exists.
        /// </summary>
        public static bool LayoutEditModeEnabled { get; private set; }

        public RankingDialog()
        {
            Index = RankingDialogLayout.ShellIndex;
            Library = Libraries.NewUI;
            Movable = true;
            Sort = true;
            // Reads Size after Index and Library are set, so the shell image's size is used to
            // centre it in an 800 by 600 area.
            Location = new Point((800 - Size.Width) / 2, (600 - Size.Height) / 2);

            CloseButton = NewButton(
                RankingDialogLayout.CloseNormal,
                RankingDialogLayout.CloseHighlight,
                RankingDialogLayout.ClosePressed,
                RankingDialogLayout.CloseButtonOrigin);
            CloseButton.Click += (o, e) => Hide();

            for (int i = 0; i < TabButtons.Length; i++)
            {
                // Copied because every lambda would otherwise capture the shared loop variable and
                // see its final value.
                int tabIndex = i;
                TabButtons[i] = NewButton(
                    RankingDialogLayout.TabNormal[i],
                    RankingDialogLayout.TabHighlight[i],
                    RankingDialogLayout.TabPressed[i],
                    RankingDialogLayout.TabOrigins[i]);
                // Tab positions and board types run in opposite order, so the click is mapped
                // through the layout class.
                TabButtons[i].Click += (o, e) => SelectBoard(RankingDialogLayout.TabIndexToBoardType(tabIndex));
                RegisterLayoutDrag(TabButtons[i], () => EmitLayoutChat(
                    $"[RankingLayout] Tab{tabIndex} = new Point({TabButtons[tabIndex].Location.X}, {TabButtons[tabIndex].Location.Y})"));
            }

            for (int i = 0; i < ClassButtons.Length; i++)
            {
                byte filter = (byte)i;
                ClassButtons[i] = NewButton(
                    RankingDialogLayout.ClassNormal[i],
                    RankingDialogLayout.ClassHighlight[i],
                    RankingDialogLayout.ClassPressed[i],
                    RankingDialogLayout.ClassOrigins[i]);
                ClassButtons[i].Click += (o, e) => SelectClassFilter(filter);
                RegisterLayoutDrag(ClassButtons[i], () => EmitLayoutChat(
                    $"[RankingLayout] Class{filter} = new Point({ClassButtons[filter].Location.X}, {ClassButtons[filter].Location.Y})"));
            }

            for (int i = 0; i < Rows.Length; i++)
            {
                Rows[i] = new RankingRow
                {
                    Parent = this,
                    Location = RankingDialogLayout.GetRowLocation(i),
                    Size = RankingDialogLayout.RowSize,
                };
                // Only the first row can be dragged; every other row is placed from RowOrigin plus
                // a multiple of RowPitch.
                if (i == 0)
                {
                    RegisterLayoutDrag(Rows[0], () => EmitLayoutChat(
                        $"[RankingLayout] RowOrigin = new Point({Rows[0].Location.X}, {Rows[0].Location.Y}); RowPitch = {RankingDialogLayout.RowPitch}f"));
                }
            }

            RegisterLayoutDrag(CloseButton, () => EmitLayoutChat(
                $"[RankingLayout] CloseButtonOrigin = new Point({CloseButton.Location.X}, {CloseButton.Location.Y})"));

            // Filled before SelectBoard runs, because SelectBoard calls RequestRanks and may
            // redraw from these lists.
            for (int b = 0; b < BoardCount; b++)
            {
                for (int f = 0; f < ClassFilterCount; f++)
                    RankList[b, f] = new List<Rank_Character_Info>();
            }

            // The first call sends a request for board 0, filter 0 and stamps it. The second call
            // then finds a fresh stamp and only redraws the still-empty cache, unless CMain.Time
            // is zero. Board 0 maps to tab index 2.
            SelectBoard(0);
            SelectClassFilter(0);
        }

        private MirButton NewButton(int normal, int highlight, int pressed, Point location)
        {
            return new MirButton
            {
                Index = normal,
                HoverIndex = highlight,
                PressedIndex = pressed,
                Library = Libraries.NewUI,
                Location = location,
                Parent = this,
                Sound = SoundList.ButtonA,
            };
        }

        /// <summary>
        /// Returns true only when the message was one of the two layout commands and was handled
        /// here. The message is trimmed first, and the match is exact and case-insensitive, so
        /// extra inner spaces fail.
        /// </summary>
        public static bool TryConsumeClientChatCommand(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
                return false;

            string trimmed = message.Trim();

            if (string.Equals(trimmed, "/layoutranking", StringComparison.OrdinalIgnoreCase))
            {
                LayoutEditModeEnabled = !LayoutEditModeEnabled;
                // The scene or dialog may not exist yet; the flag still flips, and Show re-applies
                // it later.
                GameScene.Scene?.RankingDialog?.SyncLayoutEditMode();
                EmitLayoutChat(LayoutEditModeEnabled
                    ? "[RankingLayout] ON: drag tabs, class buttons, row template, close. /layoutranking dump when done."
                    : "[RankingLayout] OFF.");
                return true;
            }

            if (string.Equals(trimmed, "/layoutranking dump", StringComparison.OrdinalIgnoreCase))
            {
                GameScene.Scene?.RankingDialog?.DumpLayoutPositions();
                return true;
            }

            return false;
        }

        private static void EmitLayoutChat(string message)
        {
            // Drops the message silently when there is no chat dialog.
            if (GameScene.Scene?.ChatDialog != null)
                GameScene.Scene.ChatDialog.ReceiveChat(message, ChatType.System);
        }

        /// <summary>
        /// Puts the static flag onto each draggable control, so it has to be called again whenever
        /// the flag changes.
        /// </summary>
        private void SyncLayoutEditMode()
        {
            bool editMode = LayoutEditModeEnabled;
            CloseButton.Movable = editMode;
            for (int i = 0; i < TabButtons.Length; i++)
                TabButtons[i].Movable = editMode;
            for (int i = 0; i < ClassButtons.Length; i++)
                ClassButtons[i].Movable = editMode;
            Rows[0].Movable = editMode;
        }

        private void DumpLayoutPositions()
        {
            EmitLayoutChat("[RankingLayout] DUMP:");
            EmitLayoutChat($"[RankingLayout] CloseButtonOrigin = new Point({CloseButton.Location.X}, {CloseButton.Location.Y})");
            for (int i = 0; i < TabButtons.Length; i++)
                EmitLayoutChat($"[RankingLayout] TabOrigins[{i}] = new Point({TabButtons[i].Location.X}, {TabButtons[i].Location.Y})");
            for (int i = 0; i < ClassButtons.Length; i++)
                EmitLayoutChat($"[RankingLayout] ClassOrigins[{i}] = new Point({ClassButtons[i].Location.X}, {ClassButtons[i].Location.Y})");
            EmitLayoutChat($"[RankingLayout] RowOrigin = new Point({Rows[0].Location.X}, {Rows[0].Location.Y}); RowPitch = {RankingDialogLayout.RowPitch}f");
        }

        /// <summary>
        /// Each control gets its own dragStart through the closure. A MouseUp reports the position
        /// only if the control moved since its MouseDown, and both handlers do nothing outside edit
        /// mode.
        /// </summary>
        private void RegisterLayoutDrag(MirControl control, Action emit)
        {
            Point dragStart = Point.Empty;

            control.MouseDown += (o, e) =>
            {
                if (!LayoutEditModeEnabled)
                    return;
                dragStart = control.Location;
            };

            control.MouseUp += (o, e) =>
            {
                if (!LayoutEditModeEnabled)
                    return;
                if (control.Location != dragStart)
                    emit();
            };
        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
            // Re-applies edit mode in case it was switched on while no dialog existed.
            if (LayoutEditModeEnabled) SyncLayoutEditMode();
            RequestRanks();
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        public void Toggle()
        {
            if (!Visible) Show();
            else Hide();
        }

        private void SelectBoard(byte boardType)
        {
            // Out-of-range values are ignored, leaving both the selection and the images
            // unchanged.
            if (boardType >= BoardCount) return;
            BoardType = boardType;

            int tabIndex = RankingDialogLayout.BoardTypeToTabIndex(boardType);
            for (int i = 0; i < TabButtons.Length; i++)
            {
                bool selected = i == tabIndex;
                // The selected tab uses its selected image for both normal and hover, so hovering
                // over it shows no change.
                TabButtons[i].Index = selected
                    ? RankingDialogLayout.TabSelected[i]
                    : RankingDialogLayout.TabNormal[i];
                TabButtons[i].HoverIndex = selected
                    ? RankingDialogLayout.TabSelected[i]
                    : RankingDialogLayout.TabHighlight[i];
            }

            RequestRanks();
        }

        private void SelectClassFilter(byte classFilter)
        {
            if (classFilter >= ClassFilterCount) return;
            ClassFilter = classFilter;

            for (int i = 0; i < ClassButtons.Length; i++)
            {
                bool selected = i == classFilter;
                ClassButtons[i].Index = selected
                    ? RankingDialogLayout.ClassSelected[i]
                    : RankingDialogLayout.ClassNormal[i];
                ClassButtons[i].HoverIndex = selected
                    ? RankingDialogLayout.ClassSelected[i]
                    : RankingDialogLayout.ClassHighlight[i];
            }

            RequestRanks();
        }

        public void RequestRanks()
        {
            // Guards the array indexing; both fields are public and could be set from outside.
            if (ClassFilter >= ClassFilterCount || BoardType >= BoardCount) return;

            // Reuses the cache while less than 300000 has passed on CMain.Time. For example, a
            // request stamped at 1000 is reused up to 300999, and at 301000 a new request is sent.
            if (LastRequest[BoardType, ClassFilter] != 0 && LastRequest[BoardType, ClassFilter] + 300000 > CMain.Time)
            {
                DisplayRanks();
                return;
            }

            // The stamp is set before the reply arrives, so repeated clicks inside the window do
            // not resend. On this path the rows are not redrawn until RecieveRanks runs.
            LastRequest[BoardType, ClassFilter] = CMain.Time;

            Network.Enqueue(new ClientPackets.GetRanking
            {
                BoardType = BoardType,
                ClassFilter = ClassFilter,
            });
        }

        /// <summary>
        /// Replaces the slot's contents, and a null ranking leaves it empty. A reply for a pair
        /// that is not selected is only stored and is shown when that pair is selected again.
        /// </summary>
        public void RecieveRanks(List<Rank_Character_Info> ranking, byte boardType, byte classFilter)
        {
            if (boardType >= BoardCount || classFilter >= ClassFilterCount) return;
            RankList[boardType, classFilter].Clear();
            if (ranking != null)
                RankList[boardType, classFilter].AddRange(ranking);

            if (BoardType == boardType && ClassFilter == classFilter)
                DisplayRanks();
        }

        /// <summary>
        /// Clears every row first so leftover entries from a longer list disappear. At most
        /// RowsPerPage entries are shown, and each gets its list position plus one as its rank.
        /// </summary>
        private void DisplayRanks()
        {
            var list = RankList[BoardType, ClassFilter];
            for (int i = 0; i < Rows.Length; i++)
                Rows[i].Clear();

            for (int i = 0; i < list.Count && i < Rows.Length; i++)
                Rows[i].Update(list[i], i + 1);
        }

        /// <summary>
        /// One clickable line of the board; it stays hidden until Update fills it.
        /// </summary>
        public sealed class RankingRow : MirControl
        {
            public Rank_Character_Info Listing;
            public MirLabel NameLabel, ValueLabel, ClassLabel;
            public MirImageControl ClassIcon;
            /// <summary>
            /// Holds the listing's PlayerId, which Inspect sends as the object id.
            /// </summary>
            public long Index;

            public RankingRow()
            {
                Sound = SoundList.ButtonA;
                Visible = false;

                Click += (o, e) => Inspect();

                // One font instance is shared by the three labels.
                Font font = new Font(Settings.FontName, 8F, FontStyle.Bold);

                NameLabel = new MirLabel
                {
                    Location = RankingDialogLayout.RowNameOrigin,
                    AutoSize = true,
                    DrawFormat = TextFormatFlags.VerticalCenter,
                    Font = font,
                    Parent = this,
                    NotControl = true,
                };

                ClassIcon = new MirImageControl
                {
                    Location = RankingDialogLayout.RowClassIconOrigin,
                    Library = Libraries.NewUI,
                    Parent = this,
                    NotControl = true,
                    Visible = false,
                };

                ClassLabel = new MirLabel
                {
                    Location = RankingDialogLayout.RowClassNameOrigin,
                    AutoSize = true,
                    DrawFormat = TextFormatFlags.VerticalCenter,
                    Font = font,
                    Parent = this,
                    NotControl = true,
                };

                ValueLabel = new MirLabel
                {
                    Location = RankingDialogLayout.RowValueOrigin,
                    AutoSize = true,
                    DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                    Font = font,
                    Parent = this,
                    NotControl = true,
                };
            }

            public void Inspect()
            {
                // Throttles inspects through GameScene.InspectTime, which is shared scene-wide, to
                // one per 500 of CMain.Time.
                if (CMain.Time <= GameScene.InspectTime) return;
                GameScene.InspectTime = CMain.Time + 500;

                // Stored before the packet is enqueued, so the reply can be matched to this
                // player.
                InspectDialogNew.InspectID = (uint)Index;
                Network.Enqueue(new ClientPackets.Inspect
                {
                    ObjectID = (uint)Index,
                    Ranking = true,
                });
            }

            /// <summary>
            /// Empties the text as well as hiding the row, so a later Update starts from blank
            /// labels.
            /// </summary>
            public void Clear()
            {
                Visible = false;
                NameLabel.Text = string.Empty;
                ClassLabel.Text = string.Empty;
                ValueLabel.Text = string.Empty;
                ClassIcon.Visible = false;
            }

            /// <summary>
            /// The value column always shows the listing's level, whichever board is selected. The
            /// rank colour is applied after the name is set, because the own-row check reads
            /// NameLabel.Text.
            /// </summary>
            public void Update(Rank_Character_Info listing, int rankIndex)
            {
                Listing = listing;
                ValueLabel.Text = Listing.level.ToString();
                NameLabel.Text = listing.Name;
                ClassLabel.Text = Listing.Class.ToString();
                Index = listing.PlayerId;

                ClassIcon.Index = RankingDialogLayout.GetClassIconIndex(Listing.Class);
                ClassIcon.Visible = true;

                ApplyRowColours(rankIndex);
                Visible = true;
            }

            /// <summary>
            /// Ranks 1 to 3 take priority over the own-row colour, so a player ranked 2 is drawn
            /// Aqua, not Green. The own row is matched by exact name text.
            /// </summary>
            private void ApplyRowColours(int rankIndex)
            {
                Color fill = Color.White;

                if (rankIndex == 1) fill = Color.Gold;
                else if (rankIndex == 2) fill = Color.Aqua;
                else if (rankIndex == 3) fill = Color.RosyBrown;
                else if (NameLabel.Text == GameScene.User?.Name) fill = Color.Green;

                NameLabel.ForeColour = fill;
                ClassLabel.ForeColour = fill;
                ValueLabel.ForeColour = fill;
            }
        }
    }
}
