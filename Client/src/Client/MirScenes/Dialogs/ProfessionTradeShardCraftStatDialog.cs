/*
 * A modal, centred picker whose three buttons send stat code 1, 2 or 3 to the server as one of two
 * packet types, then hide the dialog. A mode flag picks the packet type: ShowSelfRefine sets it,
 * while Show and Hide clear it. The dialog should be opened through one of these two methods so
 * that the flag matches the action.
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
    public sealed class ProfessionTradeShardCraftStatDialog : MirImageControl
    {
        public MirButton DcButton,
            McButton,
            ScButton;

        /// <summary>
        /// When true, clicks send the self-refine packet; otherwise they send the trade packet.
        /// </summary>
        private bool _selfRefineMode;

        public ProfessionTradeShardCraftStatDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;
            Size = Libraries.Prguse.GetSize(Index);

            // Falls back to 120 by 120 when the library gives no usable size, so the buttons
            // (width Size.Width - 32, here 88) keep a positive width.
            if (Size.Width <= 0 || Size.Height <= 0) Size = new Size(120, 120);

            MirLabel title = new MirLabel
            {
                Parent = this,
                Location = new Point(4, 8),
                Size = new Size(Size.Width - 8, 18),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
                Text = "Choose DC, MC, or SC"
            };

            DcButton = CreateStatButton("DC", 24, 1);
            McButton = CreateStatButton("MC", 48, 2);
            ScButton = CreateStatButton("SC", 72, 3);
        }

        /// <summary>
        /// Places the button at the given y, inset 16 pixels on each side, and captures its stat
        /// byte for the click handler.
        /// </summary>
        private MirButton CreateStatButton(string text, int y, byte stat)
        {
            MirButton button = new MirButton
            {
                Parent = this,
                Location = new Point(16, y),
                Size = new Size(Size.Width - 32, 18),
                Text = text,
                CenterText = true,
                Sound = SoundList.ButtonA
            };

            button.Click += (o, e) =>
            {
                // The flag is read at click time, so the same three buttons serve both modes.
                if (_selfRefineMode)
                    Network.Enqueue(new ProfessionSelfRefineSelectShardCraftStat { Stat = stat });
                else
                    Network.Enqueue(new ProfessionTradeSelectShardCraftStat { Stat = stat });
                // Hide also clears the mode flag, so the dialog returns to trade mode unless it is
                // reopened with ShowSelfRefine.
                Hide();
            };

            return button;
        }

        public void ShowSelfRefine()
        {
            _selfRefineMode = true;

            // Centres on the screen; for example, an 800-wide screen and a 120-wide dialog give x
            // = 340.
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);

            Visible = true;
            BringToFront();
        }

        public void Show()
        {
            _selfRefineMode = false;

            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);

            Visible = true;
            BringToFront();
        }

        public void Hide()
        {
            _selfRefineMode = false;
            Visible = false;
        }
    }
}
