/*
 * Lists the player's achievements from the shared GameScene.AchievementRows list in a paged
 * window. It has a tab per category, a hide-completed filter, a completed/total counter, the total
 * points and the description of the selected row. Each user action or server packet changes the
 * tab, page or selection state and then calls RefreshInterface, which rebuilds the filtered,
 * sorted list and fills the fixed row slots starting at _startIndex. Opening the window asks the
 * server for the full list, which arrives through ApplyServerList, while single rows arrive
 * through ApplyServerUpdate. OpenToAchievement keeps a pending index until that row exists, then
 * moves tab, filter and page so the row is shown and selected.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class AchievementDialog : MirImageControl
    {
        /// <summary>
        /// Sentinel tab value meaning no category filter; any other tab value is compared directly
        /// with a row's Category.
        /// </summary>
        public const int TabAll = -1;

        private const string HiddenSpecialAchievementName = "???????";

        private readonly MirButton _closeButton;
        private readonly MirButton _prevButton;
        private readonly MirButton _nextButton;
        private readonly MirButton _titlesButton;
        private readonly MirCheckBox _hideCompletedCheck;

        private readonly MirLabel _detailLabel;
        private readonly MirLabel _counterLabel;
        private readonly MirLabel _pageLabel;
        private readonly MirLabel _totalPointsLabel;

        private readonly MirButton[] _tabButtons = new MirButton[11];
        private readonly AchievementRow[] _rows = new AchievementRow[AchievementDialogLayout.RowsPerPage];

        /// <summary>
        /// Category number of the shown tab, or TabAll; tab button i maps to category i - 1, so
        /// button 1 shows category 0.
        /// </summary>
        private int _activeTab = TabAll;
        /// <summary>
        /// Position, in the filtered and sorted list, of the row drawn in the first slot; it is
        /// kept a multiple of RowsPerPage so that _currentPage equals _startIndex / RowsPerPage +
        /// 1.
        /// </summary>
        private int _startIndex;
        private int _currentPage = 1;
        /// <summary>
        /// Recomputed by each RefreshInterface and used by ChangePage to stop at the last page.
        /// </summary>
        private int _pageCount = 1;
        /// <summary>
        /// Row highlighting compares this against rows by Index, not by reference, so a row
        /// replaced by a server update still shows as selected.
        /// </summary>
        private ClientAchievementRow _selected;
        /// <summary>
        /// Achievement index waiting to be opened; it stays set until FindRow finds that row, which
        /// may only happen once the server list has arrived.
        /// </summary>
        private int? _pendingOpenAchievementIndex;

        public AchievementDialog()
        {
            Index = 2733;
            Library = Libraries.NewUI;
            // Size follows the shell image, with an 880x750 fallback when the library reports none,
            // so the total points, counter and description placed right of the rows lie inside it.
            Size = Libraries.NewUI.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(880, 750);
            Movable = true;
            Sort = true;
            // Centres the window on the screen.
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);

            _closeButton = new MirButton
            {
                Index = 2814,
                HoverIndex = 2815,
                PressedIndex = 2816,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(Size.Width - 50, 22),
                Sound = SoundList.ButtonA
            };
            _closeButton.Click += (o, e) => Hide();

            string[] tooltips = new[]
            {
                "All", "Exploration", "Combat", "Collection", "Level", "Profession", "Milestones", "BossHunter", "Social", "Special", "ClassSpecific"
            };

            for (int i = 0; i < _tabButtons.Length; i++)
            {
                int tab = i; // 0 = All, 1..10 = categories
                _tabButtons[i] = new MirButton
                {
                    Index = AchievementDialogLayout.TabNormal[i],
                    HoverIndex = AchievementDialogLayout.TabHighlight[i],
                    PressedIndex = AchievementDialogLayout.TabPressed[i],
                    Library = Libraries.NewUI,
                    Parent = this,
                    Location = AchievementDialogLayout.GetTabLocation(i),
                    Hint = tooltips[i],
                    Sound = SoundList.ButtonA
                };
                // Button 0 maps to TabAll and button i to category i - 1, so the Exploration
                // button (i = 1) filters on Category 0.
                _tabButtons[i].Click += (o, e) => SelectTab(tab == 0 ? TabAll : tab - 1);
            }

            for (int i = 0; i < _rows.Length; i++)
            {
                _rows[i] = new AchievementRow
                {
                    Parent = this,
                    Location = AchievementDialogLayout.GetRowLocation(i),
                    Visible = false
                };
                // Copied per iteration so each click handler keeps its own slot number rather than
                // the loop variable's final value.
                int rowIndex = i;
                _rows[i].Click += (o, e) => SelectRow(rowIndex);
            }

            _prevButton = new MirButton
            {
                Index = 2811,
                HoverIndex = 2812,
                PressedIndex = 2813,
                Library = Libraries.NewUI,
                Parent = this,
                Location = AchievementDialogLayout.PrevButtonOrigin,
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
                Location = AchievementDialogLayout.NextButtonOrigin,
                Sound = SoundList.ButtonA
            };
            _nextButton.Click += (o, e) => ChangePage(1);

            _hideCompletedCheck = new MirCheckBox
            {
                Parent = this,
                Location = AchievementDialogLayout.HideCompletedCheckOrigin,
                Size = AchievementDialogLayout.HideCompletedCheckSize,
                Library = Libraries.Prguse,
                UnTickedIndex = -1,
                TickedIndex = 997,
                DrawImage = false,
                Sound = SoundList.ButtonA
            };
            // Changing the filter can shrink or grow the list, so the view returns to page one
            // with no selection.
            _hideCompletedCheck.Click += (o, e) =>
            {
                _startIndex = 0;
                _currentPage = 1;
                _selected = null;
                RefreshInterface();
            };
            // DrawImage is off, so the tick image is painted here, and only while the box is
            // checked.
            _hideCompletedCheck.AfterDraw += (o, e) =>
            {
                if (!_hideCompletedCheck.Checked) return;
                Libraries.Prguse.Draw(997, _hideCompletedCheck.DisplayLocation, Color.White, false);
            };

            _pageLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.PageLabelOrigin,
                Size = AchievementDialogLayout.PageLabelSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true
            };

            _counterLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.CounterOrigin,
                Size = AchievementDialogLayout.CounterSize,
                DrawFormat = TextFormatFlags.Right | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true
            };

            _totalPointsLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.TotalPointsOrigin,
                Size = AchievementDialogLayout.TotalPointsSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.Gold,
                NotControl = true
            };

            _titlesButton = new MirButton
            {
                Index = 2874,
                HoverIndex = 2875,
                PressedIndex = 2876,
                Library = Libraries.NewUI,
                Parent = this,
                Location = AchievementDialogLayout.TitlesButtonOrigin,
                Sound = SoundList.ButtonA,
                Hint = "Titles"
            };
            // Closes this window before showing the title wardrobe and bringing it to the front.
            _titlesButton.Click += (o, e) =>
            {
                Hide();
                GameScene.Scene.TitleWardrobeDialog.ShowDialog();
                GameScene.Scene.TitleWardrobeDialog.BringToFront();
            };

            _detailLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.DetailOrigin,
                Size = AchievementDialogLayout.DetailSize,
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.WordBreak,
                NotControl = true
            };

            // Sets the tab button images and fills the rows from whatever
            // GameScene.AchievementRows holds at construction time.
            SelectTab(TabAll);
        }

        public void Toggle()
        {
            if (Visible) Hide();
            else Show();
        }

        /// <summary>
        /// Asks the server for the list only when the window goes from hidden to visible; when it
        /// is already open, only a pending open request is retried.
        /// </summary>
        public void Show()
        {
            if (Visible)
            {
                TryApplyPendingOpenAchievement();
                return;
            }

            Network.Enqueue(new RequestAchievements());
            Visible = true;
            TryApplyPendingOpenAchievement();
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        /// <summary>
        /// Indexes of zero or below are ignored. The index is stored first so that Show, or the
        /// direct retry when already visible, can apply it; if the row is not loaded yet, the
        /// request waits for ApplyServerList.
        /// </summary>
        public void OpenToAchievement(int achievementIndex)
        {
            if (achievementIndex <= 0) return;

            _pendingOpenAchievementIndex = achievementIndex;
            if (!Visible)
                Show();
            else
                TryApplyPendingOpenAchievement();

            BringToFront();
        }

        /// <summary>
        /// Replaces the row with the same Index in place, or appends the row when none matches; a
        /// null shared list is replaced by a new list holding only this row. The view is refreshed
        /// either way without changing tab or page.
        /// </summary>
        public void ApplyServerUpdate(ClientAchievementRow row)
        {
            if (row == null) return;

            List<ClientAchievementRow> rows = GameScene.AchievementRows ?? new List<ClientAchievementRow>();
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Index != row.Index) continue;
                rows[i] = row;
                RefreshInterface();
                return;
            }

            rows.Add(row);
            GameScene.AchievementRows = rows;
            RefreshInterface();
        }

        /// <summary>
        /// Replaces the whole shared list and the total points. A pending open request takes over
        /// positioning; otherwise the view returns to page one of the current tab with no
        /// selection.
        /// </summary>
        public void ApplyServerList(int totalPoints, List<ClientAchievementRow> rows)
        {
            GameScene.AchievementRows = rows ?? new List<ClientAchievementRow>();
            GameScene.TotalAchievementPoints = totalPoints;

            if (_pendingOpenAchievementIndex.HasValue)
            {
                TryApplyPendingOpenAchievement();
            }
            else
            {
                _selected = null;
                _startIndex = 0;
                _currentPage = 1;
                RefreshInterface();
            }
        }

        /// <summary>
        /// Changing tab always starts at the first page with nothing selected.
        /// </summary>
        private void SelectTab(int tab)
        {
            SetActiveTab(tab);
            _selected = null;
            _startIndex = 0;
            _currentPage = 1;
            RefreshInterface();
        }

        /// <summary>
        /// Only swaps button images and leaves page and selection to the caller. The selected tab
        /// uses its selected image for both normal and hover, so it does not change under the
        /// mouse.
        /// </summary>
        private void SetActiveTab(int tab)
        {
            _activeTab = tab;
            for (int i = 0; i < _tabButtons.Length; i++)
            {
                bool selected = i == 0 ? tab == TabAll : tab == i - 1;
                if (selected)
                {
                    _tabButtons[i].Index = AchievementDialogLayout.TabSelected[i];
                    _tabButtons[i].HoverIndex = AchievementDialogLayout.TabSelected[i];
                }
                else
                {
                    _tabButtons[i].Index = AchievementDialogLayout.TabNormal[i];
                    _tabButtons[i].HoverIndex = AchievementDialogLayout.TabHighlight[i];
                }
            }
        }

        /// <summary>
        /// Leaves the request pending and only refreshes when the row is not in the shared list
        /// yet. Otherwise it clears the request and unticks hide-completed if the row is completed,
        /// so the row can be listed. It then switches to the row's category tab, or to All when the
        /// category is above ClassSpecific, falls back to All if the row is still not listed, and
        /// moves to the page holding it.
        /// </summary>
        private void TryApplyPendingOpenAchievement()
        {
            if (!_pendingOpenAchievementIndex.HasValue) return;

            int pendingIndex = _pendingOpenAchievementIndex.Value;
            ClientAchievementRow row = FindRow(pendingIndex);
            if (row == null)
            {
                RefreshInterface();
                return;
            }

            _pendingOpenAchievementIndex = null;

            if (row.Completed && _hideCompletedCheck.Checked)
                _hideCompletedCheck.Checked = false;

            int tab = row.Category <= (byte)AchievementCategory.ClassSpecific
                ? row.Category
                : TabAll;
            SetActiveTab(tab);

            List<ClientAchievementRow> filtered = GetFilteredRows();
            if (!filtered.Any(r => r.Index == row.Index))
            {
                SetActiveTab(TabAll);
                filtered = GetFilteredRows();
            }

            int pos = filtered.FindIndex(r => r.Index == row.Index);
            if (pos < 0)
            {
                _selected = row;
                RefreshInterface();
                return;
            }

            // Rounds the position down to its page start; for example, with 8 rows per page,
            // position 19 gives _startIndex 16 and page 3.
            _startIndex = (pos / AchievementDialogLayout.RowsPerPage) * AchievementDialogLayout.RowsPerPage;
            _currentPage = (_startIndex / AchievementDialogLayout.RowsPerPage) + 1;
            _selected = row;
            RefreshInterface();
        }

        private static ClientAchievementRow FindRow(int achievementIndex)
        {
            if (GameScene.AchievementRows == null) return null;
            for (int i = 0; i < GameScene.AchievementRows.Count; i++)
            {
                if (GameScene.AchievementRows[i].Index == achievementIndex)
                    return GameScene.AchievementRows[i];
            }
            return null;
        }

        /// <summary>
        /// rowSlot is the slot on the current page; clicking a slot past the end of the list clears
        /// the selection.
        /// </summary>
        private void SelectRow(int rowSlot)
        {
            var filtered = GetFilteredRows();
            int actual = _startIndex + rowSlot;
            if (actual < 0 || actual >= filtered.Count)
            {
                _selected = null;
                RefreshInterface();
                return;
            }

            _selected = filtered[actual];
            RefreshInterface();
        }

        /// <summary>
        /// The bounds use _pageCount from the last refresh; each move keeps _startIndex on a page
        /// boundary and drops the selection.
        /// </summary>
        private void ChangePage(int delta)
        {
            if (delta < 0 && _currentPage <= 1) return;
            if (delta > 0 && _currentPage >= _pageCount) return;

            _currentPage += delta;
            _startIndex += delta * AchievementDialogLayout.RowsPerPage;
            _selected = null;
            RefreshInterface();
        }

        /// <summary>
        /// Rows of the active tab, ignoring the hide-completed filter; a null shared list yields no
        /// rows.
        /// </summary>
        private IEnumerable<ClientAchievementRow> GetTabRows()
        {
            IEnumerable<ClientAchievementRow> filtered = GameScene.AchievementRows ?? new List<ClientAchievementRow>();
            if (_activeTab != TabAll)
                filtered = filtered.Where(r => r.Category == _activeTab);

            return filtered;
        }

        /// <summary>
        /// Tracked rows come first in their tracking order, because untracked rows get
        /// int.MaxValue; then completed rows come before incomplete ones, then ascending Points,
        /// SortHint and Index. For example, tracked ids [7, 3] put row 7 first and row 3 second,
        /// followed by all the others.
        /// </summary>
        private static List<ClientAchievementRow> SortAchievementRows(IEnumerable<ClientAchievementRow> rows)
        {
            List<int> trackedIds = GameScene.Scene?.AchievementTrackingDialog?.TrackedAchievementIds;

            return rows
                .OrderBy(r =>
                {
                    if (trackedIds == null || trackedIds.Count == 0) return int.MaxValue;
                    int trackedPos = trackedIds.IndexOf(r.Index);
                    return trackedPos >= 0 ? trackedPos : int.MaxValue;
                })
                .ThenByDescending(r => r.Completed)
                .ThenBy(r => r.Points)
                .ThenBy(r => r.SortHint)
                .ThenBy(r => r.Index)
                .ToList();
        }

        /// <summary>
        /// Only resets the page state; the caller must call RefreshInterface to redraw.
        /// </summary>
        internal void GoToFirstPage()
        {
            _startIndex = 0;
            _currentPage = 1;
        }

        /// <summary>
        /// The list that is actually paged and shown: the active tab's rows, minus completed rows
        /// when the box is ticked, sorted.
        /// </summary>
        private List<ClientAchievementRow> GetFilteredRows()
        {
            IEnumerable<ClientAchievementRow> filtered = GetTabRows();
            if (_hideCompletedCheck.Checked)
                filtered = filtered.Where(r => !r.Completed);

            return SortAchievementRows(filtered);
        }

        public void RefreshInterface()
        {
            List<ClientAchievementRow> filtered = GetFilteredRows();
            // The counter uses the tab's rows without the hide-completed filter, so hiding
            // completed rows does not change completed/total.
            List<ClientAchievementRow> unfilteredTab = SortAchievementRows(GetTabRows());
            int completed = unfilteredTab.Count(r => r.Completed);

            // A completed row cannot stay selected once completed rows are hidden.
            if (_hideCompletedCheck.Checked && _selected != null && _selected.Completed)
                _selected = null;

            // At least one page even when the list is empty; for example, 17 rows at 8 per page
            // gives 3 pages.
            _pageCount = Math.Max(1, (int)Math.Ceiling(filtered.Count / (double)AchievementDialogLayout.RowsPerPage));
            // If the list shrank below the current page, jump to the last page: 9 rows at 8 per
            // page with _startIndex 16 gives _startIndex 8 and page 2. An empty list keeps
            // _startIndex, and every slot is cleared below.
            if (_startIndex >= filtered.Count && filtered.Count > 0)
            {
                _startIndex = ((filtered.Count - 1) / AchievementDialogLayout.RowsPerPage) * AchievementDialogLayout.RowsPerPage;
                _currentPage = Math.Max(1, (_startIndex / AchievementDialogLayout.RowsPerPage) + 1);
            }

            _counterLabel.Text = $"{completed}/{unfilteredTab.Count}";
            _pageLabel.Text = $"{_currentPage}/{_pageCount}";
            _totalPointsLabel.Text = $"Achievement Points: {GameScene.TotalAchievementPoints}";
            // Uncompleted Special achievements keep their description hidden; with no selection
            // the text is empty.
            _detailLabel.Text = IsHiddenSpecialAchievement(_selected) ? string.Empty : _selected?.Description ?? string.Empty;

            for (int i = 0; i < _rows.Length; i++)
            {
                int dataIndex = _startIndex + i;
                // Slots past the end of the list are cleared rather than left showing old rows.
                if (dataIndex >= filtered.Count)
                {
                    _rows[i].Clear();
                    continue;
                }

                ClientAchievementRow row = filtered[dataIndex];
                bool isSelected = _selected != null && _selected.Index == row.Index;
                _rows[i].Apply(row, isSelected);
            }
        }

        /// <summary>
        /// Special achievements count as hidden until they are completed.
        /// </summary>
        internal static bool IsHiddenSpecialAchievement(ClientAchievementRow row)
        {
            return row != null && row.Category == (int)AchievementCategory.Special && !row.Completed;
        }

        /// <summary>
        /// Only incomplete, non-Special rows can be tracked; the tracking dialog checks this when
        /// adding, loading, restoring, pruning and drawing.
        /// </summary>
        internal static bool CanTrackAchievement(ClientAchievementRow row)
        {
            return row != null
                && !row.Completed
                && row.Category != (int)AchievementCategory.Special;
        }
    }
}
