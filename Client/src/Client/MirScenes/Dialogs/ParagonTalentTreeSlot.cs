/*
 * Builds one talent tree skill slot: a MagIcon3 icon chosen by the caller, with a Prguse4 lock
 * overlay at index 428 laid slightly above-left of it. The slot's own image is set but not drawn.
 * ParagonTalentTree.Refresh later sets the icon index, hint, colour, border and overlay
 * visibility.
 */
using System;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public class ParagonTalentTreeSlot : MirImageControl
    {
        public MirImageControl Icon;
        public MirImageControl LockedSlot;
        public ParagonTalentTreeSlot(int icon)
        {
            BorderColour = Color.Lime;
            Index = 567;
            Library = Libraries.Prguse4;
            DrawImage = false;
            // The icon starts with a transparent ForeColour, which Refresh replaces with white or
            // gray.
            Icon = new MirImageControl
            {
                Library = Libraries.MagIcon3,
                Index = icon,
                ForeColour = Color.Transparent,
                Parent = this,
                DrawImage = true,
                Location = new Point(0, 0),
            };

            LockedSlot = new MirImageControl
            {
                Library = Libraries.Prguse4,
                Index = 428,
                ForeColour = Color.Gray,
                Parent = this,
                DrawImage = true,
                Location = new Point(-2, -2),
            };
        }
        public void Refresh()
        {

        }

    }
}
