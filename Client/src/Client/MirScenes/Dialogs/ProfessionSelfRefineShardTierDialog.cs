/*
 * Modal picker for the shard self-refine tier, offering a Crafters tier and a Super tier. Clicking
 * either button queues ProfessionSelfRefineSelectShardTier with that tier and hides the panel.
 * Show centers the panel on the current screen size and raises it above its siblings.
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
    public sealed class ProfessionSelfRefineShardTierDialog : MirImageControl
    {
        public MirButton CraftersButton;
        public MirButton SuperButton;

        public ProfessionSelfRefineShardTierDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;

            Size = Libraries.Prguse.GetSize(Index);
            // The 120x120 fallback applies when the library reports a non-positive image size,
            // keeping the title and button widths derived from Size.Width positive.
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
                Text = "Choose shard tier",
            };

            // Buttons sit at y 24 and 48, and each sends its ProfessionSelfRefineShardTier value
            // cast to a byte.
            CraftersButton = CreateTierButton("Crafters Shard", 24, (byte)ProfessionSelfRefineShardTier.Crafters);
            SuperButton = CreateTierButton("SuperShard", 48, (byte)ProfessionSelfRefineShardTier.Super);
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
                // There is no trade mode, so the packet is always the self-refine shard tier
                // selection, queued before the panel hides.
                Network.Enqueue(new ClientPackets.ProfessionSelfRefineSelectShardTier { Tier = tier });
                Hide();
            };

            return button;
        }

        /// <summary>
        /// Declared with new, so this centering version runs only when called through this type,
        /// not through a MirImageControl reference.
        /// </summary>
        public new void Show()
        {
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
            Visible = true;
            BringToFront();
        }

        /// <summary>
        /// Only clears Visible; the tier choice has already been sent by the button click.
        /// </summary>
        public void Hide()
        {
            Visible = false;
        }
    }
}
