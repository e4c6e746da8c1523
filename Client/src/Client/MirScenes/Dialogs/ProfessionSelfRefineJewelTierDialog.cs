/*
 * Modal picker for the jewel self-refine tier, with Standard and Super buttons. A click queues
 * ProfessionSelfRefineSelectJewelTier with the chosen tier and then hides the panel. Show centers
 * the panel on the current screen size and brings it to the front.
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
    public sealed class ProfessionSelfRefineJewelTierDialog : MirImageControl
    {
        public MirButton StandardButton;
        public MirButton SuperButton;

        public ProfessionSelfRefineJewelTierDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;

            // Panel size follows the background image, with a 120x120 fallback when the library
            // reports a non-positive size, so button widths (Size.Width - 32) stay positive.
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
                Text = "Choose jewel tier",
            };

            // Buttons sit at y 24 and 48, and each sends its ProfessionSelfRefineJewelTier value
            // cast to a byte.
            StandardButton = CreateTierButton("Standard Jewel", 24, (byte)ProfessionSelfRefineJewelTier.Standard);
            SuperButton = CreateTierButton("Super Jewel", 48, (byte)ProfessionSelfRefineJewelTier.Super);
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

            // This picker has no trade mode, so the packet is always the self-refine tier
            // selection, queued before the panel hides.
            button.Click += (o, e) =>
            {
                Network.Enqueue(new ClientPackets.ProfessionSelfRefineSelectJewelTier { Tier = tier });
                Hide();
            };

            return button;
        }

        /// <summary>
        /// Declared with new, so it runs only when called through this type; it recenters from the
        /// current screen size on every call.
        /// </summary>
        public new void Show()
        {
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
            Visible = true;
            BringToFront();
        }

        /// <summary>
        /// Only hides the panel; the picker keeps no state to reset.
        /// </summary>
        public void Hide()
        {
            Visible = false;
        }
    }
}
