/*
 * Help page, hidden at first, with two fixed column headings. LoadKeyBinds adds one row per entry
 * in Shortcuts, with the key in yellow and its description in white. Shortcuts starts empty and is
 * protected, so the rows come from whatever the list holds when LoadKeyBinds is called.
 */
using Client.MirControls;
using Client.MirGraphics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public class ShortcutInfoPage : MirControl
    {
        protected List<ShortcutInfo> Shortcuts = new List<ShortcutInfo>();

        public ShortcutInfoPage()
        {
            Visible = false;

            // The headings at x 13 and 114 sit just left of the row columns at 18 and 119.
            MirLabel lblShortcut = new MirLabel
            {
                Text = "Shortcuts",
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                Font = new Font(Settings.FontName, 10F),
                Parent = this,
                AutoSize = true,
                Location = new Point(13, 75),
                Size = new Size(100, 30)
            };

            MirLabel lblInformation = new MirLabel
            {
                Text = "Information",
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                Font = new Font(Settings.FontName, 10F),
                Parent = this,
                AutoSize = true,
                Location = new Point(114, 75),
                Size = new Size(405, 30)
            };
        }

        /// <summary>
        /// Each call creates a new label pair for every entry and removes none. Rows start at y 107
        /// and are 20 pixels apart, so the third row sits at 147, and the 23-pixel-high labels
        /// overlap the next row slightly.
        /// </summary>
        public void LoadKeyBinds()
        {
            if (Shortcuts == null) return;

            for (int i = 0; i < Shortcuts.Count; i++)
            {
                MirLabel lblShortCut = new MirLabel
                {
                    Text = Shortcuts[i].Shortcut,
                    ForeColour = Color.Yellow,
                    DrawFormat = TextFormatFlags.VerticalCenter,
                    Font = new Font(Settings.FontName, 9F),
                    Parent = this,
                    AutoSize = true,
                    Location = new Point(18, 107 + 20 * i),
                    Size = new Size(95, 23)
                };

                MirLabel lblInformation = new MirLabel
                {
                    Text = Shortcuts[i].Information,
                    DrawFormat = TextFormatFlags.VerticalCenter,
                    ForeColour = Color.White,
                    Font = new Font(Settings.FontName, 9F),
                    Parent = this,
                    AutoSize = true,
                    Location = new Point(119, 107 + 20 * i),
                    Size = new Size(400, 23)
                };
            }
        }
    }
}
