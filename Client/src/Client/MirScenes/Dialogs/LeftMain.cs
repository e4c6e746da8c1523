/*
 * Builds and runs the left-hand HUD panel. It shows HP and MP readouts, the map name, an HP/MP orb
 * drawn by hand, chat-filter buttons, a PvP experience toggle and buttons that show or hide other
 * game dialogs. The constructor creates every child control, wires its click handlers and ends by
 * selecting the "All" chat filter. Each frame, HealthOrb's BeforeDraw handler fills the orb from
 * the current user's HP and MP, taking animation frames from HPEffect and HPEffect2. Process
 * refreshes the text labels, and RefreshPvPButton matches the PvP button image and hint to the
 * user's PvP flag. The user is reached through MapObject.User, MapControl.User and
 * MainDialog.User, and the global Settings are shared with the rest of the client.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;


namespace Client.MirScenes.Dialogs
{
    public sealed class LeftMain : MirImageControl
    {
        #region Properties
        /// <summary>
        /// Static, so every LeftMain instance reads and writes the same MirObjects.MapObject.User
        /// rather than holding its own copy.
        /// </summary>
        public static  Client.MirObjects.UserObject User
        {
            get { return MirObjects.MapObject.User; }
            set { MirObjects.MapObject.User = value; }
        }
        /// <summary>
        /// Moves the sending label right by a fifth of its new width each time its size changes, so
        /// the shifts add up over repeated changes; senders that are not MirLabel are ignored.
        /// </summary>
        private void Label_SizeChanged(object sender, EventArgs e)
        {
            var label = sender as MirLabel;
            if (label == null) return;
            // Integer division: a label 52 pixels wide moves right by 10 pixels, not 10.4.
            label.Location = new Point(label.Location.X + label.Size.Width / 5, label.Location.Y);
        }
        #endregion

        public MirControl HealthOrb;
        public MirAnimatedControl HPEffect, MPEffect, HPEffect2;
        public MirLabel HealthLabel, ManaLabel, TopLabel, BottomLabel, MapNameLabel;
        public MirButton NormalButton, ShoutButton, PvPButton, BuffButton, WhisperButton, LoverButton, MentorButton, GroupButton, GuildButton, MapButton, BountyButton, ParagonButton;

        public LeftMain()
        {
            Index = 0;
            Library = Libraries.NewUI;
            DrawImage = true;
            Visible = true;

            // A looping, blended 20-frame animation starting at NewUI image 2583, at 100 ms per
            // frame, placed above and to the left of the panel's origin.
            GlowEffect = new MirAnimatedControl
            {
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(-8, -46),
                NotControl = true,
                Opacity = 1F,
                Loop = true,
                Animated = true,
                AnimationDelay = 100,
                Index = 2583,
                AnimationCount = 20,
                Visible = true,
                Blending = true
            };

            HealthLabel = new MirLabel
            {
                Font = new Font(Settings.FontName, 8F),
                AutoSize = true,
                Visible = true,
                Location = new Point(95, 193),
                Parent = this,
            };
            ManaLabel = new MirLabel
            {
                Font = new Font(Settings.FontName, 8F),
                AutoSize = true,
                Visible = true,
                Location = new Point(95, 206),
                Parent = this,
            };

            MapNameLabel = new MirLabel
            {
                Font = new Font(Settings.FontName, 8F),
                AutoSize = true,
                Visible = true,
                Location = new Point(66, 219),
                Parent = this
            };

            // TopLabel and BottomLabel start hidden, and Process clears their text on every call.
            TopLabel = new MirLabel
            {
                
                Size = new Size(85, 30),
                Visible = false,
                DrawFormat = TextFormatFlags.HorizontalCenter,
                Location = new Point(9, 20),
                Parent = this
            };

            BottomLabel = new MirLabel
            {

                Size = new Size(85, 30),
                Visible = false,
                DrawFormat = TextFormatFlags.HorizontalCenter,
                Location = new Point(9, 50),
                Parent = this
            };
            // HPEffect's current frame Index (0–14, bouncing back because of ReverseWhenFinish) is
            // added to a base image number in HealthOrb_BeforeDraw to pick the animated orb fill;
            // HPEffect2 does the same for the other orb styles with a slightly longer delay.
            HPEffect = new MirAnimatedControl
            {
                Loop = true,
                Animated = true,
                AnimationDelay = 155,
                Index = 0,
                ForceAnimate = true,
                Visible = true,
                FadeIn = true,
                AnimationCount = 15,
                ReverseWhenFinish = true
            };
            HPEffect2 = new MirAnimatedControl
            {
                Loop = true,
                Animated = true,
                AnimationDelay = 160,
                Index = 0,
                ForceAnimate = true,
                Visible = true,
                FadeIn = true,
                AnimationCount = 15,
                ReverseWhenFinish = true
            };




            // Has no image of its own; it supplies DisplayLocation and the BeforeDraw hook where
            // the orb fill is painted.
            HealthOrb = new MirControl
            {
                Parent = this,
                Visible = true,
                Location = new Point(9, 84),
                NotControl = true
            };
            HealthOrb.BeforeDraw += HealthOrb_BeforeDraw;


            PvPButton = new MirButton
            {
               
                Index = 678, PressedIndex = 678, Visible = false, HoverIndex = 678,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(139,150),
                ShowHintUp = true,
                Hint = "[Exp PK Disabled]\nClick to Enable (You can only enable every 6 hours!)"

            };
            // Branches on the current PvP state: enabled leads to a disable prompt, disabled leads
            // to a cooldown check and then an enable prompt.
            PvPButton.Click += (o, e) =>
            {
                if (MapControl.User.PvPExpSystemEnabled)
                {
                    var mb = new MirMessageBox(string.Format("** You are attempting to DISABLE the PK SYSTEM **\nWhen disabled you will no longer lose experience on death from pk\nYou will no longer have the PvP buff [2% ATK + DEF]\n** Are you sure you want to DISABLE PK SYSTEM? **"), MirMessageBoxButtons.YesNo, true);
                    // On Yes, the disable request is queued and the local flag is cleared at once,
                    // without waiting for a server reply, so the button updates straight away.
                    mb.YesButton.Click += (b, a) =>
                    {
                        Network.Enqueue(new DisablePvPExpSystem());
                        MapControl.User.PvPExpSystemEnabled = false;
                        RefreshPvPButton();
                    };
                    mb.Show();
                }
                else
                {
                    // Enabling is refused while the current time is before
                    // User.DateForNextPvPOptIn; the wait is reported in chat and no dialog is
                    // shown.
                    if(DateTime.Now < User.DateForNextPvPOptIn)
                    {
                        var TimeDiff = User.DateForNextPvPOptIn - DateTime.Now;
                        string Daswa = "";
                        // Anything over one hour is shown in hours, anything else in minutes, and
                        // "0.##" drops trailing zeros: 2.5 hours gives "2.5 Hour", while exactly 1
                        // hour gives "60 Minutes" and 45.333 minutes gives "45.33 Minutes".
                        if (TimeDiff.TotalHours > 1)
                        {
                            Daswa = TimeDiff.TotalHours.ToString("0.##") + " Hour";
                        }
                        else
                        {
                            Daswa = TimeDiff.TotalMinutes.ToString("0.##") + " Minutes";

                        }
                        GameScene.Scene.ChatDialog.ReceiveChat("You can't enable PvP System for another " + Daswa, ChatType.System);
                        return;
                    }
                    var mb = new MirMessageBox(string.Format("** Are you sure you want to ENABLE PK SYSTEM?? **\n-When enabled, you will lose 25% EXP when dieing in PK..\n to those lower level than you or up to 15 levels higher\n-The attacker will gain 20% of your EXP.\n-When enabled, you gain a PvP buff [2% ATK + DEF].\n-[Enable Cooldown: 6hours] - [7x PK gains per day]\n"), MirMessageBoxButtons.YesNo, true);
                    mb.YesButton.Click += (b, a) =>
                    {
                        Network.Enqueue(new EnablePvPExpSystem());
                        MapControl.User.PvPExpSystemEnabled = true;
                        // Sets the local cooldown six hours ahead, which is the value the check
                        // above compares against on the next click.
                        MapControl.User.DateForNextPvPOptIn = DateTime.Now.AddHours(6);
                        RefreshPvPButton();
                    };
                    mb.Show();
                }
            };



            ParagonButton = new MirButton
            {

                Index = 2399,
                PressedIndex = 2401,
                Visible = false,
                Movable = false,
                HoverIndex = 2400,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(150,108),
                  Hint = "Paragon"
                  };
            // Toggles ParagonDialogNew; opening it passes the user's Paragon data to Show and then
            // calls RefreshInterface so the dialog draws from that data.
            ParagonButton.Click += (o, e) => {
                if (!GameScene.Scene.ParagonDialogNew.Visible)
                {

                    GameScene.Scene.ParagonDialogNew.Show(MirObjects.MapObject.User.Paragon);
                    GameScene.Scene.ParagonDialogNew.RefreshInterface();
                }
                else GameScene.Scene.ParagonDialogNew.Hide();

                      };

            BuffButton = new MirButton
            {
               
                Index = 1891,
                PressedIndex = 1892,
                Visible = true,
                Movable = false,
                HoverIndex = 2580,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(42, 152),
                Hint = "World Map"
            };
            // Clicking toggles the visibility of GameScene.Scene.BuffSystem.
            BuffButton.Click += (o, e) => { if (!GameScene.Scene.BuffSystem.Visible) GameScene.Scene.BuffSystem.Show(); else GameScene.Scene.BuffSystem.Hide(); };

            // All three image indexes are the same, so hovering or pressing does not change how
            // this button looks.
            MapButton = new MirButton
            {
                Index = 2581,
                PressedIndex = 2581,
                Visible = true,
                Movable = false,
                HoverIndex = 2581,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(14, 219)
            };


            BountyButton = new MirButton
            {

                Index = 1891,
                PressedIndex = 1892,
                Visible = false,
                Movable = false,
                HoverIndex = 1891,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(18, 104),
                 Sound = SoundList.ButtonA,
                Hint = "Mount Information"

            };
            // Clicking toggles the visibility of GameScene.Scene.BountyShopDialog.
            BountyButton.Click += (o, e) => { if (!GameScene.Scene.BountyShopDialog.Visible) GameScene.Scene.BountyShopDialog.Show(); else GameScene.Scene.BountyShopDialog.Hide(); };


            #region NormalChatButton

            // Each chat button has an unpressed image Index and a PressedIndex one higher;
            // ToggleChatFilter writes the higher value into Index to mark the selected filter.
            NormalButton = new MirButton
            {
                Index = 70,
                PressedIndex = 71,
                Library = Libraries.Prguse4,
                Parent = this,
                Visible = true,
                Location = new Point(188,95),
                Sound = SoundList.ButtonA,
                Hint =  "All"
            };
            NormalButton.Click += (o, e) => ToggleChatFilter("All");

            ShoutButton = new MirButton
            {
                Index = 78,
                PressedIndex = 79,
                Visible = true,
                Library = Libraries.Prguse4,
                Parent = this,
                Location = new Point(188, 115),
                Sound = SoundList.ButtonA,
                Hint =  "Shout"
            };
            ShoutButton.Click += (o, e) =>
            {
                ToggleChatFilter("Shout");

            };

            WhisperButton = new MirButton
            {
                Index = 76,
                PressedIndex = 77,
                Library = Libraries.Prguse4,
                Visible = true,
                Parent = this,
                Location = new Point(188,135),
                Sound = SoundList.ButtonA,
                Hint =  "Whisper"
            };
            WhisperButton.Click += (o, e) => ToggleChatFilter("Whisper");

            GroupButton = new MirButton
            {
                Index = 74,
                PressedIndex = 75,
                Library = Libraries.Prguse4,
                Visible = true,
                Parent = this,
                Location = new Point(188,155),
                Sound = SoundList.ButtonA,
                Hint =  "Group"
            };
            GroupButton.Click += (o, e) => ToggleChatFilter("Group");

            GuildButton = new MirButton
            {
                Index = 72,
                PressedIndex = 73,
                Visible = true,
                Library = Libraries.Prguse4,
                Parent = this,
                Location = new Point(188, 175),
                Sound = SoundList.ButtonA,
                Hint =  "Guild"
            };
            GuildButton.Click += (o, e) =>
                {
                    // ShowGuildChat is flipped on every Guild click, even when Guild is already
                    // the selected filter, and before the filter is applied.
                    Settings.ShowGuildChat = !Settings.ShowGuildChat;
                    ToggleChatFilter("Guild");
                };

            #endregion

            // Starts with "All" selected; ChatDialog may not exist yet at this point, which is why
            // ToggleChatFilter checks it for null.
            ToggleChatFilter("All");

        }

        /// <summary>
        /// Sets image 679 for enabled and 678 for disabled, using the same index for normal and
        /// hover, and a matching hint.
        /// </summary>
        public void RefreshPvPButton()
        {
            // Returns quietly if it is called before the constructor has created PvPButton.
            if (PvPButton == null)
                return;
            if (MapControl.User.PvPExpSystemEnabled)
            {

                PvPButton.Index = 679;
                PvPButton.HoverIndex = 679;
                PvPButton.Hint = "[Exp PK Enabled]\nClick to Disable the system";
            }
            else
            {
                PvPButton.Index = 678;
                PvPButton.HoverIndex = 678;
                PvPButton.Hint = "[Exp PK Disabled]\nClick to Enable (You can only enable every 6 hours!)";
            }
        }

        /// <summary>
        /// Resets all five chat buttons to their unpressed images, then marks one and sets the chat
        /// prefix that matches it; an unrecognised filter name leaves every button unpressed and
        /// the prefix empty.
        /// </summary>
        public void ToggleChatFilter(string chatFilter)
        {
            NormalButton.Index = 70;
            ShoutButton.Index = 78;
            WhisperButton.Index = 76;
            GroupButton.Index = 74;
            GuildButton.Index = 72;
            if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "";

            switch (chatFilter)
            {
                case "All":
                    NormalButton.Index = 71;
                    if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "";
                    break;
                case "Shout":
                    ShoutButton.Index = 79;
                    if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "!";
                    break;
                case "Whisper":
                    WhisperButton.Index = 77;
                    if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "/";
                    break;
                case "Group":
                    GroupButton.Index = 75;
                    if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "!!";
                    break;
                case "Guild":
                    GuildButton.Index = 73;
                    if (GameScene.Scene.ChatDialog != null) GameScene.Scene.ChatDialog.ChatPrefix = "!~";
                    break;
            }
        }

        private void HealthOrb_BeforeDraw(object sender, EventArgs e)
        {
            // Draws nothing until both image libraries and the user are available.
            if (Libraries.Prguse3 == null) return;
            if (Libraries.NewUI == null) return;
            if (MainDialog.User == null) return;

            int x, y;

            // HP fill height on a 0–110 scale, skipping the division when at full HP: HP 50 of
            // MaxHP 200 gives 110*50/200 = 27.5, truncated to 27.
            if (MainDialog.User != null && (MainDialog.User.HP != MainDialog.User.MaxHP))
                x = (int)((110 * MainDialog.User.HP) / (float)MainDialog.User.MaxHP);
            else x = 110;

            // Clamps to 0–110 so HP above MaxHP or below zero cannot produce a fill outside the
            // orb image.
            if (x < 0) x = 0;
            if (x > 110) x = 110;
            // The source rectangle takes the bottom x rows of the orb image, starting at 110 − x,
            // and each draw's destination Y also subtracts x, so the fill rises from a fixed
            // bottom; for x = 27 the source starts at row 83 with height 27.
            Rectangle section = new Rectangle(0, 110 - x, 50, x),
                             section2 = new Rectangle(0, 110 - x, 55, x);

            // Horizontal offset of the fill inside the orb: 55 when ResolutionInt is above 800,
            // otherwise 50.
            y = Settings.ResolutionInt > 800 ? 55 : 50;

            // Animated orbs draw base image plus the effect's frame. Type 1 uses base 1862 with
            // HPEffect2 and the 50-wide section. Type 0 and any other value use base 1819 with
            // HPEffect and the 55-wide section2.
            if (Settings.AnimateOrb)
            {
                // Turns an Index of -1 into 0 so the frame number never falls below the base image
                // 1819.
                if (HPEffect.Index == -1) HPEffect.Index = 0;
                switch (Settings.AnimateType)
                {
                    case 1:
                        Libraries.NewUI.Draw(1862 + HPEffect2.Index, section, new Point(HealthOrb.DisplayLocation.X + y + 10, HealthOrb.DisplayLocation.Y + 155 - x), Color.White, 1F);
                        break;
                    case 0:
                    default:
                        Libraries.NewUI.Draw(1819 + HPEffect.Index, section2, new Point(HealthOrb.DisplayLocation.X + y + 10, HealthOrb.DisplayLocation.Y + 100 - x), Color.White, 1F);
                        break;


                }

            }
            else
            {
                // Without animation, the fixed image 1815 is cropped to the same height.
                Libraries.NewUI.Draw(1815, section,
                    new Point(HealthOrb.DisplayLocation.X + y + 10, HealthOrb.DisplayLocation.Y + 140 - x), Color.White, false);
            }
            // MP uses a 0–100 scale, while the clamp and the rectangles below still use 110: MP 30
            // of MaxMP 60 gives x = 50, so the source starts at row 60.
            if (MainDialog.User.MP != MainDialog.User.MaxMP)
                x = (int)((100 * MainDialog.User.MP) / (float)MainDialog.User.MaxMP);
            else x = 100;
            if (x < 0) x = 0;
            if (x > 110) x = 110;
            section = new Rectangle(5, 110 - x, 50, x);
            // section1 reads the right half of the image, from column 50; the type-1 and
            // non-animated paths use it, while the default animated path uses section, starting at
            // column 5.
            Rectangle section1 = new Rectangle(50, 110 - x, 50, x);
            if (Settings.AnimateOrb)
            {
                switch (Settings.AnimateType)
                {
                    case 1:
                        Libraries.NewUI.Draw(1862 + HPEffect2.Index, section1, new Point(HealthOrb.DisplayLocation.X + y + 60, HealthOrb.DisplayLocation.Y + 155 - x), Color.White, 1F);
                        break;
                    case 0:
                    default:
                        Libraries.NewUI.Draw(1838 + HPEffect2.Index, section, new Point(HealthOrb.DisplayLocation.X + y + 65, HealthOrb.DisplayLocation.Y + 100 - x), Color.White, 1F);
                        // The default animated style also draws image 1872 at a fixed offset from
                        // the orb, independent of the resolution offset y.
                        Libraries.NewUI.Draw(1872,
                           new Point(HealthOrb.DisplayLocation.X + 66, HealthOrb.DisplayLocation.Y - 10), Color.White, false);
                        break;

                }

            }
            else
            {
                Libraries.NewUI.Draw(1815, section1,
                    new Point(HealthOrb.DisplayLocation.X + y + 60, HealthOrb.DisplayLocation.Y + 100 - x), Color.White, false);
            }

        }

        /// <summary>
        /// Called to refresh the panel text. When HPView is set it shows bare "current/max"
        /// numbers; otherwise it adds "HP " and "MP " prefixes. The mana strings end in a trailing
        /// space.
        /// </summary>
        public void Process()
        {
            if (Settings.HPView)
            {
                HealthLabel.Text = string.Format("{0}/{1}", MainDialog.User.HP, MainDialog.User.MaxHP);
                ManaLabel.Text = string.Format("{0}/{1} ", MainDialog.User.MP, MainDialog.User.MaxMP);
               
                TopLabel.Text = string.Empty;
                BottomLabel.Text = string.Empty;
            }
            else
            {
                HealthLabel.Text = string.Format("HP {0}/{1}", MainDialog.User.HP, MainDialog.User.MaxHP);
                ManaLabel.Text = string.Format("MP {0}/{1} ", MainDialog.User.MP, MainDialog.User.MaxMP);
                
                TopLabel.Text = string.Empty;
                BottomLabel.Text = string.Empty;
                if (MirObjects.MapObject.User != null)
                {
                    
                    // With HPView off, both timers are pushed 1500 ms past CMain.Time on each
                    // call, so they keep moving forward for as long as Process keeps running.
                    MirObjects.MapObject.User.HealthTime = CMain.Time + 1500;
                    MirObjects.MapObject.User.ManaTime = CMain.Time + 1500;
                }
            }
            // MapNameLabel is left unchanged when no MapControl exists, and a null map title shows
            // as an empty label.
            var map = GameScene.Scene.MapControl;
            if (map == null)
                return;
            MapNameLabel.Text = map.Title ?? "";
        }
        public int Offset = 0;
        public long _nextOffSet = 0;

        /// <summary>
        /// Looping glow animation created in the constructor and parented to this panel.
        /// </summary>
        public MirAnimatedControl GlowEffect;
    }
}
