/*
 * Draws one row of the achievement list: a background image chosen by category and state, the
 * styled name, a progress count, the points, and an optional tracking checkbox. Apply fills the
 * row from a ClientAchievementRow and reads the checkbox state from the tracking dialog. Clear
 * empties and hides the row so it can be reused. The _syncingTrackCheck flag wraps each change the
 * code makes to the checkbox, so that the Click handler ignores them and only user toggles reach
 * the tracking dialog. AchievementDialogLayout holds the achievement dialog's fixed positions,
 * sizes and image indices. It maps any category of 10 or more onto the category 0 images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class AchievementRow : MirControl
    {
        private readonly MirImageControl _background;
        private readonly MirCheckBox _trackCheck;
        private readonly MirLabel _nameLabel;
        private readonly MirLabel _progressLabel;
        private readonly MirLabel _pointsLabel;
        /// <summary>
        /// Set to true only while code assigns _trackCheck.Checked. While it is set, the Click
        /// handler returns at once.
        /// </summary>
        private bool _syncingTrackCheck;

        /// <summary>
        /// Shown instead of the name when AchievementDialog.IsHiddenSpecialAchievement is true. The
        /// progress text is also suppressed then.
        /// </summary>
        private const string HiddenSpecialAchievementName = "???????";

        /// <summary>
        /// The data last passed to Apply. Clear sets it back to null.
        /// </summary>
        public ClientAchievementRow Achievement { get; private set; }

        public AchievementRow()
        {
            Size = AchievementDialogLayout.RowSize;
            Sound = SoundList.ButtonA;

            _background = new MirImageControl
            {
                Parent = this,
                Library = Libraries.NewUI,
                Location = Point.Empty,
                Size = AchievementDialogLayout.RowSize,
                NotControl = true
            };

            // DrawImage is false and UnTickedIndex is -1, so the checkbox paints no image of its
            // own. The tick comes from the AfterDraw handler below.
            _trackCheck = new MirCheckBox
            {
                Parent = this,
                Location = AchievementDialogLayout.RowTrackCheckOrigin,
                Size = AchievementDialogLayout.RowTrackCheckSize,
                Library = Libraries.Prguse,
                UnTickedIndex = -1,
                TickedIndex = AchievementDialogLayout.RowTrackTickIndex,
                DrawImage = false,
                Sound = SoundList.ButtonA,
                Visible = false
            };
            // Paints the tick only when the box is both checked and visible, at its display
            // location plus RowTrackTickDrawOffset.
            _trackCheck.AfterDraw += (o, e) =>
            {
                if (!_trackCheck.Checked || !_trackCheck.Visible) return;

                Libraries.Prguse.Draw(AchievementDialogLayout.RowTrackTickIndex,
                    Functions.Add(_trackCheck.DisplayLocation, AchievementDialogLayout.RowTrackTickDrawOffset),
                    Color.White, false);
            };

            // Checking the box asks the tracking dialog to add the achievement. If AddAchievement
            // returns false, the box is unticked again under the sync flag so it matches the
            // dialog. Unchecking the box removes the achievement.
            _trackCheck.Click += (o, e) =>
            {
                if (_syncingTrackCheck || Achievement == null) return;

                var dialog = GameScene.Scene?.AchievementTrackingDialog;
                if (dialog == null) return;

                if (_trackCheck.Checked)
                {
                    if (!dialog.AddAchievement(Achievement.Index))
                    {
                        _syncingTrackCheck = true;
                        _trackCheck.Checked = false;
                        _syncingTrackCheck = false;
                    }
                }
                else
                {
                    dialog.RemoveAchievement(Achievement.Index);
                }
            };

            _nameLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.RowNameOrigin,
                Size = AchievementDialogLayout.RowNameSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true
            };

            _progressLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.RowProgressOrigin,
                Size = AchievementDialogLayout.RowProgressSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.LightGray,
                Font = new Font(Settings.FontName, 8F),
                NotControl = true
            };

            _pointsLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementDialogLayout.RowPointsOrigin,
                Size = AchievementDialogLayout.RowPointsSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.OrangeRed,
                Font = new Font(Settings.FontName, 12F, FontStyle.Bold),
                NotControl = true
            };
        }

        /// <summary>
        /// A completed achievement always gets the completed image, so selected only changes the
        /// background of incomplete rows.
        /// </summary>
        public void Apply(ClientAchievementRow achievement, bool selected)
        {
            Achievement = achievement;
            Visible = true;

            // Category is passed through ClampCategory, so a category of 10 or above draws with
            // the category 0 images.
            byte cat = achievement.Category;
            if (achievement.Completed)
                _background.Index = AchievementDialogLayout.RowIndexCompleted(cat);
            else if (selected)
                _background.Index = AchievementDialogLayout.RowIndexSelected(cat);
            else
                _background.Index = AchievementDialogLayout.RowIndexIncomplete(cat);

            // Completed rows move the points label slightly, from (388,24) to (384,22).
            _pointsLabel.Location = achievement.Completed
                ? AchievementDialogLayout.RowPointsOriginCompleted
                : AchievementDialogLayout.RowPointsOrigin;

            bool hiddenSpecial = AchievementDialog.IsHiddenSpecialAchievement(achievement);

            _nameLabel.Text = hiddenSpecial ? HiddenSpecialAchievementName : achievement.Name;
            _nameLabel.ForeColour = Color.FromArgb(achievement.NameForeColour);
            _nameLabel.OutLine = achievement.NameOutline;
            _nameLabel.OutLineColour = Color.FromArgb(achievement.NameOutlineColour);
            _nameLabel.OutLineSize = achievement.NameOutlineSize;
            _nameLabel.Font = CreateAchievementNameFont(achievement);

            _pointsLabel.Text = achievement.Points.ToString();

            // Progress shows only for a visible, incomplete achievement with ShowProgress set and
            // a positive requirement. For example, 3 of 10 shows "3/10". A requirement of 0 gives
            // empty text instead of "x/0".
            _progressLabel.Text = !hiddenSpecial && !achievement.Completed && achievement.ShowProgress && achievement.RequiredProgress > 0
                ? string.Format("{0}/{1}", achievement.CurrentProgress, achievement.RequiredProgress)
                : string.Empty;

            // The checkbox appears only when CanTrackAchievement allows it. Its state is read from
            // the tracking dialog and is unchecked when that dialog is absent.
            bool showTrack = AchievementDialog.CanTrackAchievement(achievement);
            _trackCheck.Visible = showTrack;
            if (showTrack)
            {
                _syncingTrackCheck = true;
                _trackCheck.Checked = GameScene.Scene?.AchievementTrackingDialog?.IsTracked(achievement.Index) == true;
                _syncingTrackCheck = false;
            }
        }

        /// <summary>
        /// Trims the stored font name and falls back to Settings.FontName when it is blank. If
        /// constructing the font throws, it retries with the default name at the same size and
        /// style.
        /// </summary>
        private static Font CreateAchievementNameFont(ClientAchievementRow achievement)
        {
            string fontName = string.IsNullOrWhiteSpace(achievement.NameFontName)
                ? Settings.FontName
                : achievement.NameFontName.Trim();

            var style = (FontStyle)achievement.NameFontStyle;

            try
            {
                return new Font(fontName, achievement.NameFontSize, style);
            }
            catch
            {
                return new Font(Settings.FontName, achievement.NameFontSize, style);
            }
        }

        /// <summary>
        /// Unticks the box under the sync flag so that clearing a row never removes anything from
        /// tracking.
        /// </summary>
        public void Clear()
        {
            Achievement = null;
            _progressLabel.Text = string.Empty;
            _trackCheck.Visible = false;
            _syncingTrackCheck = true;
            _trackCheck.Checked = false;
            _syncingTrackCheck = false;
            Visible = false;
        }
    }

    /// <summary>
    /// Fixed pixel positions, sizes and image indices for the achievement dialog and its rows.
    /// Positions of row children are relative to the row, and the others are relative to the
    /// dialog.
    /// </summary>
    internal static class AchievementDialogLayout
    {
        public const int ShellIndex = 2733;

        /// <summary>
        /// RowPitch equals RowSize's height of 70, so the seven rows of a page stack with no gap.
        /// </summary>
        public const int RowsPerPage = 7;

        public const int CloseNormal = 2814;
        public const int CloseHighlight = 2815;
        public const int ClosePressed = 2816;
        public const int CloseButtonInsetRight = 50;
        public const int CloseButtonTop = 22;

        public const int NextNormal = 2808;
        public const int NextHighlight = 2809;
        public const int NextPressed = 2810;
        public const int PrevNormal = 2811;
        public const int PrevHighlight = 2812;
        public const int PrevPressed = 2813;

        public const int TabAllHeight = 45;
        public const int CategoryTabHeight = 40;
        public const float CategoryTabStepY = 44f;

        public const float RowPitch = 70f;

        public const int RowTrackTickIndex = 997;
        public const int HideCompletedTickIndex = 997;

        public const int TitlesButtonNormal = 2874;
        public const int TitlesButtonHighlight = 2875;
        public const int TitlesButtonPressed = 2876;

        /// <summary>
        /// Tab 0 is the "All" tab. Tab n stands for category n-1 and sits CategoryTabStepY lower
        /// per category. For example, tab 3 gives category 2 and y = 153 + round(2 * 44) = 241.
        /// </summary>
        public static Point GetTabLocation(int tabIndex)
        {
            if (tabIndex == 0)
                return TabAllOrigin;

            int category = tabIndex - 1;
            int y = CategoryTabOrigin.Y + (int)Math.Round(category * CategoryTabStepY);
            return new Point(CategoryTabOrigin.X, y);
        }

        /// <summary>
        /// Rows step down by RowPitch. For example, row 2 is at y = 111 + 140 = 251.
        /// </summary>
        public static Point GetRowLocation(int rowIndex)
        {
            return new Point(
                RowOrigin.X,
                RowOrigin.Y + (int)Math.Round(rowIndex * RowPitch));
        }

        public static readonly Point TabAllOrigin = new Point(23, 104);
        public static readonly Point CategoryTabOrigin = new Point(23, 153);
        public static readonly Point RowOrigin = new Point(196, 111);
        public static readonly Size RowSize = new Size(440, 70);

        public static readonly Point RowTrackCheckOrigin = new Point(13, 16);
        public static readonly Point RowTrackTickDrawOffset = new Point(0, 0);
        public static readonly Size RowTrackCheckSize = new Size(16, 16);

        public static readonly Point RowNameOrigin = new Point(134, 24);
        public static readonly Size RowNameSize = new Size(210, 18);

        /// <summary>
        /// Places the progress line just under the name: (134, 24 + 18) = (134, 42), with the same
        /// width as the name.
        /// </summary>
        public static readonly Point RowProgressOrigin = new Point(
            RowNameOrigin.X,
            RowNameOrigin.Y + RowNameSize.Height);
        public static readonly Size RowProgressSize = new Size(RowNameSize.Width, 16);

        public static readonly Point RowPointsOrigin = new Point(388, 24);
        public static readonly Point RowPointsOriginCompleted = new Point(384, 22);
        public static readonly Size RowPointsSize = new Size(44, 18);

        public static readonly Point DetailOrigin = new Point(680, 130);
        public static readonly Size DetailSize = new Size(178, 610);

        public static readonly Point CounterOrigin = new Point(660, 631);
        public static readonly Size CounterSize = new Size(120, 20);

        public static readonly Point PageLabelOrigin = new Point(380, 606);
        public static readonly Size PageLabelSize = new Size(60, 20);

        public static readonly Point NextButtonOrigin = new Point(446, 607);
        public static readonly Point PrevButtonOrigin = new Point(346, 607);

        public static readonly Point HideCompletedCheckOrigin = new Point(208, 644);
        public static readonly Size HideCompletedCheckSize = new Size(16, 16);

        public static readonly Point TotalPointsOrigin = new Point(650, 72);
        public static readonly Size TotalPointsSize = new Size(228, 18);

        public static readonly Point TitlesButtonOrigin = new Point(568, 638);

        /// <summary>
        /// Each of these four tab image arrays has 11 entries, one more than the row image arrays.
        /// </summary>
        public static readonly int[] TabNormal = { 2734, 2738, 2742, 2746, 2750, 2754, 2758, 2762, 2766, 2770, 2774 };
        public static readonly int[] TabHighlight = { 2735, 2739, 2743, 2747, 2751, 2755, 2759, 2763, 2767, 2771, 2775 };
        public static readonly int[] TabPressed = { 2736, 2740, 2744, 2748, 2752, 2756, 2760, 2764, 2768, 2772, 2776 };
        public static readonly int[] TabSelected = { 2737, 2741, 2745, 2749, 2753, 2757, 2761, 2765, 2769, 2773, 2777 };

        /// <summary>
        /// Ten entries each, indexed by ClampCategory, so valid indices run from 0 to 9.
        /// </summary>
        public static readonly int[] RowIncomplete = { 2778, 2779, 2780, 2781, 2782, 2783, 2784, 2785, 2786, 2787 };
        public static readonly int[] RowSelected = { 2788, 2789, 2790, 2791, 2792, 2793, 2794, 2795, 2796, 2797 };
        public static readonly int[] RowCompleted = { 2798, 2799, 2800, 2801, 2802, 2803, 2804, 2805, 2806, 2807 };

        public static int RowIndexIncomplete(byte category) => RowIncomplete[ClampCategory(category)];
        public static int RowIndexSelected(byte category) => RowSelected[ClampCategory(category)];
        public static int RowIndexCompleted(byte category) => RowCompleted[ClampCategory(category)];

        /// <summary>
        /// A byte cannot be negative, so the result is always 0 to 9. For example, 12 becomes 0 and
        /// 9 stays 9.
        /// </summary>
        private static int ClampCategory(byte category)
        {
            return category >= 10 ? 0 : category;
        }
    }
}
