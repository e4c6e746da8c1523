/*
 * Shows a banner when the server reports a completed achievement, using the packet's name text,
 * colours, outline and font, and plays the packet's sound or the level-up sound. ShowAchievement
 * also records the completion in GameScene's cached achievement rows and point total, refreshes
 * the achievement dialog and drops the achievement from tracking. It then sets a deadline six
 * seconds ahead, and Process has to be called repeatedly from outside to close the popup once
 * CMain.Time reaches it. Clicking the popup opens the achievement dialog at the shown achievement,
 * while the close button and Hide just close it. Every path ends in ClosePopup, which clears the
 * stored index and raises Closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirSounds;
using S = ServerPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class AchievementCompletePopup : MirImageControl
    {
        private readonly MirButton _closeButton;
        private readonly MirLabel _nameLabel;

        /// <summary>
        /// Absolute CMain.Time value at which Process closes the popup, set to six seconds after
        /// ShowAchievement.
        /// </summary>
        private long _hideTime;
        /// <summary>
        /// Index of the achievement on display. ClosePopup resets it to 0, and OnPopupClick ignores
        /// clicks while it is 0 or below.
        /// </summary>
        private int _currentAchievementIndex;

        /// <summary>
        /// Raised by ClosePopup, but only when the popup was visible, so it fires once for each
        /// time the popup is shown.
        /// </summary>
        public event EventHandler Closed;

        public AchievementCompletePopup()
        {
            Index = 2818;
            Library = Libraries.NewUI;
            Movable = false;
            Sort = true;
            Visible = false;
            Sound = SoundList.ButtonA;
            Hint = "Click to view achievement.";
            Click += OnPopupClick;

            _closeButton = new MirButton
            {
                Index = 2814,
                HoverIndex = 2815,
                PressedIndex = 2816,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(Size.Width - 90, 42),
                Sound = SoundList.ButtonA
            };
            _closeButton.Click += (o, e) => ClosePopup();

            _nameLabel = new MirLabel
            {
                Parent = this,
                Location = AchievementCompletePopupLayout.NameOrigin,
                Size = AchievementCompletePopupLayout.NameSize,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true
            };
        }

        public void ShowAchievement(S.AchievementComplete packet)
        {
            _currentAchievementIndex = packet.AchievementIndex;
            // Centres the popup horizontally, 40 px from the top. For example, a screen width of
            // 1024 and a popup width of 400 give X = 312.
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, 40);
            // Widens the label to the full popup width so the centred name spans the whole banner.
            _nameLabel.Size = new Size(Size.Width, _nameLabel.Size.Height);

            _nameLabel.Text = packet.Name ?? string.Empty;
            _nameLabel.ForeColour = Color.FromArgb(packet.NameForeColour);
            _nameLabel.OutLine = packet.NameOutline;
            _nameLabel.OutLineColour = Color.FromArgb(packet.NameOutlineColour);
            _nameLabel.OutLineSize = packet.NameOutlineSize;
            _nameLabel.Font = CreateNameFont(packet);

            // A sound id of 0 or below falls back to the level-up sound.
            int soundId = packet.CompleteSoundId > 0 ? packet.CompleteSoundId : (int)SoundList.LevelUp;
            SoundManager.PlaySound(soundId);

            // A missing row is added as completed and its points are counted. An incomplete row is
            // marked completed and counted. A row that is already completed is left alone, so a
            // repeated packet worth 10 points leaves the total unchanged.
            ClientAchievementRow row = GameScene.AchievementRows.Find(r => r.Index == packet.AchievementIndex);
            if (row == null)
            {
                GameScene.AchievementRows.Add(new ClientAchievementRow
                {
                    Index = packet.AchievementIndex,
                    Name = packet.Name,
                    Points = packet.Points,
                    Completed = true,
                    NameForeColour = packet.NameForeColour,
                    NameOutlineColour = packet.NameOutlineColour,
                    NameOutline = packet.NameOutline,
                    NameOutlineSize = packet.NameOutlineSize,
                    NameFontSize = packet.NameFontSize,
                    NameFontStyle = packet.NameFontStyle,
                    NameFontName = packet.NameFontName ?? string.Empty,
                    ShowProgress = false
                });
                GameScene.TotalAchievementPoints += packet.Points;
            }
            else if (!row.Completed)
            {
                row.Completed = true;
                row.ShowProgress = false;
                GameScene.TotalAchievementPoints += packet.Points;
            }

            // The null-conditionals let this run when the scene or its dialogs do not exist yet.
            GameScene.Scene?.AchievementDialog?.RefreshInterface();
            GameScene.Scene?.AchievementTrackingDialog?.RemoveAchievement(packet.AchievementIndex);

            // Restarting the deadline here means a second completion packet extends the display
            // for another 6000 ms.
            _hideTime = CMain.Time + 6000;
            Visible = true;
            BringToFront();
        }

        public void Process()
        {
            if (!Visible) return;

            if (CMain.Time >= _hideTime)
                ClosePopup();
        }

        public void Hide()
        {
            ClosePopup();
        }

        private void ClosePopup()
        {
            // This guard makes repeated closing (timer, button, click, Hide) harmless and keeps
            // Closed from firing twice.
            if (!Visible) return;
            Visible = false;
            _currentAchievementIndex = 0;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void OnPopupClick(object sender, EventArgs e)
        {
            if (_currentAchievementIndex <= 0) return;

            GameScene.Scene?.AchievementDialog?.OpenToAchievement(_currentAchievementIndex);
            ClosePopup();
        }

        private static Font CreateNameFont(S.AchievementComplete packet)
        {
            // A blank font name uses Settings.FontName. If building the requested font throws, the
            // code retries with the default font name at the same size and style.
            string n = string.IsNullOrWhiteSpace(packet.NameFontName) ? Settings.FontName : packet.NameFontName.Trim();
            var st = (FontStyle)packet.NameFontStyle;

            try
            {
                return new Font(n, packet.NameFontSize, st);
            }
            catch
            {
                return new Font(Settings.FontName, packet.NameFontSize, st);
            }
        }
    }
}
