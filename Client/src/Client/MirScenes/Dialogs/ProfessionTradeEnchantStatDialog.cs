/*
 * Holds two modal pickers that center themselves on screen. The stat picker offers DC, MC and SC
 * and sends the choice as a trade or a self-refine selection, depending on a mode flag that
 * ShowSelfRefine sets and Hide clears. The tier picker offers Standard or Super enchant and always
 * sends a self-refine tier selection. Each button queues its packet with Network.Enqueue and then
 * hides its picker, so one click sends one choice.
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
    public sealed class ProfessionTradeEnchantStatDialog : MirImageControl
    {
        public MirButton DcButton;
        public MirButton McButton;
        public MirButton ScButton;
        /// <summary>
        /// True only between ShowSelfRefine and the next Hide, and read at click time to pick the
        /// packet type; a plain Show does not clear it.
        /// </summary>
        private bool _selfRefineMode;

        public ProfessionTradeEnchantStatDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;

            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(120, 120);

            var title = new MirLabel
            {
                Parent = this,
                Location = new Point(4, 8),
                Size = new Size(Size.Width - 8, 18),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
                Text = "Choose stat",
            };

            // Buttons stack 24 px apart and send the raw stat bytes 1, 2 and 3 as given here.
            DcButton = CreateStatButton("DC", 24, 1);
            McButton = CreateStatButton("MC", 48, 2);
            ScButton = CreateStatButton("SC", 72, 3);
        }

        private MirButton CreateStatButton(string text, int y, byte stat)
        {
            var button = new MirButton
            {
                Parent = this,
                Location = new Point(16, y),
                Size = new Size(Size.Width - 32, 18),
                Text = text,
                CenterText = true,
                Sound = SoundList.ButtonA,
            };

            // The packet type is chosen before Hide runs; since Hide clears _selfRefineMode,
            // hiding first would always send the trade packet.
            button.Click += (o, e) =>
            {
                if (_selfRefineMode)
                    Network.Enqueue(new ClientPackets.ProfessionSelfRefineSelectEnchantStat { Stat = stat });
                else
                    Network.Enqueue(new ClientPackets.ProfessionTradeSelectEnchantStat { Stat = stat });
                Hide();
            };

            return button;
        }

        /// <summary>
        /// The flag must be set before Show, which only positions and reveals the panel.
        /// </summary>
        public void ShowSelfRefine()
        {
            _selfRefineMode = true;
            Show();
        }

        /// <summary>
        /// Declared with new, so this version runs only when called through this type. It recenters
        /// from the current Settings screen size on every call and brings the picker to the front.
        /// </summary>
        public new void Show()
        {
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
            Visible = true;
            BringToFront();
        }

        /// <summary>
        /// Resets the mode so that a later plain Show sends trade selections.
        /// </summary>
        public void Hide()
        {
            _selfRefineMode = false;
            Visible = false;
        }
    }

    /// <summary>
    /// The enchant tier picker has no mode flag, so both buttons always send the self-refine tier
    /// packet.
    /// </summary>
    public sealed class ProfessionSelfRefineEnchantTierDialog : MirImageControl
    {
        public MirButton StandardButton;
        public MirButton SuperButton;

        public ProfessionSelfRefineEnchantTierDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;

            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(120, 120);

            var title = new MirLabel
            {
                Parent = this,
                Location = new Point(4, 8),
                Size = new Size(Size.Width - 8, 18),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
                Text = "Choose enchant tier",
            };

            // Each button sends its ProfessionSelfRefineEnchantTier value cast to a byte.
            StandardButton = CreateTierButton("Standard Enchant", 24, (byte)ProfessionSelfRefineEnchantTier.Standard);
            SuperButton = CreateTierButton("Super Enchant", 48, (byte)ProfessionSelfRefineEnchantTier.Super);
        }

        private MirButton CreateTierButton(string text, int y, byte tier)
        {
            var button = new MirButton
            {
                Parent = this,
                Location = new Point(16, y),
                Size = new Size(Size.Width - 32, 18),
                Text = text,
                CenterText = true,
                Sound = SoundList.ButtonA,
            };

            button.Click += (o, e) =>
            {
                Network.Enqueue(new ClientPackets.ProfessionSelfRefineSelectEnchantTier { Tier = tier });
                Hide();
            };

            return button;
        }

        /// <summary>
        /// Recenters on the current screen size each time it is shown.
        /// </summary>
        public new void Show()
        {
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
            Visible = true;
            BringToFront();
        }

        public void Hide()
        {
            Visible = false;
        }
    }
}
