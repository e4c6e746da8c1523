/*
 * Builds the toolbar that sits under the chat window and wires each button to a game action:
 * toggling the big map, group, guild and options dialogs, sending a trade request, logging out or
 * quitting. The emoji button's enabled state, grey look and hint all follow the user's claimed
 * Ascension milestones. The constructor sets up that state once. RefreshEmojiButtonState can be
 * called again later to resync it, and the click handler checks the unlock again before opening
 * the picker.
 */
using System;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using C = ClientPackets;


namespace Client.MirScenes.Dialogs
{
    public sealed class ChatControlBar : MirImageControl
    {
        public MirButton ParagonButton, SizeButton, BigMapButton, TradeButton, WhisperButton, LoverButton, MentorButton, GroupButton, GuildButton, EmojiButton, LogOutButton, ExitButton, SettingsButton;
        
        public ChatControlBar()
        {
            // The wide-chat setting picks which bar image is used. Size.Width is read only after
            // Index and Library are assigned.
            Index = Settings.WideChat ? 11 : 10;
            Library = Libraries.NewUI;
            // Centres the bar, shifts it 100 px right and puts it 80 px above the bottom; e.g. a
            // 1024-wide screen and a 600-wide bar give X = 212 + 100 = 312.
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2 + 100, Settings.ScreenHeight - 80);
            DrawImage = true;

            // Starts hidden, so its handler runs only if something else makes it visible.
            SizeButton = new MirButton
            {
                Index = 57,
                HoverIndex = 58,
                PressedIndex = 59,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(355, 1),
                Visible = false,
                Sound = SoundList.ButtonA,
                Hint = "Size",
            };

            SizeButton.Click += (o, e) =>
            {
                GameScene.Scene.ChatDialog.ChangeSize(true);
                // After the chat resizes, the bar is moved to sit 20 px above the chat's new
                // display top, keeping its X.
                Location = new Point(Location.X, GameScene.Scene.ChatDialog.DisplayRectangle.Top - 20);
            };

            BigMapButton = new MirButton
            {
                Index = 1530,
                HoverIndex = 1533,
                PressedIndex = 1535,
                Library = Libraries.NewUI,
                Parent = this,
                Visible = true,
                Location = new Point(5, 1),
                Sound = SoundList.ButtonA,
                Hint = "Bigmap (" + CMain.InputKeys.GetKey(KeybindOptions.Bigmap) + ")"
            };
            
            BigMapButton.Click += (o, e) =>
            {
                GameScene.Scene.BigMapDialog.Toggle();
            };


            TradeButton = new MirButton
            {
                Index = 1539,
                HoverIndex = 1540,
                PressedIndex = 1541,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(40, 1),
                Hint = "Trade (" + CMain.InputKeys.GetKey(KeybindOptions.Trade) + ")"
            };
            TradeButton.Click += (o, e) =>
            {
                // Sends a trade request packet with no arguments and changes nothing locally.
                Network.Enqueue(new C.TradeRequest());
            };
            
            GroupButton = new MirButton
            {
                Index = 1545,
                HoverIndex = 1546,
                PressedIndex = 1547,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(75, 1),
                Hint = "Group (" + CMain.InputKeys.GetKey(KeybindOptions.Group) + ")"
            };
            GroupButton.Click += (o, e) =>
            {
                // Toggles the dialog: hides it when visible, otherwise shows it.
                if (GameScene.Scene.GroupDialog.Visible) GameScene.Scene.GroupDialog.Hide();
                else GameScene.Scene.GroupDialog.Show();
            };
            
            GuildButton = new MirButton
            {
                Index = 1542,
                HoverIndex = 1543,
                PressedIndex = 1544,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(110, 1),
                Hint = "Guild (" + CMain.InputKeys.GetKey(KeybindOptions.Guilds) + ")"
            };
            GuildButton.Click += (o, e) =>
            {
                if (GameScene.Scene.GuildDialog.Visible) GameScene.Scene.GuildDialog.Hide();
                else GameScene.Scene.GuildDialog.Show();
            };
            
            SettingsButton = new MirButton
            {
                Index = 1904,
                HoverIndex = 1902,
                PressedIndex = 1903,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(145, 1),
                Hint = "Settings (" + CMain.InputKeys.GetKey(KeybindOptions.Options) + ")"
            };
            
            SettingsButton.Click += (o, e) =>
            {
                if (!GameScene.Scene.OptionDialog.Visible) GameScene.Scene.OptionDialog.Show();
                else GameScene.Scene.OptionDialog.Hide();
            };

            // Created disabled with the locked hint; RefreshEmojiButtonState below sets its real
            // state.
            EmojiButton = new MirButton
            {
                Index = 1554,
                HoverIndex = 1555,
                PressedIndex = 1556,
                Visible = true,
                Enabled = false,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(180, 1),
                Sound = SoundList.ButtonA,
                Hint = "Emojis (Ascension level 100 milestone required)"
            };

            EmojiButton.Click += (o, e) =>
            {
                // Re-checks the unlock when clicked; with no user object the claimed count is
                // treated as 0, which goes through the same unlock check.
                bool unlocked = AscensionMilestoneInfo.HasEmojiChatUnlocked(MapObject.User?.AscensionMilestonesClaimed ?? 0);
                if (!unlocked)
                {
                    // A locked click only posts a system chat line and does not open the picker.
                    GameScene.Scene.ChatDialog.ReceiveChat("You must claim the Ascension level 100 milestone to use emojis.", ChatType.System);
                }
                else
                {
                    GameScene.Scene.EmojiPickerDialog.Toggle();
                }
            };

            // Must run after EmojiButton is assigned, or the null guard makes it return without
            // doing anything.
            RefreshEmojiButtonState();

            LogOutButton = new MirButton
            {
                Index = 1531,
                HoverIndex = 1532,
                PressedIndex = 1534,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(Size.Width - 75, 1),
                Hint = "LogOut ( Alt + " + CMain.InputKeys.GetKey(KeybindOptions.Logout) + ")"
            };
            LogOutButton.Click += (o, e) =>
            {
                GameScene.Scene.LogOut();
            };

            ExitButton = new MirButton
            {
                Index = 1536,
                HoverIndex = 1537,
                PressedIndex = 1538,
                Visible = true,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(Size.Width - 40, 1),
                Hint = "Exit ( Alt + " + CMain.InputKeys.GetKey(KeybindOptions.Exit) + ")"
            };
            ExitButton.Click += (o, e) =>
            {
                GameScene.Scene.QuitGame();
            };
		}

        public void Show()
        {
        }

        public void Hide()
        {
            // Only hides the bar.
            Visible = false;
        }

        /// <summary>
        /// Reads the user's claimed milestones and sets the emoji button's enabled flag, greyscale
        /// and hint from the same unlock check.
        /// </summary>
        public void RefreshEmojiButtonState()
        {
            // Returns without change if the button has not been created yet.
            if (EmojiButton == null) return;

            bool unlocked = AscensionMilestoneInfo.HasEmojiChatUnlocked(MapObject.User?.AscensionMilestonesClaimed ?? 0);
            EmojiButton.Enabled = unlocked;
            // Greyscale is always the opposite of Enabled, so a locked button looks disabled.
            EmojiButton.GrayScale = !unlocked;
            EmojiButton.Hint = unlocked ? "Emojis" : "Emojis (Ascension level 100 milestone required)";
        }
    }
}
