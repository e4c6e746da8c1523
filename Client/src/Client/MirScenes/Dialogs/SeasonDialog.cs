/*
 * Shows season pass awards as two rows of up to five slots, one for free awards and one for gold
 * pass awards, with the player's season and PvP stats and two rank badges. UpdateAwards takes a
 * server packet, throws away the old slot controls, builds new SeasonAwardItem slots from the
 * award list, and refreshes the labels and the gold pass icon. Next and Prev move DisplayLevel in
 * steps of five and send it to the server in a GetSeasonLevelAward request. Show fills each slot's
 * hint and background and picks the badges. Each slot handles its own claim confirmation and sends
 * ClaimSeasonLevelAward.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public class SeasonDialog : MirImageControl
    {
        /// <summary>
        /// The award list from the last UpdateAwards call; each call replaces it whole.
        /// </summary>
        public List<SeasonAward> Awards { get; set; }

        public MirButton CloseButton;
        public MirButton SeasonRankingButton, PvPRankingButton;
        public MirLabel SeasonRankingBtnLabel, PvPRankingBtnLabel;
        public MirImageControl SeasonPassStatus;
        public MirLabel PlayerSeasonLevel, PlayerSeasonRank, PlayerSeasonExp, PlayerSeasonClassRank, PlayerPvPRating, PlayerPvPRank, PlayerPvPSeasonRank;
        public MirLabel SeasonName;
        public MirButton Next, Prev;
        public MirImageControl SeasonBadge, PvPBadge;

        /// <summary>
        /// A looping 7-frame animation at 200 ms per frame, drawn with blending around the Season
        /// Rankings button; NotControl lets clicks reach the button beneath.
        /// </summary>
        public readonly MirAnimatedControl boxHighlight;

        /// <summary>
        /// Fixed at five columns per row; entries are null until the first UpdateAwards fills them.
        /// </summary>
        public SeasonAwardItem[] Rows = new SeasonAwardItem[5];
        public SeasonAwardItem[] RowsVIP = new SeasonAwardItem[5];

        /// <summary>
        /// Season level used as the paging cursor for Next and Prev; 0 means not set yet, and Show
        /// then seeds it from the player's season level.
        /// </summary>
        public uint DisplayLevel = 0;

        public SeasonDialog()
        {
            Index = 66;
            Library = Libraries.PLE;
            Movable = true;
            Sort = true;
            Location = Center;

            SeasonBadge = new MirImageControl
            {
                Library = Libraries.PLE,
                Location = new Point(80, 60),
                Parent = this,
                NotControl = true,
                Visible = false
            };

            PvPBadge = new MirImageControl
            {
                Library = Libraries.PLE,
                Location = new Point(380, 60),
                Parent = this,
                NotControl = true,
                Visible = false
            };

            PlayerSeasonLevel = new MirLabel
            {
                Location = new Point(274, 176),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.AntiqueWhite,
                Font = GetAgencyFont(13, FontStyle.Regular),
                Visible = true,
                AutoSize = true,
            };

            PlayerSeasonRank = new MirLabel
            {
                Location = new Point(175, 95),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(13, FontStyle.Regular),
                Visible = false,
                AutoSize = true,
            };

            PlayerSeasonExp = new MirLabel
            {
                Location = new Point(175, 120),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(13, FontStyle.Regular),
                Visible = false,
                AutoSize = true,
            };

            PlayerPvPRating = new MirLabel
            {
                Location = new Point(480, 70),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(13, FontStyle.Regular),
                Visible = false,
                AutoSize = true,
            };

            PlayerPvPRank = new MirLabel
            {
                Location = new Point(480, 95),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(13, FontStyle.Regular),
                Visible = false,
                AutoSize = true,
            };

            SeasonName = new MirLabel
            {
                Location = new Point(220, 130),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Text = "Season Awards",
                ForeColour = Color.AntiqueWhite,
                Font = GetAgencyFont(22, FontStyle.Bold),
                Visible = true,
                AutoSize = true,
            };

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(622, 20),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            // Closing only hides the dialog, so the slots and labels are kept for the next Show.
            CloseButton.Click += (o, e) => Hide();

            Next = new MirButton
            {
                Index = 323,
                Location = new Point(608, 344),
                Library = Libraries.Prguse3,
                Parent = this,
                PressedIndex = 324,
                Sound = SoundList.ButtonA,
            };

            // Any cursor of 5 or less is first reset to 1, so the first step always lands on 6: 0
            // gives 6, 5 gives 6, 10 gives 15. Next hides once the cursor reaches 195 or more, and
            // Prev is shown again.
            Next.Click += (o, e) =>
            {
                if(DisplayLevel <= 5)
                    DisplayLevel = 1;

                DisplayLevel = DisplayLevel + 5;
                Network.Enqueue(new ClientPackets.GetSeasonLevelAward { SeasonLevel = DisplayLevel });
                if (DisplayLevel >= 195)
                    Next.Visible = false;
                Prev.Visible = true;
            };

            Prev = new MirButton
            {
                Index = 319,
                Location = new Point(44, 344),
                Library = Libraries.Prguse3,
                Parent = this,
                PressedIndex = 320,
                Sound = SoundList.ButtonA,
            };
            Prev.Click += (o, e) =>
            {
                // The cursor is a uint, so the step down is clamped at 0 rather than subtracted
                // blindly: 12 gives 7, 3 gives 0. Prev hides once the cursor drops below 5.
                DisplayLevel = DisplayLevel > 5 ? DisplayLevel - 5 : 0;
                Network.Enqueue(new ClientPackets.GetSeasonLevelAward { SeasonLevel = DisplayLevel });
                if (DisplayLevel < 5)
                    Prev.Visible = false;
                Next.Visible = true;
            };


            SeasonPassStatus = new MirImageControl
            {
                Library = Libraries.Prguse3,
                Index = 338,
                Location = new Point(60, 170),
                Parent = this,
                NotControl = true,
                Visible = true
            };

            SeasonRankingButton = new MirButton
            {
                Index = 130,
                Location = new Point(280, 490),
                Library = Libraries.PLE,
                Parent = this,
                PressedIndex = 131,
                Sound = SoundList.ButtonA,
            };

            // Placed 16 px left of and 20 px above the Season Rankings button so the highlight
            // frames it.
            boxHighlight = new MirAnimatedControl
            {
                Animated = true,
                Location = new Point(264, 470),
                AnimationCount = 7,
                AnimationDelay = 200,
                Index = 132,
                Library = Libraries.PLE,
                Loop = true,
                Blending = true,
                Parent = this,
                NotControl = true,
            };

            SeasonRankingButton.Click += (o, e) =>
            {
                GameScene.Scene.AdvRankingDialog.Show();
            };

            SeasonRankingBtnLabel = new MirLabel
            {
                Location = new Point(286, 575),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Text = "Season Rankings",
                ForeColour = Color.Goldenrod,
                Font = GetAgencyFont(11, FontStyle.Regular),
                Visible = true,
                AutoSize = true,
            };

            // Created hidden, as is its label, so the PvP rankings entry stays out of view unless
            // something sets Visible later.
            PvPRankingButton = new MirButton
            {
                Index = 111,
                Location = new Point(400, 490),
                Library = Libraries.PLE,
                Parent = this,
                Visible = false,
                PressedIndex = 111,
                Sound = SoundList.ButtonA,
            };

            PvPRankingButton.Click += (o, e) => GameScene.Scene.AdvPvPRankingDialog.Show();

            PvPRankingBtnLabel = new MirLabel
            {
                Location = new Point(400, 575),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Text = "PvP Rankings",
                ForeColour = Color.Goldenrod,
                Font = GetAgencyFont(11, FontStyle.Regular),
                Visible = false,
                AutoSize = true,
            };
        }

        /// <summary>
        /// Rebuilds both award rows from the packet, then refreshes the stat labels, the Prev
        /// button and the gold pass icon.
        /// </summary>
        public void UpdateAwards(ServerPackets.NPCSeasonDialog p)
        {
            Awards = p.Awards;

            // The old slots are disposed first so stale controls do not stay parented to the
            // dialog under the new ones.
            for (var i = 0; i < Rows.Length; i++)
            {
                if (Rows[i] != null)
                {
                    Rows[i].Dispose();
                }

            }

            for (var i = 0; i < RowsVIP.Length; i++)
            {
                if (RowsVIP[i] != null)
                {
                    RowsVIP[i].Dispose();
                }

            }

            // Awards are split by the IsGoldPass flag, keeping server order, and each row takes at
            // most its first five.
            var awardsLv = Awards.Where(c => !c.IsGoldPass).Take(5).ToList();
            var premiumLv = Awards.Where(c => c.IsGoldPass).Take(5).ToList();
            for (var i = 0; i < awardsLv.Count; i++)
            {
                var item = awardsLv[i];
                if (i > 4)
                {
                    break;
                }

                // Columns sit 100 px apart from x = 86, so column 2 is at x = 286; the free row is
                // at y = 228.
                Rows[i] = new SeasonAwardItem(i)
                {
                    Parent = this,
                    Location = new Point(i * 100 + 86, 228), // Row based
                    SeasonLv = item,
                    ItemIndex = i,
                };
                // An AwardImage of 0 keeps the default chest image 114 at its default spot; any
                // other value replaces it, and the chest is re-centred for the new image's width.
                if(item != null)
                {
                    if 
                       (item.AwardImage != 0)
                    {
                        Rows[i].ChestStatus.Index = (int)item.AwardImage;
                        Rows[i].RefreshItemPlacement();
                    }
                }
            }

            for (var i = 0; i < premiumLv.Count; i++)
            {
                var item = premiumLv[i];
                if (i > 4)
                {
                    break;
                }

                // Same column layout as the free row, but at y = 352, and flagged so claiming
                // needs a gold pass and the background uses the gold images.
                RowsVIP[i] = new SeasonAwardItem(i)
                {
                    Parent = this,
                    Location = new Point(i * 100 + 86, 352), // Row based
                    SeasonLv = item,
                    ItemIndex = i,
                    IsGoldPassSlot = true
                };
                if(item != null)
                {
                    if 
                       (item.AwardImage != 0)
                    {
                        RowsVIP[i].ChestStatus.Index = (int)item.AwardImage;
                        RowsVIP[i].RefreshItemPlacement();
                    }
                }
            }

            // When hidden, the new slots stay unloaded because Show loads them on open; when
            // already open, they must be loaded here or they would show no hint or level.
            if (Visible)
            {
                for (int j = 0; j < Rows.Count(); j++)
                {
                    var control = Rows[j];
                    if (control != null)
                    {
                        control.LoadItem();
                    }
                }

                for (int j = 0; j < RowsVIP.Count(); j++)
                {
                    var control = RowsVIP[j];
                    if (control != null)
                    {
                        control.LoadItem();
                    }
                }
            }

            PlayerSeasonLevel.Text = $"Season Level {GameScene.SeasonLevel}";
            // A rank of 0 means unranked and shows as N/A.
            PlayerSeasonRank.Text = $"Season Rank {(p.SeasonRank > 0 ? p.SeasonRank.ToString() : "N/A")}";
            PlayerSeasonExp.Text = $"Season Experience {GameScene.SeasonPercentage}/{p.SeasonMaxExp}";
            // The n0 format adds group separators, so 12345 shows as 12,345 in an English culture.
            PlayerPvPRating.Text = $"PvP Rating " + string.Format("{0:n0}", GameScene.PVPRating);
            PlayerPvPRank.Text = $"PvP Rank " + (p.PvPRank > 0 ? p.PvPRank.ToString() : "N/A");

            // With a cursor of 6 or more, Prev is left as it is. With a cursor of 1 to 5, or 0
            // with no free awards, Prev is hidden. With a cursor of 0 and free awards, Prev hides
            // only when the first free award's level is 5 or less, so a first award at level 10
            // keeps Prev visible.
            if (!(DisplayLevel > 5))
            {
                if (DisplayLevel == 0 && awardsLv.Any())
                {
                    if (!(awardsLv.FirstOrDefault().SeasonLevel > 5))
                        Prev.Visible = false;
                }
                else Prev.Visible = false;
            }
            
            // Image 337 marks an owned gold pass and 338 marks none, each with a matching hover
            // hint.
            if (MapControl.User.GoldPassSeason)
            {
                SeasonPassStatus.Hint = "You own Season Gold Pass";
                SeasonPassStatus.Index = 337;
            }
            else
            {
                SeasonPassStatus.Hint = "You don't own Season Gold Pass";
                SeasonPassStatus.Index = 338;
            }
        }
        
        /// <summary>
        /// Only toggles visibility; the rows are kept for the next Show.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;

            Visible = false;
        }

        /// <summary>
        /// The early return stops a second Show from reloading the slots. Slots are loaded before
        /// the window becomes visible, and the badges are picked again on each open because the
        /// level and rating may have changed.
        /// </summary>
        public void Show()
        {
            if (Visible) return;
            
            for (int i = 0; i < Rows.Count(); i++)
            {
                var control = Rows[i];
                if (control != null)
                {
                    control.LoadItem();
                }
            }

            for (int i = 0; i < RowsVIP.Count(); i++)
            {
                var control = RowsVIP[i];
                if (control != null)
                {
                    control.LoadItem();
                }
            }

            PlayerSeasonLevel.Text = $"Season Level {GameScene.SeasonLevel}";

            // Seeded only when the cursor is still 0, so paging done earlier in this session is
            // kept.
            if (DisplayLevel == 0)
            {
                DisplayLevel = GameScene.SeasonLevel;
            }
            SeasonBadge.Index = GetSeasonRankBadge();
            PvPBadge.Index = GetPVPRankBadge();

            Visible = true;
        }

        /// <summary>
        /// Maps the player's season level to a badge image in bands of 20: under 20 gives 97, 20 to
        /// 39 gives 99, 40 to 59 gives 103, 60 to 79 gives 101, 80 to 99 gives 104, and 100 or more
        /// gives 113. The position is reset first because the 60 to 79 band moves the badge up 10
        /// px; for example, level 65 draws 101 at (80, 50).
        /// </summary>
        private int GetSeasonRankBadge()
        {
            uint rating = GameScene.SeasonLevel;

            //Default 
            SeasonBadge.Location = new Point(80, 60);

            if (rating < 20)
            {
                return 97;
            }
            else if (rating >= 20 && rating < 40)
            {
                return 99;
            }
            else if (rating >= 40 && rating < 60 )
            {
                return 103;
            }
            else if (rating >= 60 && rating < 80)
            {
                SeasonBadge.Location = new Point(80, 50);
                return 101;
            }
            else if (rating >= 80 && rating < 100)
            {
                return 104;
            }
            else if (rating >= 100)
            {
                return 113;
            }
            return 97;
        }

        /// <summary>
        /// Maps PvP rating to a badge in bands of 200 from 1200: under 1200 gives 105, then 106,
        /// 98, 102 and 100, and 2000 or more gives 107. The two lowest bands also move the badge up
        /// to y = 50, so the position is reset on each call; for example, 1750 gives 102 at (380,
        /// 60).
        /// </summary>
        private int GetPVPRankBadge()
        {
            uint rating = GameScene.PVPRating;

            //Default 
            PvPBadge.Location = new Point(380, 60);
            if (rating < 1200)
            {
                PvPBadge.Location = new Point(380, 50);
                return 105;
            }
            else if (rating >= 1200 && rating < 1400 )
            {
                PvPBadge.Location = new Point(380, 50);
                return 106;
            }
            else if (rating >= 1400 && rating < 1600)
            {
                return 98;
            }
            else if (rating >= 1600 && rating < 1800)
            {
                return 102;
            }
            else if (rating >= 1800 && rating < 2000)
            {
                return 100;
            }
            else if (rating >= 2000 )
            {
                return 107;
            }
            return 105;
        }
    }
    /// <summary>
    /// One award slot. The button background shows whether the player's season level has reached
    /// the award, ChestStatus shows the award image and its item list as a hint, and HasClaimed
    /// overlays a mark once the award is taken.
    /// </summary>
    public class SeasonAwardItem : MirButton
    {
        public int Level { get; set; }

        public int ItemIndex { get; set; }

        public MirLabel NameLabel, LvlRequiredLabel;
        public string CalendarItemName { get; set; }

        public SeasonAward SeasonLv;

        public MirImageControl ChestStatus, HasClaimed;
        public bool IsGoldPassSlot = false;
 
        /// <summary>
        /// The argument goes into Level; UpdateAwards passes the column index here, not a season
        /// level.
        /// </summary>
        public SeasonAwardItem(int lvl)
        {
            Index = 82;
            Library = Libraries.Prguse4;
            Movable = false;
            Level = lvl;

            ChestStatus = new MirImageControl
            {
                Index = 114,
                Library = Libraries.Items,
                Parent = this,
                Location = new Point(23, 25),
                Visible = true
            };

            HasClaimed = new MirImageControl
            {
                Index = 85,
                Library = Libraries.Prguse4,
                Parent = this,
                Location = new Point(32, 30),
                Visible = false
            };

            // The chest image is a control of its own covering part of the slot, so its clicks are
            // routed to the same claim path.
            Click += (o, e) => {ClaimAward();};

            ChestStatus.Click += (o, e) => {ClaimAward();};
            
            // The text is read from CalendarItemName while the constructor runs, and nothing in
            // this class updates the label when that property changes.
            NameLabel = new MirLabel
            {
                Location = new Point(25, 73),
                Size = new Size(140, 17),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.Goldenrod,
                Font = GetAgencyFont(9, FontStyle.Bold),
                Text = CalendarItemName,
            };

            LvlRequiredLabel = new MirLabel
            {
                Location = new Point(30, 85),
                Size = new Size(140, 17),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F),
            };
        }
        
        /// <summary>
        /// Uses SeasonLv, which must be set. A claim goes ahead only when the award is unclaimed,
        /// has items and its level is reached; a gold slot also needs the gold pass, otherwise a
        /// message box explains why. In any other case the click does nothing.
        /// </summary>
        public void ClaimAward()
        {
            if(SeasonLv.HasClaimed) return;
            if (!SeasonLv.HasClaimed && SeasonLv.Items.Any())
            {
                if (GameScene.SeasonLevel >= SeasonLv.SeasonLevel)
                {
                    if (IsGoldPassSlot && !MapControl.User.GoldPassSeason)
                    {
                        MirMessageBox messageBox = new MirMessageBox($"You do not own season pass.", MirMessageBoxButtons.OK, true);
                        messageBox.Show();
                        return;
                    }
                    MirMessageBox calendarPopup = new MirMessageBox($"Do you wish to claim {SeasonLv.SeasonLevel} season level award?", MirMessageBoxButtons.YesNo, true);
                    calendarPopup.YesButton.Click += (o1, e1) =>
                    {
                        // The packet carries the slot's gold flag, because free and gold awards
                        // can share a season level.
                        Network.Enqueue(new ClientPackets.ClaimSeasonLevelAward { SeasonLevel = SeasonLv.SeasonLevel, IsGoldPass = IsGoldPassSlot });
                        // The award is marked claimed locally without waiting for a server reply,
                        // so a second click returns at once; LoadItem then shows the claimed
                        // overlay.
                        SeasonLv.HasClaimed = true;
                        LoadItem();
                    };
                    calendarPopup.Show(); 
                }
            }
        }

        /// <summary>
        /// Moves smaller chest images toward the slot centre by width: 12 or less goes to (50, 35),
        /// 13 to 19 to (40, 28), 20 to 30 to (35, 28), 31 to 50 to (30, 28), and wider images stay
        /// at (23, 25). It reads the current image size, so it must run after Index is set.
        /// </summary>
        public void RefreshItemPlacement()
        {
            ChestStatus.Location = new Point(23, 25);

            if (ChestStatus.Size.Width <= 12 )
            {
                ChestStatus.Location = new Point(50, 35);
             }
            else if (ChestStatus.Size.Width < 20)
            {
                ChestStatus.Location = new Point(40, 28);
            }
            else if (ChestStatus.Size.Width <= 30)
            {
                ChestStatus.Location = new Point(35, 28);
            }
            else if (ChestStatus.Size.Width <= 50)
            {
                ChestStatus.Location = new Point(30, 28);
            }
        }

        /// <summary>
        /// Does nothing until the map user exists or while SeasonLv is null. Otherwise it rebuilds
        /// the hint, background, level label and claimed state from the award.
        /// </summary>
        public void LoadItem()
        {
            if (MapControl.User == null)
                return;

            if (SeasonLv != null)
            {
                System.Text.StringBuilder hintTextBuilder = new System.Text.StringBuilder();
                // Equal items are grouped, so each distinct item gets one line with its count:
                // items A, A, B give "A x2" and "B x1".
                var itemGroups = SeasonLv.Items.GroupBy(c => c);
                foreach (var item in itemGroups)
                {
                    hintTextBuilder.AppendLine($"{item.Key} x{item.Count()}");
                }

                // AppendLine leaves a trailing line break, which is trimmed so the hint has no
                // blank last line.
                ChestStatus.Hint = hintTextBuilder.ToString().TrimEnd('\n').TrimEnd('\r');

                // Background 83 means the level is reached and 82 means not yet; gold slots use 88
                // and 87 instead.
                Index = GameScene.SeasonLevel >= SeasonLv.SeasonLevel ? 83 : 82;

                if (IsGoldPassSlot)
                {
                    Index = GameScene.SeasonLevel >= SeasonLv.SeasonLevel ? 88 : 87;
                }

                LvlRequiredLabel.Text = $"Lv.{SeasonLv.SeasonLevel}";

                // A claimed slot keeps the chest visible under the claimed mark and copies its
                // item hint onto the mark. An unclaimed slot with no items hides the chest.
                if (SeasonLv.HasClaimed)
                {
                    ChestStatus.Visible = true;
                    HasClaimed.Visible = true;
                    HasClaimed.Hint = ChestStatus.Hint;
                }
                else
                {
                    if (SeasonLv.Items.Any())
                    {
                        ChestStatus.Visible = true;
                    }
                    else
                        ChestStatus.Visible = false;
                    
                    HasClaimed.Visible = false;
                }
            }
        }
    }
}
