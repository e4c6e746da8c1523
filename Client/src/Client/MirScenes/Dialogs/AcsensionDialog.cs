/*
 * Builds and runs the player's Ascension panel. The constructor lays out a background, a looping
 * glow, close and reset buttons, an experience bar with level and percent labels, a points label,
 * a two-row grid of twelve talent buttons, six milestone buttons and a tracker checkbox. Later
 * controls are placed relative to earlier ones, so the order of creation matters. Before every
 * draw, RefreshInterface rereads MapObject.User and rewrites labels, greyscale state and the reset
 * hint. Talent, milestone and reset clicks first check the local user fields and then enqueue a
 * client packet; the next refresh shows whatever those fields hold by then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Player-side Ascension panel: talent grid, milestones, experience strip and reset button.
    /// </summary>
    public sealed class AcsensionDialog : MirImageControl
    {
        public MirButton CloseButton;
        public MirButton ResetButton;
        public MirAnimatedControl GlowEffect;
        public MirImageControl ExpBarOutline;
        public MirImageControl ExpBarFill;
        public MirLabel LevelLabel;
        public MirLabel PercentLabel;
        public MirLabel PointsLabel;
        /// <summary>
        /// Both arrays hold twelve entries, and each slot index is cast straight to
        /// AscensionTalent. Slot i takes its icon, pressed image and hint from the same index i of
        /// the static tables below.
        /// </summary>
        public MirButton[] TalentButtons;
        public MirLabel[] TalentRankLabels;

        public MirLabel MilestoneTitleLabel;
        /// <summary>
        /// Six entries each. Milestone i is also bit i of the user's AscensionMilestonesClaimed
        /// mask.
        /// </summary>
        public MirButton[] MilestoneButtons;
        public MirLabel[] MilestoneLabels;

        /// <summary>
        /// Both pickers are created hidden as children of this dialog. Hide closes them along with
        /// the panel.
        /// </summary>
        private AscensionTitlePickerDialog _titlePicker;
        private AscensionAuraPickerDialog _auraPicker;
        private MirCheckBox _showTrackerCheck;
        private MirLabel _trackerCheckLabel;

        /// <summary>
        /// This one frame is used for the unticked, ticked and normal states, so the box itself
        /// never changes. The tick is drawn separately in AfterDraw from TrackerCheckTickIndex in
        /// the Prguse library, not Prguse2.
        /// </summary>
        private const int TrackerCheckFrame = 203;
        private const int TrackerCheckTickIndex = 997;
        /// <summary>Space from this dialog’s right edge to the tracker checkbox.</summary>
        private const int TrackerRightMargin = 20;
        /// <summary>Extra pixels the tracker checkbox group is shifted to the left.</summary>
        private const int TrackerLayoutOffsetLeft = 50;
        /// <summary>Left edge inset used when no talent button is available.</summary>
        private const int LeftInset = 20;

        /// <summary>
        /// Read fresh from the active config on each use, so a config change takes effect at once.
        /// Negative hours are clamped to zero, which leaves no cooldown at all.
        /// </summary>
        private static TimeSpan ResetCooldown
        {
            get { return TimeSpan.FromHours(Math.Max(0, AscensionConfigRuntime.Active.ResetCooldownHours)); }
        }

        /// <summary>
        /// Caps come from the active config for each slot. Both SpendTalent and the rank labels
        /// compare the user's rank against this value.
        /// </summary>
        private static uint GetTalentCap(int idx)
        {
            return AscensionConfigRuntime.Active.GetTalentCap(idx);
        }

        /// <summary>
        /// Slot i uses this value for its normal and hover images and TalentPressedIndex[i] while
        /// pressed. Both arrays must stay the same length as TalentHints and cover all twelve
        /// slots.
        /// </summary>
        private static readonly int[] TalentIconIndex = new[]
        {
            276, 250, 256, 254, 282, 284, 272, 274, 280, 278, 268, 246
        };

        private static readonly int[] TalentPressedIndex = new[]
        {
            277, 251, 257, 255, 283, 285, 273, 275, 281, 279, 269, 247
        };

        /// <summary>
        /// Slots 6 to 10 describe unlock-style talents. RefreshInterface shows those five as
        /// progress against the cap or as "Unlocked", not as a plain rank.
        /// </summary>
        private static readonly string[] TalentHints = new[]
        {
            "Increased Gold Drop\n+0.1% per Ascension Point\nLeft-Click: spend 1 point",
            "Increased Damage vs Bosses\n+0.1% per Ascension Point\nLeft-Click: spend 1 point",
            "Damage Reduction below 30% HP\n(vs Monsters only)\n+0.1% per Ascension Point\nLeft-Click: spend 1 point",
            "Increased Drop Rate\n+0.1% per Ascension Point\nLeft-Click: spend 1 point",
            "Increased Experience\n+0.1% per Ascension Point\nLeft-Click: spend 1 point",
            "Increased HP/MP Regen Out of Combat\n+0.25% per Ascension Point\nLeft-Click: spend 1 point",
            "Repair Travel Summon\nUnlocks at 25 Ascension Points\nSpawns RepairTravel for 2 minutes (owner only)\n1 hour cooldown per use",
            "Potion Travel Summon\nUnlocks at 25 Ascension Points\nSpawns PotionTravel for 2 minutes (owner only)\n1 hour cooldown per use",
            "Ascension Home (@home)\nUnlocks at 25 Ascension Points\nTeleports you to your home town\n3 hour cooldown",
            "Virtual Bridle\nUnlocks at 25 Ascension Points\nMounts act as if a Bridle is equipped",
            "XL Potions Unlock\nUnlocks at 25 Ascension Points\n(HP)DrugXL and (MP)DrugXL become buyable at the Bichon potion shop",
            "Gather Double Chance\n+1% per Ascension Point\nProfession nodes have a chance to drop an extra item"
        };

        /// <summary>Six milestone icons under the talent grid; <see cref="AscensionMilestoneInfo"/> for thresholds.</summary>
        private static readonly int[] MilestoneIconIndex = new[]
        {
            248, 242, 248, 242, 248, 242
        };

        /// <summary>
        /// Parallel to MilestoneIconIndex and used for the pressed state of milestone i.
        /// </summary>
        private static readonly int[] MilestonePressedIndex = new[]
        {
            249, 243, 249, 243, 249, 243
        };

        /// <summary>
        /// Order matters here: the size must exist before centering and before any control placed
        /// from Size.Width. The exp bar must be positioned before the labels that copy its
        /// location. Talents must exist before milestones and before the reset button is placed.
        /// The checkbox label must exist before PositionTrackerCheckbox reads its size.
        /// </summary>
        public AcsensionDialog()
        {
            Index = 961;
            Library = Libraries.Prguse3;
            // Size follows the background image, with a 420x440 fallback when the library reports
            // none, so the seven columns the talents are placed in stand apart with their labels.
            Size = Libraries.Prguse3.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(420, 440);
            Movable = true;
            Sort = true;

            // Centering runs after the size is final, so the fallback size is centered correctly
            // too.
            Location = Center;

            // The negative offset lets the glow spill past the dialog's top-left corner.
            // NotControl keeps it from taking mouse input away from the buttons beneath it.
            GlowEffect = new MirAnimatedControl
            {
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(-22, -44),
                NotControl = true,
                Loop = true,
                Animated = true,
                AnimationDelay = 100,
                Index = 963,
                AnimationCount = 30,
                Visible = true,
                Blending = true
            };

            // Placed 28 pixels in from the right edge of the size worked out above.
            CloseButton = new MirButton
            {
                Index = 962,
                HoverIndex = 962,
                PressedIndex = 962,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(Size.Width - 28, 12),
                Sound = SoundList.ButtonA
            };
            // Goes through this class's Hide, so any open picker closes as well.
            CloseButton.Click += (o, e) => Hide();

            ResetButton = new MirButton
            {
                Index = 193,
                HoverIndex = 194,
                PressedIndex = 195,
                Library = Libraries.Prguse3,
                Parent = this,
                Sound = SoundList.ButtonA,
                Hint = "Reset all Ascension Points\n(24 hour cooldown)"
            };
            ResetButton.Click += ResetButton_Click;

            ExpBarOutline = new MirImageControl
            {
                Index = 347,
                Library = Libraries.Prguse3,
                Parent = this,
                NotControl = true
            };

            // DrawImage is off, so the normal full-width draw is suppressed. ExpBarFill_BeforeDraw
            // draws only the cropped, filled part.
            ExpBarFill = new MirImageControl
            {
                Index = 348,
                Library = Libraries.Prguse3,
                Parent = this,
                DrawImage = false,
                NotControl = true
            };
            ExpBarFill.BeforeDraw += ExpBarFill_BeforeDraw;

            // Must run before LevelLabel and PercentLabel are built, because both take their
            // positions from ExpBarOutline.
            PositionExpBar();

            LevelLabel = new MirLabel
            {
                Parent = this,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                NotControl = true,
                Font = new Font(Settings.FontName, 13F, FontStyle.Bold),
                ForeColour = Color.Gold,
                OutLine = true,
                OutLineColour = Color.Black,
                Size = new Size(ExpBarOutline.Size.Width, 24),
                Location = new Point(ExpBarOutline.Location.X, ExpBarOutline.Location.Y - 28),
                Text = "Ascension Lv. 0"
            };

            // Centers a 20-pixel label on the bar. For example, an outline at y 377 with height 20
            // gives 377 + 10 - 10 = 377.
            int percentTop = ExpBarOutline.Location.Y + ExpBarOutline.Size.Height / 2 - 10;
            PercentLabel = new MirLabel
            {
                Parent = this,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                ForeColour = Color.White,
                OutLine = true,
                OutLineColour = Color.Black,
                Size = new Size(ExpBarOutline.Size.Width, 20),
                Location = new Point(ExpBarOutline.Location.X, percentTop),
                Text = "0%"
            };

            // Spans the full dialog width at a fixed y of 92, so the text sits centered above the
            // talent grid.
            PointsLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                ForeColour = Color.Gold,
                OutLine = true,
                OutLineColour = Color.Black,
                Location = new Point(0, 92),
                Size = new Size(Size.Width, 16),
                Text = "Ascension Points = 0"
            };

            // Talents first: CreateMilestoneButtons reads TalentButtons[0] and TalentButtons[6] to
            // find its own row.
            CreateTalentButtons();
            CreateMilestoneButtons();
            CreateTrackerCheckbox();

            _titlePicker = new AscensionTitlePickerDialog { Parent = this, Visible = false };
            _auraPicker = new AscensionAuraPickerDialog { Parent = this, Visible = false };

            // Runs after the talents and LevelLabel exist, because both feed the placement.
            // Running earlier would fall back to LeftInset.
            PositionResetButton();
            PositionTrackerCheckbox();

            // The panel refreshes on each frame it is drawn, so server updates show without any
            // explicit call.
            BeforeDraw += AcsensionDialog_BeforeDraw;
        }

        /// <summary>Centers the reset button on the first talent column, level with the level label.</summary>
        private void PositionResetButton()
        {
            if (ResetButton == null)
                return;

            // LeftInset is used only when no first talent button exists to align with.
            int left = LeftInset;
            if (TalentButtons != null && TalentButtons.Length > 0 && TalentButtons[0] != null)
            {
                // Centers the button on column one. For example, a talent at x 44 and width 32 has
                // its center at 60, so a reset button 60 wide gets left = 30.
                int centerX = TalentButtons[0].Location.X + TalentButtons[0].Size.Width / 2;
                left = centerX - ResetButton.Size.Width / 2;
            }

            // The button is vertically centered on the level label. If the label is missing, it
            // sits 24 pixels above the bottom edge instead.
            int row1Top = LevelLabel != null ? LevelLabel.Location.Y + LevelLabel.Size.Height / 2 - ResetButton.Size.Height / 2 : Size.Height - ResetButton.Size.Height - 24;

            ResetButton.Location = new Point(left, row1Top);
        }

        private void CreateTrackerCheckbox()
        {
            _showTrackerCheck = new MirCheckBox
            {
                Parent = this,
                Library = Libraries.Prguse2,
                Index = TrackerCheckFrame,
                UnTickedIndex = TrackerCheckFrame,
                TickedIndex = TrackerCheckFrame,
                Size = new Size(16, 16),
                Hint = "Show Ascension level tracker on screen",
                Sound = SoundList.ButtonA,
                Checked = Settings.ShowAscensionLevelTracker,
            };
            // Draws the tick centered over the box only while checked. For example, a 16-pixel box
            // with a 10-pixel tick offsets it by 3. A 12x12 size is assumed when the library
            // reports none.
            _showTrackerCheck.AfterDraw += (o, e) =>
            {
                if (!_showTrackerCheck.Checked) return;
                Size tickSz = Libraries.Prguse.GetTrueSize(TrackerCheckTickIndex);
                if (tickSz.Width <= 0 || tickSz.Height <= 0) tickSz = new Size(12, 12);
                Point loc = _showTrackerCheck.DisplayLocation;
                Size outer = _showTrackerCheck.Size;
                var tickPt = new Point(loc.X + (outer.Width - tickSz.Width) / 2, loc.Y + (outer.Height - tickSz.Height) / 2);
                Libraries.Prguse.Draw(TrackerCheckTickIndex, tickPt, Color.White, false);
            };
            // Copies the box's state into the saved setting. It then asks the current scene, when
            // one exists, to show or hide the tracker to match.
            _showTrackerCheck.Click += (o, e) =>
            {
                Settings.ShowAscensionLevelTracker = _showTrackerCheck.Checked;
                GameScene.Scene?.ApplyAscensionTrackerVisibility();
            };
            // AutoSize gives the label its width from the text. PositionTrackerCheckbox uses that
            // width to place the label to the left of the box.
            _trackerCheckLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                AutoSize = true,
                Text = "Tracker",
                Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                ForeColour = Color.White,
                OutLine = true,
                OutLineColour = Color.Black,
            };
        }

        /// <summary>
        /// Top inset so the tracker never sits under the bottom XP bar. Horizontal: same right inset as
        /// <see cref="TrackerRightMargin"/>, then shift entire control group left by <see cref="TrackerLayoutOffsetLeft"/>.
        /// </summary>
        private void PositionTrackerCheckbox()
        {
            if (_showTrackerCheck == null || ExpBarOutline == null) return;
            // The box sits 22 pixels above the exp bar outline.
            int cbTop = ExpBarOutline.Location.Y - 22;
            // For example, a 420-wide dialog with a 16-pixel box gives x = 420 - 16 - 20 - 50 =
            // 334.
            _showTrackerCheck.Location = new Point(
                Size.Width - _showTrackerCheck.Size.Width - TrackerRightMargin - TrackerLayoutOffsetLeft,
                cbTop);
            if (_trackerCheckLabel != null)
            {
                // The label's right edge ends 6 pixels left of the box and is centered on the
                // box's height.
                _trackerCheckLabel.Location = new Point(
                    _showTrackerCheck.Location.X - _trackerCheckLabel.Size.Width - 6,
                    cbTop + _showTrackerCheck.Size.Height / 2 - _trackerCheckLabel.Size.Height / 2);
            }
        }

        /// <summary>
        /// Called by Show, so the box matches a setting that was changed somewhere else while the
        /// panel was closed.
        /// </summary>
        public void SyncTrackerCheckboxFromSettings()
        {
            if (_showTrackerCheck == null) return;
            _showTrackerCheck.Checked = Settings.ShowAscensionLevelTracker;
        }

        private void CreateTalentButtons()
        {
            TalentButtons = new MirButton[12];
            TalentRankLabels = new MirLabel[12];

            for (int i = 0; i < 12; i++)
            {
                // A per-iteration copy, so each click handler keeps its own slot rather than the
                // final loop value.
                int captured = i;
                TalentButtons[i] = new MirButton
                {
                    Index = TalentIconIndex[i],
                    HoverIndex = TalentIconIndex[i],
                    PressedIndex = TalentPressedIndex[i],
                    Library = Libraries.MagIcon3,
                    Parent = this,
                    Sound = SoundList.ButtonA,
                    Hint = TalentHints[i]
                };
                // Only left clicks with mouse arguments spend a point. Any other event argument is
                // ignored.
                TalentButtons[i].Click += (o, e) =>
                {
                    var me = e as MouseEventArgs;
                    if (me == null) return;
                    if (me.Button == MouseButtons.Left) SpendTalent((AscensionTalent)captured);
                };
            }

            // A 32-pixel icon is assumed when the library reports no size, so layout maths never
            // works from zero.
            int iconW = TalentButtons[0].Size.Width;
            int iconH = TalentButtons[0].Size.Height;
            if (iconW <= 0) iconW = 32;
            if (iconH <= 0) iconH = 32;
            // The width is split into seven cells, and icons are centered on the first six cell
            // boundaries. For example, a width of 420 gives cellW 60 and startX 44, so icons start
            // at 44, 104 and so on up to 344, centered on 60 to 360.
            int cellW = Size.Width / 7;
            int startX = cellW - iconW / 2;
            int row1Y = 130;
            // Reserve iconH + 14 + 18 below row 1 so icons and rank labels stay clear.
            int row2Y = row1Y + iconH + 14 + 18;

            for (int index = 0; index < 12; index++)
            {
                // Slots 0 to 5 fill row 1 and slots 6 to 11 fill row 2. Each column holds one slot
                // from each row.
                int col = index % 6;
                int row = index < 6 ? 0 : 1;
                int x = startX + col * cellW;
                int y = row == 0 ? row1Y : row2Y;

                TalentButtons[index].Location = new Point(x, y);

                // The rank label is 16 pixels wider than the icon, centered under it and 2 pixels
                // below.
                TalentRankLabels[index] = new MirLabel
                {
                    Parent = this,
                    NotControl = true,
                    DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                    Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                    ForeColour = Color.White,
                    OutLine = true,
                    OutLineColour = Color.Black,
                    Size = new Size(iconW + 16, 14),
                    Location = new Point(x + iconW / 2 - (iconW + 16) / 2, y + iconH + 2),
                    Text = "0"
                };
            }
        }

        /// <summary>
        /// Must run after CreateTalentButtons, since it takes the icon size and row 2's y from
        /// TalentButtons.
        /// </summary>
        private void CreateMilestoneButtons()
        {
            int iconH = TalentButtons[0].Size.Height;
            if (iconH <= 0) iconH = 32;
            int talentRow2Y = TalentButtons[6].Location.Y;

            // Leaves room for the row-2 rank labels above the milestone title, then a small gap below it.
            const int milestoneTitleH = 18;
            const int rankLabelClearance = 28;
            int gapAfterTalents = 14;

            // Continuing the 32-pixel example: titleY = 194 + 32 + 14 + 28 = 268, and icons sit at
            // 268 + 18 + 8 = 294.
            int titleY = talentRow2Y + iconH + gapAfterTalents + rankLabelClearance;
            int iconsY = titleY + milestoneTitleH + 8;

            int iconW = TalentButtons[0].Size.Width;
            if (iconW <= 0) iconW = 32;
            int cellW = Size.Width / 7;
            int startX = cellW - iconW / 2;

            MilestoneTitleLabel = new MirLabel
            {
                Parent = this,
                NotControl = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                ForeColour = Color.Gold,
                OutLine = true,
                OutLineColour = Color.Black,
                Location = new Point(0, titleY),
                Size = new Size(Size.Width, milestoneTitleH),
                Text = "MileStones"
            };

            MilestoneButtons = new MirButton[6];
            MilestoneLabels = new MirLabel[6];
            for (int index = 0; index < 6; index++)
            {
                int captured = index;
                // With only six milestones, col always equals index. The icons line up under the
                // talent columns through the same startX and cellW.
                int col = index % 6;
                int x = startX + col * cellW;

                MilestoneButtons[index] = new MirButton
                {
                    Index = MilestoneIconIndex[index],
                    HoverIndex = MilestoneIconIndex[index],
                    PressedIndex = MilestonePressedIndex[index],
                    Library = Libraries.MagIcon3,
                    Parent = this,
                    Location = new Point(x, iconsY),
                    Sound = SoundList.ButtonA
                };
                MilestoneButtons[index].Click += (o, e) => OnMilestoneClick(captured);

                MilestoneLabels[index] = new MirLabel
                {
                    Parent = this,
                    NotControl = true,
                    DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                    Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                    ForeColour = Color.White,
                    OutLine = true,
                    OutLineColour = Color.Black,
                    Size = new Size(iconW + 16, 14),
                    Location = new Point(x + iconW / 2 - (iconW + 16) / 2, iconsY + iconH + 2)
                };
            }
        }

        /// <summary>
        /// Checks run in order: required level first, then the claimed bit, then the milestone
        /// type. Title and aura milestones open a picker, emoji asks for confirmation, and anything
        /// else reports "Coming soon." Nothing is sent to the server until a choice is made.
        /// </summary>
        private void OnMilestoneClick(int index)
        {
            UserObject user = MapObject.User;
            if (user == null) return;

            uint required = AscensionMilestoneInfo.GetUnlockLevel(index);
            if (user.AscensionLevel < required)
            {
                GameScene.Scene.ChatDialog.ReceiveChat(string.Format("Requires Ascension level {0}.", required), ChatType.System, false, string.Empty, 0U);
                return;
            }

            // The claimed flags are a bitmask. For example, milestone 3 tests 1 << 3 = 8.
            if ((user.AscensionMilestonesClaimed & (1 << index)) != 0)
            {
                GameScene.Scene.ChatDialog.ReceiveChat("You have already claimed this milestone.", ChatType.System, false, string.Empty, 0U);
                return;
            }

            if (AscensionMilestoneInfo.IsTitleMilestone(index))
            {
                _titlePicker.Open((byte)index);
                return;
            }

            // Emoji unlock asks for confirmation before it is claimed.
            if (AscensionMilestoneInfo.IsEmojiUnlockMilestone(index))
            {
                var confirm = new MirMessageBox("Unlock emojis for chat?\nThis milestone choice is permanent.", MirMessageBoxButtons.YesNo, true);
                // The packet is sent only if Yes is clicked. TitleChoice is 0 because this
                // milestone has no title to choose.
                confirm.YesButton.Click += (o, e) =>
                {
                    Network.Enqueue(new ClientPackets.ChooseAscensionMilestone
                    {
                        MilestoneIndex = (byte)index,
                        TitleChoice = 0
                    });
                };
                confirm.Show();
                return;
            }

            if (AscensionMilestoneInfo.IsAuraMilestone(index))
            {
                _auraPicker.Open((byte)index);
                return;
            }

            GameScene.Scene.ChatDialog.ReceiveChat("Coming soon.", ChatType.System, false, string.Empty, 0U);
        }

        /// <summary>
        /// Checks locally, before the request goes out, that the user exists, has reached the
        /// unlock level, has points left and that the talent is below its cap. The cap check runs
        /// only when the rank array exists and covers the slot; otherwise the packet is sent
        /// without it.
        /// </summary>
        private void SpendTalent(AscensionTalent talent)
        {
            UserObject user = MapObject.User;
            if (user == null) return;
            if (user.Level < UserObject.AscensionUnlockLevel) return;
            if (user.AscensionPoints == 0) return;

            int idx = (int)talent;
            if (user.AscensionTalentRanks != null && idx >= 0 && idx < user.AscensionTalentRanks.Length &&
                user.AscensionTalentRanks[idx] >= GetTalentCap(idx))
            {
                return;
            }

            Network.Enqueue(new ClientPackets.SpendAscensionPoint { Talent = (byte)talent, Refund = false });
        }

        /// <summary>
        /// Returns silently when the slot has no ranks or the rank array doesn't cover it. Outside
        /// a safe zone it explains the refusal in chat, and only then does it send the same packet
        /// with Refund set.
        /// </summary>
        private void RefundTalent(AscensionTalent talent)
        {
            UserObject user = MapObject.User;
            if (user == null) return;

            int idx = (int)talent;
            if (user.AscensionTalentRanks == null || idx < 0 || idx >= user.AscensionTalentRanks.Length) return;
            if (user.AscensionTalentRanks[idx] == 0) return;

            if (!user.InSafeZone)
            {
                GameScene.Scene.ChatDialog.ReceiveChat("You can only refund Ascension points in a Safe Zone.", ChatType.System, false, string.Empty, 0U);
                return;
            }

            Network.Enqueue(new ClientPackets.SpendAscensionPoint { Talent = (byte)talent, Refund = true });
        }

        /// <summary>
        /// While on cooldown, it prints the remaining time and stops. Otherwise it asks for
        /// confirmation, and only Yes sends the reset packet.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            UserObject user = MapObject.User;
            if (user == null) return;

            TimeSpan remaining = GetResetCooldownRemaining(user);
            if (remaining > TimeSpan.Zero)
            {
                GameScene.Scene.ChatDialog.ReceiveChat(
                    string.Format("Ascension reset is on cooldown ({0}).", FormatHmsCompact(remaining)),
                    ChatType.System,
                    false,
                    string.Empty,
                    0U);
                return;
            }

            var box = new MirMessageBox("Reset all Ascension Points?\nAll spent points are refunded \nbut a 24 hour cooldown is applied.", MirMessageBoxButtons.YesNo, true);
            box.YesButton.Click += (o, ev) => Network.Enqueue(new ClientPackets.ResetAscensionPoints());
            box.Show();
        }

        /// <summary>
        /// The last reset time is compared against the current UTC time. For example, a reset at
        /// 10:00 with a 24-hour cooldown, checked at 20:00 the same day, leaves 14 hours. Once the
        /// ready time has passed, the result is zero and never negative.
        /// </summary>
        private static TimeSpan GetResetCooldownRemaining(UserObject user)
        {
            DateTime ready = user.LastAscensionResetTime + ResetCooldown;
            DateTime now = DateTime.UtcNow;
            return ready > now ? ready - now : TimeSpan.Zero;
        }

        /// <summary>
        /// TotalHours is used, so a time over a day keeps its full hour count: 25h 3m 10s prints
        /// "25h 3m". Ninety seconds prints "1m 30s", and anything under one second prints "0s".
        /// </summary>
        private static string FormatHmsCompact(TimeSpan t)
        {
            if (t.TotalHours >= 1)
                return string.Format("{0}h {1}m", (int)t.TotalHours, t.Minutes);
            if (t.TotalMinutes >= 1)
                return string.Format("{0}m {1}s", t.Minutes, t.Seconds);
            return string.Format("{0}s", Math.Max(0, t.Seconds));
        }

        private void AcsensionDialog_BeforeDraw(object sender, EventArgs e)
        {
            RefreshInterface();
        }

        /// <summary>
        /// The outline is centered horizontally and sits 43 pixels above the bottom edge. For
        /// example, a height of 440 and an outline height of 20 put it at y 377. The fill is then
        /// centered inside the outline on both axes.
        /// </summary>
        private void PositionExpBar()
        {
            int bottom = 43;
            int y = Size.Height - ExpBarOutline.Size.Height - bottom;
            int x = (Size.Width - ExpBarOutline.Size.Width) / 2;
            ExpBarOutline.Location = new Point(x, y);

            int fillX = (Size.Width - ExpBarFill.Size.Width) / 2;
            int fillY = y + (ExpBarOutline.Size.Height - ExpBarFill.Size.Height) / 2;
            ExpBarFill.Location = new Point(fillX, fillY);
        }

        /// <summary>
        /// Gives the fraction of ascension experience from 0 to 1, clamped at both ends. A missing
        /// user or a max of zero or less gives 0. For example, 750 of 1000 gives 0.75.
        /// </summary>
        private double CurrentPercent
        {
            get
            {
                UserObject user = MapObject.User;
                if (user == null || user.AscensionMaxExperience <= 0) return 0;
                double pct = user.AscensionExperience / (double)user.AscensionMaxExperience;
                if (pct < 0) pct = 0;
                if (pct > 1) pct = 1;
                return pct;
            }
        }

        /// <summary>
        /// Draws only the left part of the fill image, in proportion to progress. For example, a
        /// 200-wide fill at 0.75 shows 150 pixels. At 0.004 the width rounds to 1 and is kept at 1,
        /// so any progress above zero stays visible, while exactly zero draws nothing.
        /// </summary>
        private void ExpBarFill_BeforeDraw(object sender, EventArgs e)
        {
            if (ExpBarFill.Library == null) return;
            double pct = CurrentPercent;
            if (pct <= 0) return;

            int drawWidth = ExpBarFill.Size.Width;
            int drawHeight = ExpBarFill.Size.Height;
            if (drawWidth <= 0 || drawHeight <= 0) return;

            int visibleWidth = (int)Math.Round(drawWidth * pct);
            if (visibleWidth < 1) visibleWidth = 1;
            if (visibleWidth > drawWidth) visibleWidth = drawWidth;

            var visibleRect = new Rectangle(0, 0, visibleWidth, drawHeight);
            ExpBarFill.Library.Draw(ExpBarFill.Index, visibleRect, ExpBarFill.DisplayLocation, Color.White, false);
        }

        /// <summary>
        /// Called before every draw and from Show. It does nothing while there is no user, so the
        /// labels keep their last text.
        /// </summary>
        public void RefreshInterface()
        {
            UserObject user = MapObject.User;
            if (user == null) return;

            LevelLabel.Text = string.Format("Ascension Lv. {0}", user.AscensionLevel);
            // The "0.0" format gives one decimal place, so 0.75 shows as "75.0%".
            PercentLabel.Text = string.Format("{0:0.0}%", CurrentPercent * 100d);
            PointsLabel.Text = string.Format("Ascension Points = {0}", user.AscensionPoints);

            if (TalentRankLabels != null && user.AscensionTalentRanks != null)
            {
                // The loop stops at the shorter of the two arrays, so a rank array with fewer
                // entries leaves the extra labels unchanged.
                for (int i = 0; i < TalentRankLabels.Length && i < user.AscensionTalentRanks.Length; i++)
                {
                    if (TalentRankLabels[i] == null) continue;
                    uint curRank = user.AscensionTalentRanks[i];
                    uint cap = GetTalentCap(i);
                    // Unlock-type talents read "Unlocked" when complete, otherwise show progress towards the cap.
                    if (i >= 6 && i <= 10)
                    {
                        if (curRank >= cap)
                        {
                            TalentRankLabels[i].Text = "Unlocked";
                            TalentRankLabels[i].ForeColour = Color.Gold;
                        }
                        else
                        {
                            TalentRankLabels[i].Text = string.Format("{0}/{1}", curRank, cap);
                            TalentRankLabels[i].ForeColour = Color.White;
                        }

                        continue;
                    }

                    // Slots outside 6 to 10 show the raw rank with no cap.
                    TalentRankLabels[i].Text = curRank.ToString();
                    TalentRankLabels[i].ForeColour = Color.White;
                }
            }

            if (MilestoneLabels != null)
            {
                for (int i = 0; i < MilestoneLabels.Length; i++)
                {
                    if (MilestoneLabels[i] == null) continue;
                    uint lvl = AscensionMilestoneInfo.GetUnlockLevel(i);
                    bool done = (user.AscensionMilestonesClaimed & (1 << i)) != 0;
                    bool unlocked = user.AscensionLevel >= lvl;
                    // The claimed state wins over the level check. A claimed milestone shows
                    // "Done" in gold, and both claimed and locked icons are greyed.
                    if (done)
                    {
                        MilestoneLabels[i].Text = "Done";
                        MilestoneLabels[i].ForeColour = Color.Gold;
                        if (MilestoneButtons != null && MilestoneButtons[i] != null) MilestoneButtons[i].GrayScale = true;
                    }
                    else if (unlocked)
                    {
                        MilestoneLabels[i].Text = string.Format("Lv{0}", lvl);
                        MilestoneLabels[i].ForeColour = Color.White;
                        if (MilestoneButtons != null && MilestoneButtons[i] != null) MilestoneButtons[i].GrayScale = false;
                    }
                    else
                    {
                        MilestoneLabels[i].Text = "Locked";
                        MilestoneLabels[i].ForeColour = Color.DimGray;
                        if (MilestoneButtons != null && MilestoneButtons[i] != null) MilestoneButtons[i].GrayScale = true;
                    }
                }
            }

            // The reset hint and greyscale follow the same cooldown maths as ResetButton_Click.
            // While waiting, the hint shows the remaining time.
            if (ResetButton != null)
            {
                TimeSpan remaining = GetResetCooldownRemaining(user);
                if (remaining > TimeSpan.Zero)
                {
                    ResetButton.Hint = string.Format("Reset all Ascension Points\nCooldown: {0}", FormatHmsCompact(remaining));
                    ResetButton.GrayScale = true;
                }
                else
                {
                    ResetButton.Hint = "Reset all Ascension Points\n(24 hour cooldown)";
                    ResetButton.GrayScale = false;
                }
            }
        }

        /// <summary>
        /// A repeat call is ignored. The checkbox is synced before the panel appears, and the
        /// labels are refreshed at once rather than waiting for the next draw.
        /// </summary>
        public void Show()
        {
            if (Visible) return;
            SyncTrackerCheckboxFromSettings();
            Visible = true;
            RefreshInterface();
        }

        /// <summary>
        /// A repeat call is ignored. Both pickers are hidden before the panel itself, so neither
        /// stays open on its own.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;
            if (_titlePicker != null) _titlePicker.Hide();
            if (_auraPicker != null) _auraPicker.Hide();
            Visible = false;
        }
    }
}
