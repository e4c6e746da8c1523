/*
 * Shows a modal, movable dialog with one buy button and one caption for each entry in
 * GameGoldPackages.All, plus a close button. Clicking a pack builds a purchase address from the
 * configured base, the pack number and the account ID, then hands it to the operating system to
 * open. A missing login and launch errors are reported through MirMessageBox.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public sealed class BuyGameGoldDialog : MirImageControl
    {
        public MirLabel TitleLabel;
        public MirButton[] PackButtons;
        public MirLabel[] PackLabels;
        public MirButton CloseButton;

        public BuyGameGoldDialog()
        {
            //default settings
            Index = 360;
            Library = Libraries.Prguse;
            Movable = true;
            Sort = true;
            Modal = true;
            Size = new Size(280, 260);
            Location = Center;

            TitleLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(20, 18),
                Size = new Size(Math.Max(220, Size.Width - 40), 24),
                Text = "Buy GameGold",
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                ForeColour = Color.Yellow,
                NotControl = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Both arrays are sized to the package count, so button i and label i describe the
            // same package.
            PackButtons = new MirButton[GameGoldPackages.All.Length];
            PackLabels = new MirLabel[GameGoldPackages.All.Length];

            for (int i = 0; i < GameGoldPackages.All.Length; i++)
            {
                GameGoldPackage pkg = GameGoldPackages.All[i];
                // Each click handler captures this per-iteration copy, so every button opens its
                // own pack.
                int capturedPack = pkg.Pack;
                // Rows start at y 55 and step by 42: the third package (i = 2) sits at y 139, and
                // its label 6 pixels lower.
                int packY = 55 + (i * 42);

                PackButtons[i] = new MirButton
                {
                    Index = 101,
                    HoverIndex = 102,
                    PressedIndex = 103,
                    Library = Libraries.Title,
                    Parent = this,
                    Location = new Point(40, packY),
                    Sound = SoundList.ButtonA,
                    Hint = string.Format("Pay £{0} for {1} GameGold", pkg.Pounds, pkg.GameGold)
                };
                PackButtons[i].Click += (o, a) => OpenBuyPage(capturedPack);

                PackLabels[i] = new MirLabel
                {
                    Parent = this,
                    Location = new Point(55, packY + 6),
                    Size = new Size(220, 20),
                    Text = string.Format("£{0}  —  {1} GameGold", pkg.Pounds, pkg.GameGold),
                    Font = new Font(Settings.FontName, 9F),
                    ForeColour = Color.White,
                    NotControl = true
                };
            }

            CloseButton = new MirButton
            {
                Index = 360,
                HoverIndex = 361,
                PressedIndex = 362,
                Library = Libraries.Prguse2,
                Parent = this,
                Location = new Point(Math.Max(8, Size.Width - 28), 6),
                Sound = SoundList.ButtonA,
                Hint = "Close"
            };
            CloseButton.Click += (o, a) => Hide();
        }

        public void Show()
        {
            // Recentres on every show, so a window that was dragged away reopens in the middle.
            Location = Center;
            Visible = true;
            BringToFront();
        }

        public void Hide()
        {
            Visible = false;
        }

        // opens the web page in the system browser
        private static void OpenBuyPage(int pack)
        {
            // A null account becomes empty, so one whitespace check covers both cases.
            string account = Settings.AccountID ?? string.Empty;
            if (string.IsNullOrWhiteSpace(account))
            {
                MirMessageBox.Show("No account is logged in.", false);
                return;
            }

            // Trailing slashes are removed so that joining with "/buy" never gives a double slash.
            string baseUrl = (Settings.BuyGameGoldBaseUrl ?? string.Empty).Trim().TrimEnd('/');
            // A blank setting falls back to the built-in default base.
            if (string.IsNullOrEmpty(baseUrl)) baseUrl = "https://gameshop.example";

            // The account ID is escaped so spaces or '&' cannot break the query string.
            string url = string.Format("{0}/buy?pack={1}&account={2}",
                baseUrl, pack, Uri.EscapeDataString(account));

            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                // Launch failures are shown with their message rather than escaping the click
                // handler.
                MirMessageBox.Show("Could not open the buy page.\n" + ex.Message, false);
            }
        }
    }
}
