/*
 * Builds one fixed paragon slot widget. It has a Prguse4 background image, a label for points
 * spent, a hidden label for max points and an icon chosen by the caller. All of them are children
 * of the slot, so they move and draw with it.
 */
using System;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirScenes.Dialogs;
using Client.MirScenes;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public class ParagonSlot : MirImageControl
    {
        public MirImageControl Icon;
        public MirLabel SpentPoints, MaxPoints;

        public ParagonSlot(int icon)
        {
            Index = 567;
            Library = Libraries.Prguse4;
            Movable = false;
            DrawImage = true;

            // Text starts at "0", and nothing in this class changes it.
            SpentPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 6.3F, FontStyle.Bold),
                Location = new Point(5, 32),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // MaxPoints is given no Location, so if it is ever made visible it sits at the slot's
            // origin.
            MaxPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 6.3F, FontStyle.Bold),
                Visible = false,
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // The icon index comes straight from the constructor argument and is drawn at the
            // slot's top-left corner, from the same Prguse4 library as the background.
            Icon = new MirImageControl
            {
                Library = Libraries.Prguse4,
                Index = icon,
                Parent = this,
                DrawImage = true,
                Location = new Point(0, 0),
            };
        }

    }
}
