/*
 * Four screen panels for the instance flow: a queue status bar, a respawn countdown, a prompt to
 * leave an ended instance and a prompt to enter a ready instance. Each panel is shown and hidden
 * through its own Show and Hide, which only toggle Visible plus a little per-panel state.
 * Countdown and status text arrive as ready-made strings through UpdateText. Button handlers queue
 * server packets (CancelPlayerQueue, StartNowInstance, LeaveInstance, EnterInstance) and, for the
 * two prompts, stamp a timer on the user object with the current time. Several labels and icons
 * open the shared instance finder dialog when clicked.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Queue status bar. It says "Finding Instance" until UpdateText reports a found instance,
    /// which also reveals the cancel button. AllowForceStart reveals a start-now button.
    /// </summary>
    public class QueueDialog : MirImageControl
    {
        public MirLabel TextLabel1;
        MirImageControl _icon;
        MirAnimatedControl _iconbtn;

        MirButton _cancelQueuebtn;
        public MirButton _startNowBtn;

        /// <summary>
        /// True once start-now has been clicked. Show (on becoming visible) and Hide both set it
        /// back to false.
        /// </summary>
        public bool IsStartNowTriggered = false;


        public QueueDialog()
        {
            Index = 1423;
            Library = Libraries.Prguse;
            Movable = true;
            Sort = false;

            // Horizontally centred. For example, on a 1024-wide screen a 300-wide panel gets X =
            // 512 - 150 = 362.
            Location = new Point(Settings.ScreenWidth / 2 - Size.Width / 2, Settings.ScreenHeight / 6 - Size.Height * 4 + 10);

            TextLabel1 = new MirLabel
            {
                Text = "Finding Instance....",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(-140, -6),
                Size = new Size(560, 40),
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            // The label and the animated icon both open the instance finder.
            TextLabel1.Click += (o, e) =>
            {
                GameScene.Scene.InstanceFinderDialog.Show();
            };
            _iconbtn = new MirAnimatedControl
            {
                Animated = true,
                AnimationCount = 7,
                AnimationDelay = 300,
                Index = 960,
                Library = Libraries.Prguse2,
                Loop = true,
                Parent = this,
                UseOffSet = true,
                Location = new Point(-15, -10)

            };

             // Hidden until UpdateText runs, so the user can only cancel once an instance has been
             // found.
             _cancelQueuebtn = new MirButton
            {
                Index = 121,
                HoverIndex = 122,
                PressedIndex = 123,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(275, 7),
                Hint = "Cancel Queue",
                Sound = SoundList.ButtonA,
                Visible = false
            };

            // Only asks the server to cancel. The panel is not hidden here.
            _cancelQueuebtn.Click += (o, e) =>
            {
                Network.Enqueue(new CancelPlayerQueue { PlayerIndex = GameScene.User.Id });
            };

            _startNowBtn = new MirButton
            {
                Index = 396,
                HoverIndex = 396,
                PressedIndex = 397,
                Library = Libraries.Prguse,
                Parent = this,
                Location = new Point(250, 10),
                Hint = "Start Now",
                Sound = SoundList.ButtonA,
                Visible = false
            };

            // The button is disabled and switched to its pressed image before the request is
            // queued, so repeated clicks cannot send it again until AllowForceStart re-enables it.
            _startNowBtn.Click += (o, e) =>
            {
                _startNowBtn.Enabled = false;
                _startNowBtn.Index = 397;
                IsStartNowTriggered = true;
                Network.Enqueue(new StartNowInstance { PlayerIndex = GameScene.User.Id });
            };

            _iconbtn.Click += (o, e) =>
            {
                GameScene.Scene.InstanceFinderDialog.Show();
            };

        }


        /// <summary>
        /// Re-enables the start-now button and restores its normal image, undoing the click
        /// handler's changes.
        /// </summary>
        public void AllowForceStart()
        {
            _startNowBtn.Enabled = true;
            _startNowBtn.Visible = true;
            _startNowBtn.Index = 396;
        }

        /// <summary>
        /// The flag is only cleared when the panel actually becomes visible. A second Show while it
        /// is open keeps the flag.
        /// </summary>
        public void Show()
        {
            if (Visible) return;
            Visible = true;
            IsStartNowTriggered = false;
        }

        public void ResetText()
        {
            TextLabel1.Text = $"Finding Instance....";
        }

        /// <summary>
        /// Both counts are inserted exactly as given, for example "Remaining Players 2/5".
        /// </summary>
        public void UpdateText(string remainingPlayers, string totalPlayers)
        {
            TextLabel1.Text = $"Instance Found, Remaining Players {remainingPlayers}/{totalPlayers}";
            _cancelQueuebtn.Visible = true;
        }

        /// <summary>
        /// Unlike Show, Hide always resets both buttons and the flag, even if the panel is already
        /// hidden.
        /// </summary>
        public void Hide()
        {
            Visible = false;
            _cancelQueuebtn.Visible = false;
            _startNowBtn.Visible = false;
            IsStartNowTriggered = false;
        }
    }

    /// <summary>
    /// Respawn countdown bar. It uses the same background image as the queue bar, and clicking its
    /// label or icon opens the instance finder.
    /// </summary>
    public class RespawnTimeDialog : MirImageControl
    {
        public MirLabel TextLabel1;
        MirImageControl _icon;
        MirButton _iconbtn;

        public RespawnTimeDialog()
        {
            Index = 1423;
            Library = Libraries.Prguse;
            Movable = true;
            Sort = false;

            // Uses 2 × Height instead of 4 × Height - 10. With equal heights, this bar sits 2 ×
            // Height - 10 px lower than the queue bar.
            Location = new Point(Settings.ScreenWidth / 2 - Size.Width / 2, Settings.ScreenHeight / 6 - Size.Height * 2);

            TextLabel1 = new MirLabel
            {
                Text = "Respawning in",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(-120, -6),
                Size = new Size(560, 40),
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            TextLabel1.Click += (o, e) =>
            {
                GameScene.Scene.InstanceFinderDialog.Show();
            };

            // Clickable overlay button (300 × 40) placed over the bar to act as the click target.
            _iconbtn = new MirButton
            {
                Library = Libraries.Prguse,
                Visible = true,
                Index = 1379,
                HoverIndex = 1379,
                PressedIndex = 1379,
                Location = new Point(-2, 0),
                NotControl = false,
                Parent = this,
                Size = new Size(300, 40)
            };

            _iconbtn.Click += (o, e) =>
            {
                GameScene.Scene.InstanceFinderDialog.Show();
            };
        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        public void ResetText()
        {
            TextLabel1.Text = "Respawning in";
        }

        /// <summary>
        /// The countdown string is appended verbatim after "Respawning in".
        /// </summary>
        public void UpdateText(string respawningIn)
        {
            TextLabel1.Text = $"Respawning in {respawningIn}";
        }

        public void Hide()
        {
            Visible = false;
        }
    }


    /// <summary>
    /// Prompt shown when an instance ends. It asks whether to return to the previous location and
    /// shows a countdown in TextLabel2.
    /// </summary>
    public class ExistInstanceDialog : MirImageControl
    {
        public MirLabel TextLabel0;
        public MirLabel TextLabel1;
        public MirLabel TextLabel2;
        MirImageControl _icon;
        MirButton _yesBtn;
        MirButton _noBtn;

        public ExistInstanceDialog()
        {
            Index = 80;
            Library = Libraries.Prguse4;
            Movable = true;
            Sort = false;


            Location = new Point(Center.X, Center.Y + 160);

            TextLabel0 = new MirLabel
            {
                Text = "Instance has ended.",
                Font = new Font(Settings.FontName, 9F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(120, 20),
                AutoSize = true,
                ForeColour = Color.White,
                OutLineColour = Color.Black
            };

            TextLabel1 = new MirLabel
            {
                Text = "Do you wish to get teleported to your previous location?",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(40, 50),
                AutoSize = true,
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            TextLabel2 = new MirLabel
            {
                Text = "Remaining Time ",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(80, 70),
                AutoSize = true,
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            _yesBtn = new MirButton
            {
                Library = Libraries.Prguse3,
                Index = 579,
                PressedIndex = 580,
                Parent = this,
                Location = new Point(90, 120)
            };

            // Yes asks the server to leave the instance. Both answers stamp ExitInstanceTimer with
            // the current time and hide the prompt.
            _yesBtn.Click += (o, e) =>
            {
                Network.Enqueue(new LeaveInstance());
                MapControl.User.ExitInstanceTimer = DateTime.Now;
                Hide();
            };

            _noBtn = new MirButton
            {
                Library = Libraries.Prguse3,
                Index = 583,
                PressedIndex = 584,
                Parent = this,
                Location = new Point(190, 120)
            };

            // No sends nothing. It only records the time on ExitInstanceTimer.
            _noBtn.Click += (o, e) =>
            {
                MapControl.User.ExitInstanceTimer = DateTime.Now;
                Hide();
            };

        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        public void ResetText()
        {
            TextLabel2.Text = "Remaining Time ";
        }

        public void UpdateText(string respawningIn)
        {
            TextLabel2.Text = $"Remaining Time {respawningIn}";
        }

        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Prompt shown when an instance is ready. Its title can be renamed through UpdateInstanceName,
    /// and it shows a countdown in TextLabel2.
    /// </summary>
    public class EnterInstanceDialog : MirImageControl
    {
        public MirLabel TextLabel0;
        public MirLabel TextLabel1;
        public MirLabel TextLabel2;
        MirImageControl _icon;
        MirButton _yesBtn;
        MirButton _noBtn;

        public EnterInstanceDialog()
        {
            Index = 80;
            Library = Libraries.Prguse4;
            Movable = true;
            Sort = false;


            Location = new Point(Center.X, Center.Y + 160);

            TextLabel0 = new MirLabel
            {
                Text = "Instance is ready",
                Font = new Font(Settings.FontName, 9F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(60, 20),
                AutoSize = true,
                ForeColour = Color.White,
                OutLineColour = Color.Black
            };

            TextLabel1 = new MirLabel
            {
                Text = "Please confirm to get teleported to the instance",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(70, 50),
                AutoSize = true,
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            TextLabel2 = new MirLabel
            {
                Text = "Remaining Time ",
                Font = new Font(Settings.FontName, 8F),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Location = new Point(100, 70),
                AutoSize = true,
                ForeColour = Color.Yellow,
                OutLineColour = Color.Black
            };

            _yesBtn = new MirButton
            {
                Library = Libraries.Prguse3,
                Index = 579,
                PressedIndex = 580,
                Parent = this,
                Location = new Point(90, 120)
            };

            // Yes queues EnterInstance. Both answers stamp EnterInstanceTimer with the current
            // time and hide the prompt.
            _yesBtn.Click += (o, e) =>
            {
                Network.Enqueue(new EnterInstance());
                MapControl.User.EnterInstanceTimer = DateTime.Now;
                Hide();
            };

            _noBtn = new MirButton
            {
                Library = Libraries.Prguse3,
                Index = 583,
                PressedIndex = 584,
                Parent = this,
                Location = new Point(190, 120)
            };

            // No sends nothing. It only records the time on EnterInstanceTimer.
            _noBtn.Click += (o, e) =>
            {
                MapControl.User.EnterInstanceTimer = DateTime.Now;
                Hide();
            };

        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        public void UpdateText(string respawningIn)
        {
            TextLabel2.Text = $"Remaining Time {respawningIn}";

        }

        /// <summary>
        /// Puts the instance name into the title and moves it right by one pixel per character, up
        /// to a limit.
        /// </summary>
        public void UpdateInstanceName(string instanceName)
        {
            TextLabel0.Text = $"{instanceName} instance is ready";
            // X = min(150, 60 + length). For example, "Arena instance is ready" has 23 characters,
            // so X is 83. Titles of 90 or more characters are capped at 150.
            TextLabel0.Location = new Point(Math.Min(150, 60 + TextLabel0.Text.Length), TextLabel0.Location.Y);

            
        }

        public void Hide()
        {
            Visible = false;
        }
    }
}
