/*
 * Renders a town-defense status panel: a countdown, a title, town health as text and as a bar, and
 * the player's reward contribution as text and as a bar. UpdateState copies each TownDefenseState
 * packet into private fields, refreshes the labels and shows the panel. Process then refreshes
 * only the countdown from the stored deadline, and the AfterDraw handler paints both bars from the
 * same fields once the control has drawn. Labels and bars share the vertical offsets declared as
 * constants, so moving a row means changing its constant.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClientPackets;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public class TownDefenseDialog : MirImageControl
    {
        /// <summary>
        /// The town bar spans 240 pixels and is drawn in 80-pixel segments, so a full bar takes
        /// three draws.
        /// </summary>
        private const int TownBarWidth = 240;
        private const int BarSegmentWidth = 80;
        private const int ProgressBarWidth = 120;

        private const int TimerY = 0;
        private const int TitleY = 16;
        private const int TownBarY = 32;
        private const int TownHpTextY = 42;
        private const int ContributionTextY = 56;
        private const int ContributionBarY = 72;

        public MirLabel TitleLabel;
        public MirLabel TimerLabel;
        public MirLabel TownHPLabel;
        public MirLabel ContributionLabel;

        private byte _phase;
        private uint _townHP;
        private uint _townMaxHP;
        private byte _contribution;
        private long _endTime;

        public TownDefenseDialog()
        {
            NotControl = true;
            DrawImage = false;
            Visible = false;
            Size = new Size(260, 88);
            // The panel is centred horizontally using the screen width at construction time.
            Location = new Point(Settings.ScreenWidth / 2 - Size.Width / 2, 100);

            TimerLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                OutLine = true,
                ForeColour = Color.White,
                Font = GetAgencyFont(9, FontStyle.Bold),
                Location = new Point(10, TimerY),
                Size = new Size(TownBarWidth, 14),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            TitleLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                OutLine = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(9, FontStyle.Bold),
                Location = new Point(10, TitleY),
                Size = new Size(TownBarWidth, 14),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            TownHPLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                OutLine = true,
                ForeColour = Color.White,
                Font = GetAgencyFont(8, FontStyle.Regular),
                Location = new Point(10, TownHpTextY),
                Size = new Size(TownBarWidth, 12),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            ContributionLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                OutLine = true,
                ForeColour = Color.LightGray,
                Font = GetAgencyFont(8, FontStyle.Regular),
                Location = new Point(10, ContributionTextY),
                Size = new Size(TownBarWidth, 12),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            AfterDraw += TownDefenseDialog_AfterDraw;
        }

        private void TownDefenseDialog_AfterDraw(object sender, EventArgs e)
        {
            if (!Visible) return;

            // Town Health Bar (240px, 3 segments of 80px)
            float townPercent = _townMaxHP > 0 ? (float)_townHP / _townMaxHP : 0f;
            DrawBar(new Point(Location.X + 10, Location.Y + TownBarY), TownBarWidth, townPercent, Color.White);

            // Contribution Bar (Centered)
            int contributionX = Location.X + 10 + (TownBarWidth - ProgressBarWidth) / 2;
            DrawBar(new Point(contributionX, Location.Y + ContributionBarY), ProgressBarWidth, _contribution / 100f, Color.Gold);
        }

        private static void DrawBar(Point location, int width, float percent, Color colour)
        {
            // Clamping keeps the fill within the bar, since the contribution byte can exceed 100.
            if (percent < 0f) percent = 0f;
            if (percent > 1f) percent = 1f;

            int filled = (int)(width * percent);

            // The fill is drawn as repeated 80-pixel slices of Prguse2 image 1424, tinted with the
            // given colour, and the last slice is cut short. At 50% of 240, filled is 120, drawn
            // as an 80-pixel slice and then a 40-pixel slice. A zero fill draws nothing.
            for (int drawn = 0; drawn < filled; drawn += BarSegmentWidth)
            {
                int segmentWidth = Math.Min(BarSegmentWidth, filled - drawn);
                Libraries.Prguse2.Draw(
                    1424,
                    new Rectangle(0, 0, segmentWidth, 60),
                    new Point(location.X + drawn, location.Y),
                    colour,
                    false);
            }
        }

        public void UpdateState(ServerPackets.TownDefenseState p)
        {
            _phase = p.Phase;
            _townHP = p.TownHP;
            _townMaxHP = p.TownMaxHP;
            _contribution = p.ContributionPercent;
            // The remaining seconds become an absolute deadline on the CMain.Time clock, computed
            // in long arithmetic, so later Process calls can count down without new packets.
            _endTime = CMain.Time + p.SecondsRemaining * 1000L;

            TitleLabel.Text = $"{p.MapTitle} - Town Defense";
            TownHPLabel.Text = $"{_townHP} / {_townMaxHP}";
            ContributionLabel.Text = $"Reward Progress: {_contribution}%";
            // The text turns lime green once contribution reaches 100%.
            ContributionLabel.ForeColour = _contribution >= 100 ? Color.LimeGreen : Color.LightGray;

            UpdateTimer();
            if (!Visible) Visible = true;
        }

        public void Process()
        {
            if (!Visible) return;
            UpdateTimer();
        }

        private void UpdateTimer()
        {
            // Once the deadline passes, the remaining time is clamped at zero and shows 0:00; 90
            // seconds left shows 1:30.
            long remaining = Math.Max(0, _endTime - CMain.Time);
            TimeSpan ts = TimeSpan.FromMilliseconds(remaining);
            string timeStr = $"{(int)ts.TotalMinutes}:{ts.Seconds:00}";
            // Phase 1 puts "Begins in" before the time; any other phase shows the bare time.
            TimerLabel.Text = _phase == 1 
                ? $"Begins in {timeStr}" 
                : $"{timeStr}";
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }
    }
}
