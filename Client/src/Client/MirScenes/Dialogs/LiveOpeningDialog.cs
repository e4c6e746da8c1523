/*
 * Turns LiveOpening server packets into a single centred countdown or go image, choosing library
 * and frame from the packet, and hides itself when the packet is inactive or out of range.
 */
using System;
using System.Drawing;
using ClientPackets;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Draws the countdown intro overlay, driven by LiveOpening packets from the server.
    /// Countdown frames come from Prguse, the final "go" frames from Prguse4.
    /// </summary>
    public sealed class LiveOpeningDialog : MirImageControl
    {
        public const int CountdownBaseIndex = 2451;
        public const int GoBaseIndex        = 498;
        public LiveOpeningDialog()
        {
            DrawImage = true;
            NotControl = true;
            Movable = false;
            Visible = false;
            Sort = true;
        }

        public void Apply(ServerPackets.LiveOpening p)
        {
            if (!p.Active)
            {
                Visible = false;
                return;
            }
            // This check has to come before the range test below, because 254 would otherwise be
            // hidden as greater than 15.
            if (p.CountdownDisplay == 254)
            {
                Library = Libraries.Prguse4;
                Index = GoBaseIndex + p.GoFrame;
                Visible = true;
                CentreOnScreen();
                return;
            }

            if (p.CountdownDisplay > 15)
            {
                Visible = false;
                return;
            }

            Library = Libraries.Prguse;
            // Frames count up as the display counts down: 15 maps to 2451 and 0 maps to 2466.
            Index = CountdownBaseIndex + (15 - p.CountdownDisplay);
            Visible = true;
            CentreOnScreen();
        }

        private void CentreOnScreen()
        {
            if (Library == null) return;
            Size size = Library.GetSize(Index);
            // The image is centred horizontally and placed a third of the way down; a 200x100
            // image on a 1024x768 screen lands at (412, 222).
            Location = new Point(
                (Settings.ScreenWidth - size.Width) / 2,
                (Settings.ScreenHeight - size.Height) / 3);
        }
    }
}
