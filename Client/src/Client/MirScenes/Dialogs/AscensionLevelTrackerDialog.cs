/*
 * Builds a small draggable panel whose whole layout is computed once in the constructor from the
 * true sizes of the frame and close-button images. The frame, track and fill images are drawn in
 * BeforeDraw handlers. RefreshInterface reads the user's ascension level and experience and
 * resizes the fill child to match; nothing here polls, so the display changes only when it or Show
 * is called. Position lives in Settings: it is read on construction and on Show, and written on
 * every move and on Hide. The close button only turns the setting off and leaves hiding to the
 * game scene.
 */
using Client.MirGraphics;
using Client.MirControls;
using Client.MirObjects;
using Client.MirSounds;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Small movable bar showing current Ascension level and progress toward the next level
    /// (persists while <see cref="Settings.ShowAscensionLevelTracker"/> is on).
    /// </summary>
    public sealed class AscensionLevelTrackerDialog : MirControl
    {
        private const int FrameIndex = 51;
        /// <summary>Full XP track strip (prguse2) — behind the level label.</summary>
        private const int TrackIndex = 424;
        /// <summary>Bright XP fill overlay, drawn from the left inside the track.</summary>
        private const int FillIndex = 423;
        private const int CloseNormal = 196;
        private const int CloseHover = 197;
        private const int ClosePressed = 198;

        /// <summary>
        /// The track, bar host and percent label are all this wide, and it sets the minimum panel
        /// width; the fill is capped at FillMaxWidth, so a full bar covers all 260 of these
        /// pixels.
        /// </summary>
        private const int TrackWidth = 260;
        /// <summary>Max width of the fill quad.</summary>
        private const int FillMaxWidth = TrackWidth;
        private const int BarHeight = 22;
        /// <summary>Extra bottom padding under frame 51 so the close button sits in its empty footer.</summary>
        private const int FrameExtraHeight = 16;
        /// <summary>
        /// Vertical stack from the top: TopPadding, heading label, HeadingBarGap, bar, BarCloseGap,
        /// close button, BarCloseGap again, then FrameExtraHeight.
        /// </summary>
        private const int TopPadding = 8;
        private const int HeadingHeight = 18;
        private const int HeadingBarGap = 10;
        private const int BarCloseGap = 6;
        private const int BottomPadding = 6;
        private const int SidePadding = 16;

        /// <summary>
        /// Bar container at (_barX, _barY); the fill and percent label are its children, so their
        /// locations are relative to the bar, not to the panel.
        /// </summary>
        private readonly MirControl _barHost;
        private readonly MirControl _fill;
        private readonly MirLabel _levelLabel;
        private readonly MirLabel _percentLabel;
        private readonly MirButton _closeButton;

        /// <summary>
        /// Computed once in the constructor; the panel size is never recomputed afterwards.
        /// </summary>
        private readonly int _barX;
        private readonly int _barY;

        public AscensionLevelTrackerDialog()
        {
            Movable = true;
            Sort = false;
            Location = new Point(Settings.AscensionTrackerX, Settings.AscensionTrackerY);

            Size trueSize = Libraries.Prguse2.GetTrueSize(FrameIndex);
            // If the frame image reports no width, a 200x52 size is used so the layout maths still
            // gives a usable panel.
            if (trueSize.Width <= 0) trueSize = new Size(200, 52);

            // Example: a 200-wide frame gives Max(200, 260 + 16 * 2) = 292, so the track always
            // has at least 16 pixels on each side.
            int panelWidth = Math.Max(trueSize.Width, TrackWidth + SidePadding * 2);

            Size closeSize = Libraries.Prguse3.GetTrueSize(CloseNormal);
            if (closeSize.Width <= 0) closeSize = new Size(16, 16);

            // With a 292 panel and a 16x16 close button: _barX = (292 - 260) / 2 = 16, _barY = 8 +
            // 18 + 10 = 36, barCloseY = 36 + 22 + 6 = 64, and the height is 64 + 16 + 6 + 16 =
            // 102.
            _barX = (panelWidth - TrackWidth) / 2;
            _barY = TopPadding + HeadingHeight + HeadingBarGap;
            int barCloseY = _barY + BarHeight + BarCloseGap;
            Size = new Size(panelWidth, barCloseY + closeSize.Height + BarCloseGap + FrameExtraHeight);

            _levelLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                ForeColour = Color.Gold,
                OutLine = true,
                OutLineColour = Color.Black,
                Location = new Point(0, TopPadding),
                Size = new Size(Size.Width, HeadingHeight)
            };

            _barHost = new MirControl
            {
                Parent = this,
                Location = new Point(_barX, _barY),
                Size = new Size(TrackWidth, BarHeight),
                NotControl = true
            };
            _barHost.BeforeDraw += BarHost_BeforeDraw;

            // Starts at zero width, so no fill is drawn until RefreshInterface sets a width.
            _fill = new MirControl
            {
                Parent = _barHost,
                Location = Point.Empty,
                Size = new Size(0, BarHeight),
                NotControl = true
            };
            _fill.BeforeDraw += ExpBarFill_BeforeDraw;

            _percentLabel = new MirLabel
            {
                Parent = _barHost,
                NotControl = true,
                AutoSize = false,
                BackColour = Color.Transparent,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                ForeColour = Color.White,
                OutLine = true,
                OutLineColour = Color.Black,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Location = Point.Empty,
                Size = new Size(TrackWidth, BarHeight)
            };

            _closeButton = new MirButton
            {
                Parent = this,
                Library = Libraries.Prguse3,
                Index = CloseNormal,
                HoverIndex = CloseHover,
                PressedIndex = ClosePressed,
                Location = new Point((Size.Width - closeSize.Width) / 2, barCloseY),
                Sound = SoundList.ButtonA,
                Hint = "Close Ascension tracker"
            };
            // The handler does not hide the panel itself; it clears the setting and asks the scene
            // to apply it, and does nothing more when there is no scene.
            _closeButton.Click += (o, e) =>
            {
                Settings.ShowAscensionLevelTracker = false;
                GameScene.Scene?.ApplyAscensionTrackerVisibility();
            };

            BeforeDraw += DrawBackground;
            OnMoving += AscensionLevelTrackerDialog_OnMoving;
        }

        /// <summary>
        /// The frame image is stretched to the full panel size, footer included.
        /// </summary>
        private void DrawBackground(object sender, EventArgs e)
        {
            if (Libraries.Prguse2 == null) return;
            Libraries.Prguse2.Draw(FrameIndex, DisplayLocation, Size, Color.White);
        }

        private void BarHost_BeforeDraw(object sender, EventArgs e)
        {
            if (Libraries.Prguse2 == null) return;
            Libraries.Prguse2.Draw(TrackIndex, _barHost.DisplayLocation, new Size(TrackWidth, BarHeight), Color.White);
        }

        private void ExpBarFill_BeforeDraw(object sender, EventArgs e)
        {
            // A zero-width fill is skipped rather than drawn.
            if (_fill.Size.Width <= 0 || Libraries.Prguse2 == null) return;
            Libraries.Prguse2.Draw(FillIndex, _fill.DisplayLocation, _fill.Size, Color.White);
        }

        /// <summary>
        /// Saving on every move keeps the stored position current even if Hide never runs.
        /// </summary>
        private void AscensionLevelTrackerDialog_OnMoving(object sender, MouseEventArgs e)
        {
            Settings.AscensionTrackerX = Location.X;
            Settings.AscensionTrackerY = Location.Y;
        }

        /// <summary>
        /// Fraction of the current level completed, clamped to 0..1; it is 0 with no user or a
        /// non-positive maximum, which also avoids dividing by zero. Example: 250 of 1000 gives
        /// 0.25.
        /// </summary>
        private double CurrentPercent
        {
            get
            {
                var user = MapObject.User;
                if (user == null || user.AscensionMaxExperience <= 0) return 0D;

                double pct = (double) user.AscensionExperience / user.AscensionMaxExperience;
                if (pct < 0D) pct = 0D;
                if (pct > 1D) pct = 1D;
                return pct;
            }
        }

        /// <summary>
        /// With no user it returns at once and leaves the previous texts and fill width in place.
        /// </summary>
        public void RefreshInterface()
        {
            var user = MapObject.User;
            if (user == null) return;

            _levelLabel.Text = $"Ascension Lv. {user.AscensionLevel}";

            double pct = CurrentPercent;
            _percentLabel.Text = $"{pct * 100D:0.0}%";
            // Example: 0.25 gives Round(260 * 0.25) = 65 pixels. A tiny fraction such as 0.001
            // rounds to 0, so the next lines raise it to 1 pixel and any progress above zero stays
            // visible.
            int fillWidth = (int) Math.Round(FillMaxWidth * pct);
            if (fillWidth > FillMaxWidth) fillWidth = FillMaxWidth;
            if (pct > 0D && fillWidth < 1) fillWidth = 1;
            if (pct <= 0D) fillWidth = 0;
            _fill.Size = new Size(fillWidth, BarHeight);
        }

        /// <summary>
        /// No-op when already visible; otherwise it reloads the saved position and refreshes so the
        /// texts are current when shown.
        /// </summary>
        public void Show()
        {
            if (Visible) return;
            Location = new Point(Settings.AscensionTrackerX, Settings.AscensionTrackerY);
            Visible = true;
            RefreshInterface();
        }

        /// <summary>
        /// No-op when already hidden; otherwise it stores the position before hiding.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;
            Settings.AscensionTrackerX = Location.X;
            Settings.AscensionTrackerY = Location.Y;
            Visible = false;
        }
    }
}
