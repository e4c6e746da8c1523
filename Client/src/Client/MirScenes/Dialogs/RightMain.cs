/*
 * Draws the right-hand panel of the game screen: the buttons that open and close the scene's
 * dialogs, the experience and bag-weight bars with their labels, a level label, a clock and an orb
 * that fills with the ultimate percentage. The constructor builds every child control and hooks
 * the BeforeDraw handlers of the two bars and the orb. Process must be called again and again to
 * refresh the label texts and positions from MapObject.User. Each BeforeDraw handler works out how
 * full its bar or orb is and draws only that part of the image.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirObjects;

namespace Client.MirScenes.Dialogs
{
    public sealed class RightMain : MirImageControl
    {

        #region Labels

        /// <summary>
        /// Each button's Click handler toggles one dialog on GameScene.Scene, so a second press
        /// closes what the first press opened.
        /// </summary>
        public MirButton MenuButton, InventoryButton, CharacterButton, SkillButton, QuestButton,
            GameShopButton, UltimateButton, BountyButton, TimeButton;

        public MirLabel ExperienceLabel, WeightLabel, LevelLabelValue, TimeLabelText, TimeLabelValue,
            UltimatePercentageVal;

        public MirControl UltimateOrb;

        public MirAnimatedControl HPEffect, MPEffect, HPEffect2, GlowEffect;
        public MirImageControl ExperienceBar;
        public MirImageControl WeightBar;

        /// <summary>
        /// WeightBarWidthExtra and WeightBarLengthScale feed GetWeightBarDisplayWidth, which sets
        /// both the weight fill width and the weight label position.
        /// </summary>
        private const int WeightBarWidthExtra = 18;
        private const float WeightBarLengthScale = 1.15f;
        private const int LevelLabelValueYDalvanix = -43;
        private const int ExperienceLabelYDalvanix = 0;
        private const int WeightLabelYDalvanix = -2;

        /// <summary>Futura = tam 1 px yukarı; Tahoma = kayma yok (profil: -1 / 0).</summary>
        private const int RightMainLabelOffsetYFutura = -1;

        /// <summary>
        /// Gives -1 when Settings.FontName is "Futura" in any letter case, and 0 for any other
        /// font. It is added to the Y of the level, experience and weight labels.
        /// </summary>
        private static int RightMainLabelYOffset =>
            string.Equals(Settings.FontName, "Futura", StringComparison.OrdinalIgnoreCase)
                ? RightMainLabelOffsetYFutura
                : 0;

        #endregion

        /// <summary>
        /// Widens the bar by the extra pixels, scales the result and then truncates it. For a bar
        /// 100 px wide: (100 + 18) * 1.15 = 135.7, which gives 135.
        /// </summary>
        private int GetWeightBarDisplayWidth()
        {
            return (int)((WeightBar.Size.Width + WeightBarWidthExtra) * WeightBarLengthScale);
        }

        public RightMain()
        {
            // Index and Library pick the panel image. The children below take their positions from
            // Size.Height, which is read only after these have been set.
            Index = 1878;//1878
            Library = Libraries.NewUI;
            DrawImage = true;
            Visible = true;

            // PixelDetect is turned on for the panel, so hit testing works on the image's pixels
            // rather than its whole rectangle.
            PixelDetect = true;

            // glow effect (decor)
            GlowEffect = new MirAnimatedControl
            {
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(20, 0),
                NotControl = true,
                Opacity = 1F,
                Loop = true,
                Animated = true,
                AnimationDelay = 100,
                Index = 2603,
                AnimationCount = 20,
                Visible = true,
                Blending = true
            };

            UltimateOrb = new MirControl
            {
                Parent = this,
                Visible = false,
                Location = new Point(37, -5),
                NotControl = true
            };

            // HPEffect has no Parent. The full ultimate orb adds its Index to a class base frame,
            // and UltimateOrb_BeforeDraw changes its AnimationCount for each class.
            HPEffect = new MirAnimatedControl
            {
                Loop = true,
                Animated = true,
                AnimationDelay = 155,
                Index = 0,
                ForceAnimate = true,
                Visible = true,
                FadeIn = true,
                AnimationCount = 8,
                ReverseWhenFinish = false
            };

            // The orb has no image of its own. All of its drawing is done in this handler.
            UltimateOrb.BeforeDraw += UltimateOrb_BeforeDraw;

            TimeButton = new MirButton
            {
                Index = 2582,
                PressedIndex = 2582,
                HoverIndex = 2582,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(2, 169)
            };

            CharacterButton = new MirButton
            {
                Index = 1879,
                PressedIndex = 1880,
                HoverIndex = 1879,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(38, 99),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Character (" + CMain.InputKeys.GetKey(KeybindOptions.Equipment) + ")"
            };
            // CharacterDialog also holds the skill page, so the dialog closes only when the
            // character page is the one shown. If the skill page is open, this button switches the
            // dialog to the character page instead of closing it.
            CharacterButton.Click += (o, e) =>
            {
                if (GameScene.Scene.CharacterDialog.Visible && GameScene.Scene.CharacterDialog.CharacterPage.Visible)
                    GameScene.Scene.CharacterDialog.Hide();
                else
                {
                    GameScene.Scene.CharacterDialog.Show();
                    GameScene.Scene.CharacterDialog.ShowCharacterPage();
                }
            };

            InventoryButton = new MirButton
            {
                Index = 1881,
                PressedIndex = 1882,
                HoverIndex = 1881,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(36, 60),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Inventory (" + CMain.InputKeys.GetKey(KeybindOptions.Inventory) + ")"
            };
            InventoryButton.Click += (o, e) =>
            {
                if (GameScene.Scene.InventoryDialog.Visible)
                    GameScene.Scene.InventoryDialog.Hide();
                else
                    GameScene.Scene.InventoryDialog.Show();
            };

            UltimateButton = new MirButton
            {
                Index = 2341,
                PressedIndex = 2341,
                HoverIndex = 2341,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = false,
                Location = new Point(45, 50),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Ultimate"
            };

            // When opening, the dialog first gets the user's Paragon data and then has its
            // interface refreshed, so it shows the current values.
            UltimateButton.Click += (o, e) =>
            {
                if (!GameScene.Scene.ParagonDialogNew.Visible)
                {
                    GameScene.Scene.ParagonDialogNew.Show(MapObject.User.Paragon);
                    GameScene.Scene.ParagonDialogNew.RefreshInterface();
                }
                else
                    GameScene.Scene.ParagonDialogNew.Hide();
            };

            SkillButton = new MirButton
            {
                Index = 1883,
                PressedIndex = 1884,
                HoverIndex = 1883,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(71, 63),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Skills (" + CMain.InputKeys.GetKey(KeybindOptions.Skills) + ")"
            };
            // This mirrors the character button. It hides CharacterDialog only when the skill page
            // is visible; otherwise it shows the dialog and switches to the skill page.
            SkillButton.Click += (o, e) =>
            {
                if (GameScene.Scene.CharacterDialog.Visible && GameScene.Scene.CharacterDialog.SkillPage.Visible)
                    GameScene.Scene.CharacterDialog.Hide();
                else
                {
                    GameScene.Scene.CharacterDialog.Show();
                    GameScene.Scene.CharacterDialog.ShowSkillPage();
                }
            };

            QuestButton = new MirButton
            {
                Index = 1906,
                PressedIndex = 1905,
                HoverIndex = 1906,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(96, 90),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Quests (" + CMain.InputKeys.GetKey(KeybindOptions.Quests) + ")"
            };
            QuestButton.Click += (o, e) =>
            {
                if (!GameScene.Scene.QuestLogDialog.Visible)
                    GameScene.Scene.QuestLogDialog.Show();
                else
                    GameScene.Scene.QuestLogDialog.Hide();
            };

            MenuButton = new MirButton
            {
                Index = 1887,
                PressedIndex = 1888,
                HoverIndex = 1887,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(95, 127),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Menu"
            };

            MenuButton.Click += (o, e) =>
            {
                if (!GameScene.Scene.MenuDialog.Visible)
                    GameScene.Scene.MenuDialog.Show();
                else
                    GameScene.Scene.MenuDialog.Hide();
            };

            GameShopButton = new MirButton
            {
                Index = 1895,
                PressedIndex = 1896,
                HoverIndex = 1895,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(3, 58),
                Sound = Client.MirSounds.SoundList.ButtonA,
                Hint = "Gameshop (" + CMain.InputKeys.GetKey(KeybindOptions.GameShop) + ")"
            };
            GameShopButton.Click += (o, e) =>
            {
                if (!GameScene.Scene.GameShopDialog.Visible)
                    GameScene.Scene.GameShopDialog.Show();
                else
                    GameScene.Scene.GameShopDialog.Hide();
            };

            #region EXP Bar

            // DrawImage is false, so the bar's image is not drawn whole. ExperienceBar_BeforeDraw
            // draws only the part that matches the experience fraction.
            ExperienceBar = new MirImageControl
            {
                Index = 17,
                Visible = true,
                Library = Libraries.NewUI,
                Location = new Point(38, Size.Height - 16),
                Parent = this,
                DrawImage = false,
                NotControl = true
            };

            // The text starts empty. Process writes the local time here as HH:mm on every call.
            TimeLabelValue = new MirLabel
            {
                AutoSize = true,
                Visible = true,
                Location = new Point(158, Size.Height - 44),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 8.5F),
                Text = ""
            };

            // The Y is measured up from the panel's bottom edge, with the font offset added.
            // Process fills in either the level or the paragon level.
            LevelLabelValue = new MirLabel
            {
                AutoSize = true,
                Visible = true,
                Location = new Point(50, Size.Height + LevelLabelValueYDalvanix + RightMainLabelYOffset),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F),
                Text = ""
            };

            UltimatePercentageVal = new MirLabel()
            {
                AutoSize = true,
                Visible = false,
                Location = new Point(60,80),
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F),
                Text = ""
            };

            // The label's parent is ExperienceBar, so the Location that Process gives it is
            // relative to the bar.
            ExperienceLabel = new MirLabel
            {
                AutoSize = true,
                Visible = true,
                Parent = ExperienceBar,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F)
            };

            ExperienceBar.BeforeDraw += ExperienceBar_BeforeDraw;

            #endregion

            #region Weight bar

            // As with the experience bar, the image is not drawn automatically.
            // WeightBar_BeforeDraw draws a fill whose width follows the bag weight.
            WeightBar = new MirImageControl 
            {
                Index = WeightBarWidthExtra,
                Library = Libraries.NewUI,
                Location = new Point(60, Size.Height - 28),
                Parent = this,
                Visible = true,
                DrawImage = false,
                NotControl = true
            };

            WeightBar.BeforeDraw += WeightBar_BeforeDraw;

            // The label is a child of WeightBar. Process places it near the middle of the bar's
            // display width.
            WeightLabel = new MirLabel
            {
                AutoSize = true,
                Visible = true,
                Parent = WeightBar,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F)
            };

            #endregion

        }

        /// <summary>
        /// Does nothing until MapObject.User exists. After that it rewrites every label on each
        /// call, so the values follow the user's current stats.
        /// </summary>
        public void Process()
        {
            if (MapObject.User == null) return;

            // The "#0.##%" format multiplies by 100 and keeps up to two decimals. For example,
            // 1234 / 5000 = 0.2468 shows as "24.68%", and 0.5 shows as "50%".
            ExperienceLabel.Text = string.Format("{0:#0.##%}", ((double)MapObject.User.Experience / MapObject.User.MaxExperience));

            UltimatePercentageVal.Visible = false;
            // The label is centred by subtracting a fixed 30 from half the bar width. For a 200 px
            // bar it sits at X = 70, and the font offset is used as its Y.
            ExperienceLabel.Location = new Point(ExperienceBar.Size.Width / 2 - 30,
                RightMainLabelYOffset);
            
            // With the paragon system on, the label shows ParagonLevel in dark orange. Otherwise
            // it shows the normal Level in white.
            if (MapObject.User.ParagonSystemEnabled)
            {
                LevelLabelValue.Text = MapObject.User.ParagonLevel.ToString();
                LevelLabelValue.ForeColour = Color.DarkOrange;
            }
            else
            {
                LevelLabelValue.Text = MapObject.User.Level.ToString();
                LevelLabelValue.ForeColour = Color.White;
            }

            // Shows the weight still free in the bag, not the weight carried. With a maximum of
            // 500 and 320 carried, the label reads 180.
            WeightLabel.Text = (MapObject.User.MaxBagWeight - MapObject.User.CurrentBagWeight).ToString();


            int displayWidth = GetWeightBarDisplayWidth();
            // Uses the same display width as the weight fill, so the label stays centred on the
            // bar. For a display width of 135 it sits at X = 47.
            WeightLabel.Location = new Point(displayWidth / 2 - 20, WeightLabelYDalvanix + RightMainLabelYOffset);
            TimeLabelValue.Text = DateTime.Now.ToString("HH:mm");
        }

        /// <summary>
        /// Draws the filled part of the experience bar each time the bar is about to be drawn.
        /// </summary>
        private void ExperienceBar_BeforeDraw(object sender, EventArgs e)
        {
            if (ExperienceBar.Library == null) return;
            if (MapObject.User == null) return;

            double percent = (double)MapObject.User.Experience / MapObject.User.MaxExperience;

            // Experience above the maximum is capped at a full bar. A zero or negative fraction
            // draws nothing at all.
            if (percent > 1) percent = 1;
            if (percent <= 0) return;

            // The source rectangle starts at the image's top-left corner, and its width is (bar
            // width + 1) times the fraction. For a 200 px bar at 0.5 that is (201 * 0.5) = 100.5,
            // which truncates to 100 px.
            Rectangle section = new Rectangle
            {
                Size = new Size((int)((ExperienceBar.Size.Width + 1) * percent), ExperienceBar.Size.Height)
            };

            // Both branches make the same call: the chosen slice of the bar image drawn at the
            // bar's screen position in white.
            if (MapObject.User.ParagonSystemEnabled)
            {
                ExperienceBar.Library.Draw(
                    ExperienceBar.Index,
                    section,
                    ExperienceBar.DisplayLocation,
                    Color.White,
                    false);
            }
            else
                ExperienceBar.Library.Draw(ExperienceBar.Index, section, ExperienceBar.DisplayLocation, Color.White, false);
        }

        /// <summary>
        /// Draws the bag-weight fill, scaled to the widened display width rather than to the bar's
        /// own size.
        /// </summary>
        private void WeightBar_BeforeDraw(object sender, EventArgs e)
        {
            if (WeightBar.Library == null) return;
            if (MapObject.User == null) return;

            double percent = (double)MapObject.User.CurrentBagWeight / MapObject.User.MaxBagWeight;

            // An overloaded bag is capped at a full bar. An empty bag returns before anything is
            // drawn.
            if (percent > 1) percent = 1;
            if (percent <= 0) return;

            int displayWidth = GetWeightBarDisplayWidth();
            // The fill runs over the display width minus 15 px. For a display width of 135 at 25%
            // weight: (135 - 15) * 0.25 = 30 px. If the truncated width comes out as 0, nothing is
            // drawn.
            int fillWidth = (int)((displayWidth - 15) * percent);
            if (fillWidth <= 0) return;

            // This overload takes a target Size instead of a source rectangle: the bar image at
            // WeightBar.Index, drawn at the bar's position with the computed width and the bar's
            // own height.
            WeightBar.Library.Draw(
                WeightBar.Index,
                WeightBar.DisplayLocation,
                new Size(fillWidth, WeightBar.Size.Height),
                Color.White);
        }

        /// <summary>
        /// Either shows the Ultimate button or draws the orb's fill, depending on whether the user
        /// has chosen an ultimate. Both libraries and MainDialog.User must be available, or it
        /// returns without drawing.
        /// </summary>
        private void UltimateOrb_BeforeDraw(object sender, EventArgs e)
        {
            if (Libraries.Prguse3 == null) return;
            if (Libraries.NewUI == null) return;

            if (MainDialog.User == null) return;

            // Until an ultimate has been chosen, the button stays visible so the player can open
            // the Paragon dialog, and the orb is not drawn.
            if (!MainDialog.User.Paragon.UltimateSelected)
            {
                UltimateButton.Visible = true;
                return;
            }

            UltimateButton.Visible = false;

            int clipNum;
            // The orb image is 81 px tall, and the percentage is turned into a number of pixel
            // rows. At 50%: 81 * 50 / 100 = 40 rows. The clamp below keeps the result between 0
            // and 81.
            if (MainDialog.User != null)
                clipNum = (int)(81 * MainDialog.User.UltimatePercentage / 100);
            else
                clipNum = 81;

            if (clipNum < 0) clipNum = 0;
            if (clipNum > 81) clipNum = 81;

            // The source rectangle takes the bottom clipNum rows of the image. At 40 rows it
            // starts at row 41.
            Rectangle section = new Rectangle(0, 81 - clipNum, 100, clipNum);

            int classBase = 0;
            int margin = 8;
            int posY_base = 137;
            // Selects the base frame for the user's class. Taoist and Monk share a case, and any
            // class not listed keeps a base of 0. At 100% or more, each case may switch to a
            // different base and sets the frame count on HPEffect.
            switch (MainDialog.User.Class)
            {
                case MirClass.Warrior:
                classBase = 2461;
                if (MainDialog.User.UltimatePercentage >= 100)
                {
                    classBase = 2461;
                    HPEffect.AnimationCount = 9;
                }
                break;

                case MirClass.Wizard:
                classBase = 2479;
                if (MainDialog.User.UltimatePercentage >= 100)
                {
                    classBase = 2479;
                    HPEffect.AnimationCount = 13;
                }
                break;

                case MirClass.Taoist:
                case MirClass.Monk:
                classBase = 2193;
                if (MainDialog.User.UltimatePercentage >= 100)
                {
                    classBase = 2209;
                    HPEffect.AnimationCount = 7;
                }
                break;

                case MirClass.Assassin:
                classBase = 2439;
                if (MainDialog.User.UltimatePercentage >= 100)
                {
                    classBase = 2419;
                    HPEffect.AnimationCount = 5;                    
                }
                break;

                case MirClass.Archer:
                classBase = 2232;
                if (MainDialog.User.UltimatePercentage >= 100)
                {
                    classBase = 2232;
                    HPEffect.AnimationCount = 26;                    
                }
                break;
            }

            // The draw Y is posY_base minus clipNum, so the bottom of the slice always lands at Y
            // + 137 and the fill rises as the percentage grows. At 40 rows the slice is drawn from
            // Y + 97 to Y + 137. Once full, HPEffect.Index is added to the class base, so the
            // frame drawn follows that control's Index.
            if (MainDialog.User.UltimatePercentage >= 100)
            {
                Libraries.NewUI.Draw(classBase + HPEffect.Index, section, 
                    new Point(UltimateOrb.DisplayLocation.X + margin, UltimateOrb.DisplayLocation.Y + posY_base - clipNum),
                    Color.White, false);                
                return;
            }
            else
                Libraries.NewUI.Draw(classBase, section,
                    new Point(UltimateOrb.DisplayLocation.X + margin, UltimateOrb.DisplayLocation.Y + posY_base - clipNum),
                    Color.White, false);
        }
    }
}
