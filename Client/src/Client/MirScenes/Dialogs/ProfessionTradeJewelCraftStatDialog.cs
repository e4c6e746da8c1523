/*
 * Modal jewelcraft stat picker whose buttons depend on the item category: the armor group offers
 * DC, MC and SC, and stones offer Accuracy, Agility and Storm. ShowForCategory chooses the visible
 * group and title and centers the panel, leaving it hidden for any other category. A mode flag set
 * by ShowSelfRefineForCategory and cleared by Show and Hide decides whether a click sends a
 * self-refine or a trade stat selection. After the click the picker hides itself.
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
    public sealed class ProfessionTradeJewelCraftStatDialog : MirImageControl
    {
        private readonly MirButton _dcButton;
        private readonly MirButton _mcButton;
        private readonly MirButton _scButton;
        private readonly MirButton _accuracyButton;
        private readonly MirButton _agilityButton;
        private readonly MirButton _stormButton;
        private readonly MirLabel _title;
        private bool _selfRefineMode;

        public ProfessionTradeJewelCraftStatDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = false;
            Modal = true;
            Sort = true;

            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(120, 120);

            _title = new MirLabel
            {
                Parent = this,
                Location = new Point(4, 8),
                Size = new Size(Size.Width - 8, 18),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
                Text = "Choose stat",
            };

            // The two groups share the rows at y 24, 48 and 72; ShowForCategory shows at most one
            // group, so they never overlap on screen.
            _dcButton = CreateStatButton("DC", 24, (byte)JewelCraftStat.DC);
            _mcButton = CreateStatButton("MC", 48, (byte)JewelCraftStat.MC);
            _scButton = CreateStatButton("SC", 72, (byte)JewelCraftStat.SC);
            _accuracyButton = CreateStatButton("Accuracy", 24, (byte)JewelCraftStat.Accuracy);
            _agilityButton = CreateStatButton("Agility", 48, (byte)JewelCraftStat.Agility);
            _stormButton = CreateStatButton("Storm", 72, (byte)JewelCraftStat.Storm);
        }

        /// <summary>
        /// Buttons start hidden until ShowForCategory picks a group; each sends its JewelCraftStat
        /// value as a byte.
        /// </summary>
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
                Visible = false,
            };

            // The packet is chosen before Hide runs, because Hide resets _selfRefineMode.
            button.Click += (o, e) =>
            {
                if (_selfRefineMode)
                    Network.Enqueue(new ClientPackets.ProfessionSelfRefineSelectJewelCraftStat { Stat = stat });
                else
                    Network.Enqueue(new ClientPackets.ProfessionTradeSelectJewelCraftStat { Stat = stat });
                Hide();
            };

            return button;
        }

        public void ShowForCategory(JewelCraftItemCategory category)
        {
            bool showArmor = category == JewelCraftItemCategory.ArmorGroup;
            bool showStone = category == JewelCraftItemCategory.Stone;
            // For any other category the title falls back to "Choose stat", all six buttons are
            // hidden and the panel stays invisible.
            _title.Text = showArmor ? "Choose DC, MC, or SC" : showStone ? "Choose Accuracy, Agility, or Storm" : "Choose stat";
            _dcButton.Visible = showArmor;
            _mcButton.Visible = showArmor;
            _scButton.Visible = showArmor;
            _accuracyButton.Visible = showStone;
            _agilityButton.Visible = showStone;
            _stormButton.Visible = showStone;

            Location = new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
            // Visibility follows the category, so BringToFront is called only when a group is
            // shown.
            Visible = showArmor || showStone;
            if (Visible)
                BringToFront();
        }

        /// <summary>
        /// Sets the flag first; ShowForCategory itself never changes it.
        /// </summary>
        public void ShowSelfRefineForCategory(JewelCraftItemCategory category)
        {
            _selfRefineMode = true;
            ShowForCategory(category);
            if (!Visible)
                _selfRefineMode = false;
        }

        /// <summary>
        /// A plain Show means a trade selection for the armor group, so it clears the flag before
        /// showing.
        /// </summary>
        public new void Show()
        {
            _selfRefineMode = false;
            ShowForCategory(JewelCraftItemCategory.ArmorGroup);
        }

        public void Hide()
        {
            _selfRefineMode = false;
            Visible = false;
        }
    }
}
