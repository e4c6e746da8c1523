/*
 * Covers the whole screen with a black fill whose opacity follows MapTransition packets, and hides
 * when the packet is inactive or its Alpha is zero.
 */
using System.Drawing;
using ClientPackets;
using Client.MirControls;

namespace Client.MirScenes.Dialogs
{
    public sealed class MapTransitionOverlay : MirControl
    {
        public MapTransitionOverlay()
        {
            DrawControlTexture = true;
            BackColour = Color.Black;
            NotControl = true;
            Movable = false;
            Visible = false;
            Sort = true;
            Opacity = 0F;
        }

        public void Apply(ServerPackets.MapTransition p)
        {
            if (!p.Active || p.Alpha == 0)
            {
                Visible = false;
                Opacity = 0F;
                return;
            }
            // Size is reset on every packet so the overlay matches the current screen settings; an
            // Alpha of 128 gives an opacity of about 0.5.
            Size = new Size(Settings.ScreenWidth, Settings.ScreenHeight);
            Location = Point.Empty;
            Opacity = p.Alpha / 255F;
            Visible = true;
            BringToFront();
        }
    }
}
