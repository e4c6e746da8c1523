/*
 * Lists "None" plus the player's unlocked titles, eight per page, and lets the player pick one to
 * equip. RefreshFromUser rebuilds the sorted, duplicate-free id list with 0 at the front and
 * resets to page 1. RefreshPage then fills the row buttons for the current page, colouring each
 * title and marking the equipped one in gold. ShowDialog runs the refresh, centres the dialog on
 * its parent, shows it, and lays out the controls from the dialog's size. Clicking a row other
 * than the equipped one asks for confirmation, and Yes sends a SelectTitle packet. The dialog does
 * not change its own list here, so the equipped marker updates only on a later refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class TitleWardrobeDialog : MirImageControl
    {
        private readonly MirButton _closeButton;
        private readonly MirButton _prevButton;
        private readonly MirButton _nextButton;
        private readonly MirLabel _headerLabel;
        private readonly MirLabel _pageLabel;
        private readonly MirButton[] _rowButtons;
        private readonly MirLabel[] _rowLabels;
        /// <summary>
        /// Title ids in display order. Entry 0 is always 0 for "None", followed by unique non-zero
        /// ids in ascending order.
        /// </summary>
        private readonly List<byte> _displayIds = new List<byte>();

        /// <summary>
        /// The page number is 1-based, and _pageCount is kept at 1 or more so the clamp in
        /// ChangePage never yields page 0.
        /// </summary>
        private int _currentPage = 1;
        private int _pageCount = 1;

        public TitleWardrobeDialog()
        {
            Index = 2473;
            Library = Libraries.Prguse;
            // Size follows the shell image, with a 300x440 fallback when the library reports none,
            // so the rows LayoutControls places from it are wide and the footer lies below them.
            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(300, 440);
            Movable = true;
            Sort = true;
            Visible = false;

            _headerLabel = new MirLabel
            {
                Parent = this,
                Text = "Titles",
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                ForeColour = Color.White,
                OutLine = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                NotControl = true
            };

            _rowButtons = new MirButton[TitleWardrobeDialogLayout.RowsPerPage];
            _rowLabels = new MirLabel[TitleWardrobeDialogLayout.RowsPerPage];

            for (int i = 0; i < _rowButtons.Length; i++)
            {
                // A for-loop variable is shared by all iterations, so each click handler needs its
                // own copy of the row number.
                int capturedRow = i;
                _rowButtons[i] = new MirButton
                {
                    Parent = this,
                    Sound = SoundList.ButtonA,
                    Visible = false
                };
                _rowButtons[i].Click += (o, e) => OnRowClick(capturedRow);

                // The label is a child of its button at the button's origin. NotControl keeps it
                // from taking the clicks meant for the button.
                _rowLabels[i] = new MirLabel
                {
                    Parent = _rowButtons[i],
                    NotControl = true,
                    Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                    OutLine = true,
                    DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                };
            }

            _prevButton = new MirButton
            {
                Index = 2811,
                HoverIndex = 2812,
                PressedIndex = 2813,
                Library = Libraries.NewUI,
                Parent = this,
                Sound = SoundList.ButtonA
            };
            _prevButton.Click += (o, e) => ChangePage(-1);

            _nextButton = new MirButton
            {
                Index = 2808,
                HoverIndex = 2809,
                PressedIndex = 2810,
                Library = Libraries.NewUI,
                Parent = this,
                Sound = SoundList.ButtonA
            };
            _nextButton.Click += (o, e) => ChangePage(1);

            _pageLabel = new MirLabel
            {
                Parent = this,
                Size = TitleWardrobeDialogLayout.PageLabelSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true
            };

            _closeButton = new MirButton
            {
                Index = 2814,
                HoverIndex = 2815,
                PressedIndex = 2816,
                Library = Libraries.NewUI,
                Parent = this,
                Sound = SoundList.ButtonA
            };
            // Closing only hides the dialog. The id list and current page stay until the next
            // ShowDialog rebuilds them.
            _closeButton.Click += (o, e) => Hide();
        }

        public void ShowDialog()
        {
            // The refresh runs before layout and display, so the rows already hold current text
            // when they first appear.
            RefreshFromUser();

            if (Parent != null)
            {
                Location = new Point(
                    (Parent.Size.Width - Size.Width) / 2,
                    (Parent.Size.Height - Size.Height) / 2);
            }

            Visible = true;
            BringToFront();
            // Raising the close button above the other children keeps it on top of any row that
            // overlaps its corner.
            _closeButton.BringToFront();
            LayoutControls();
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        public void RefreshFromUser()
        {
            _displayIds.Clear();
            // Putting 0 first gives a permanent "None" row, so the list is never empty even for a
            // user with no titles.
            _displayIds.Add(0);

            UserObject user = MapObject.User;
            if (user != null && user.UnlockedTitles != null)
            {
                // Ids are taken in ascending order. Id 0 is skipped because it is already first,
                // and Contains drops repeated ids.
                foreach (byte titleId in user.UnlockedTitles.OrderBy(id => id))
                {
                    if (titleId == 0)
                        continue;

                    if (!_displayIds.Contains(titleId))
                        _displayIds.Add(titleId);
                }
            }

            _currentPage = 1;
            // For example, "None" plus 9 titles is 10 entries, and 10 / 8 = 1.25 rounds up to 2
            // pages.
            _pageCount = Math.Max(1, (int)Math.Ceiling(_displayIds.Count / (double)TitleWardrobeDialogLayout.RowsPerPage));

            RefreshPage();
        }

        /// <summary>
        /// Everything is placed from the current size with a 24 px margin on each side. With a
        /// width of 300, rows are 252 px wide. With a height of 440, the footer sits at y = 440 -
        /// 52 = 388.
        /// </summary>
        private void LayoutControls()
        {
            if (Size.Width <= 0 || Size.Height <= 0) return;

            int innerWidth = Size.Width - 48;
            _headerLabel.Location = new Point(24, TitleWardrobeDialogLayout.HeaderOrigin.Y);
            _headerLabel.Size = new Size(innerWidth, TitleWardrobeDialogLayout.HeaderSize.Height);

            for (int i = 0; i < _rowButtons.Length; i++)
            {
                Point rowPoint = TitleWardrobeDialogLayout.GetRowLocation(i);
                _rowButtons[i].Location = new Point(24, rowPoint.Y);
                _rowButtons[i].Size = new Size(innerWidth, TitleWardrobeDialogLayout.RowSize.Height);

                _rowLabels[i].Location = Point.Empty;
                _rowLabels[i].Size = new Size(innerWidth, _rowButtons[i].Size.Height);
            }

            int bottomY = Size.Height - TitleWardrobeDialogLayout.FooterBottomInset;
            _prevButton.Location = new Point(24, bottomY);
            _nextButton.Location = new Point(84, bottomY);
            _pageLabel.Location = new Point(144, bottomY);

            int closeInset = TitleWardrobeDialogLayout.CloseButtonInsetRight;
            // A close button that reports zero width is treated as 24 px wide. For example, a
            // dialog width of 300 gives X = 300 - 24 - 24 = 252.
            int closeWidth = _closeButton.Size.Width > 0 ? _closeButton.Size.Width : 24;
            _closeButton.Location = new Point(
                Size.Width - closeWidth - closeInset,
                TitleWardrobeDialogLayout.CloseButtonTop);
        }

        private void ChangePage(int delta)
        {
            // Clamps to the range 1 through _pageCount. Pressing next on page 2 of 2 stays on page
            // 2, but the page is still redrawn.
            _currentPage = Math.Max(1, Math.Min(_pageCount, _currentPage + delta));
            RefreshPage();
        }

        private void RefreshPage()
        {
            UserObject user = MapObject.User;
            // With no user, the equipped id counts as 0, so the "None" row is the one marked
            // equipped.
            byte equippedTitle = user != null ? user.TitleIndex : (byte)0;

            // Maps the page to its first list index. For example, page 2 starts at index 8.
            int firstIndex = (_currentPage - 1) * TitleWardrobeDialogLayout.RowsPerPage;
            _pageLabel.Text = string.Format("{0}/{1}", _currentPage, _pageCount);

            for (int i = 0; i < _rowButtons.Length; i++)
            {
                int globalIndex = firstIndex + i;

                // Buttons past the end of the list are hidden, for example rows 2 to 7 on a last
                // page with only 2 entries.
                if (globalIndex >= _displayIds.Count)
                {
                    _rowButtons[i].Visible = false;
                    continue;
                }

                byte titleId = _displayIds[globalIndex];

                string displayName = GetDisplayName(titleId, user);
                if (titleId == equippedTitle)
                    displayName += " (Equipped)";

                _rowButtons[i].Visible = true;
                _rowLabels[i].Text = displayName;

                // "None" is silver on black. Other titles take their colours from
                // TitleAppearanceConfigRuntime. The equipped row then has its text colour replaced
                // with gold, and its outline colour is kept.
                if (titleId == 0)
                {
                    _rowLabels[i].ForeColour = Color.Silver;
                    _rowLabels[i].OutLineColour = Color.Black;
                }
                else
                {
                    _rowLabels[i].ForeColour = TitleAppearanceConfigRuntime.GetForeColour(titleId);
                    _rowLabels[i].OutLineColour = TitleAppearanceConfigRuntime.GetOutlineColour(titleId);
                }

                if (titleId == equippedTitle)
                    _rowLabels[i].ForeColour = Color.Gold;
            }
        }

        /// <summary>
        /// Id 0 gives "None". A missing user or an empty title name gives "Title n". Otherwise any
        /// leading and trailing braces are stripped, so "{Hero}" becomes "Hero".
        /// </summary>
        private static string GetDisplayName(byte titleId, PlayerObject user)
        {
            if (titleId == 0)
                return "None";

            string name = user != null ? user.GetTitle(titleId) : string.Empty;
            if (string.IsNullOrEmpty(name))
                return string.Format("Title {0}", titleId);

            return name.Trim(new[] { '{', '}' });
        }

        private void OnRowClick(int rowIndex)
        {
            // This uses the same page-to-index mapping as RefreshPage. The bounds check ignores
            // rows that are beyond the list.
            int firstIndex = (_currentPage - 1) * TitleWardrobeDialogLayout.RowsPerPage;
            int globalIndex = firstIndex + rowIndex;
            if (globalIndex < 0 || globalIndex >= _displayIds.Count) return;

            byte titleId = _displayIds[globalIndex];
            UserObject user = MapObject.User;
            // Clicking the title that is already equipped does nothing, so no packet is sent for a
            // choice with no effect.
            if (user != null && user.TitleIndex == titleId)
                return;

            string titleName = GetDisplayName(titleId, user);
            string prompt = titleId == 0
                ? "Remove your title?"
                : string.Format("Apply the title \"{0}\"?", titleName);

            var mb = new MirMessageBox(prompt, MirMessageBoxButtons.YesNo);
            mb.YesButton.Click += (o, e) =>
            {
                // Only the request is sent. The rows are not redrawn here, so the "(Equipped)"
                // marker moves once the dialog is refreshed.
                Network.Enqueue(new C.SelectTitle { TitleId = titleId });
            };
            mb.Show();
        }
    }

    /// <summary>
    /// LayoutControls reads only the vertical values, the heights, the footer inset, the
    /// close-button values and GetRowLocation's Y from here. All widths come from the dialog's own
    /// size.
    /// </summary>
    internal static class TitleWardrobeDialogLayout
    {
        public const int ShellIndex = 2473;
        public const int RowsPerPage = 8;

        public static readonly Point HeaderOrigin = new Point(0, 64);
        public static readonly Size HeaderSize = new Size(0, 24);
        public static readonly Point RowOrigin = new Point(24, 102);
        public static readonly Size RowSize = new Size(0, 22);
        public const int RowHeight = 37;
        public static readonly Point PrevButtonOrigin = new Point(24, 0);
        public static readonly Point NextButtonOrigin = new Point(84, 0);
        public static readonly Point PageLabelOrigin = new Point(144, 0);
        public static readonly Size PageLabelSize = new Size(80, 20);
        public const int FooterBottomInset = 52;

        public const int CloseNormal = 2814;
        public const int CloseHighlight = 2815;
        public const int ClosePressed = 2816;
        public const int CloseButtonInsetRight = 24;
        public const int CloseButtonTop = 40;

        public const int PrevNormal = 2811;
        public const int PrevHighlight = 2812;
        public const int PrevPressed = 2813;
        public const int NextNormal = 2808;
        public const int NextHighlight = 2809;
        public const int NextPressed = 2810;

        /// <summary>
        /// RowHeight is the vertical step between rows. With 22 px buttons this leaves a 15 px gap.
        /// For example, row 3 is at y = 102 + 3 * 37 = 213.
        /// </summary>
        public static Point GetRowLocation(int rowIndex)
        {
            return new Point(RowOrigin.X, RowOrigin.Y + rowIndex * RowHeight);
        }
    }
}
