/*
 * One monster on a cave's map in the world map: its picture with its name under it.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.CaveGuide
{
    public class CaveMobPreviewSlot : MirControl
    {
        public string CaveName, MobName;
        public readonly MirImageControl Sprite;
        public readonly MirLabel NameHitArea;

        public CaveMobPreviewSlot()
        {
            // The sprite fills the top 56 px and the name label the 16 px below it, so 56 + 16
            // gives the slot's 72.
            Size = new Size(120, 72);
            Sprite = new MirImageControl { Parent = this, Size = new Size(120, 56) };
            NameHitArea = new MirLabel
            {
                Parent = this,
                Location = new Point(0, 56),
                Size = new Size(120, 16),
                DrawFormat = TextFormatFlags.HorizontalCenter,
                ForeColour = Color.White,
                NotControl = true
            };
        }

        public void SetMob(CaveMob mob)
        {
            MobName = mob.Name;
            NameHitArea.Text = mob.Name;
            // Because the hint is on the sprite, hovering the picture shows the monster's name
            // through the game window's hint drawing.
            Sprite.Hint = mob.Name;
            // A new library is built on every call, from the mob's path joined under
            // Libraries.DataPath. CaveName is not set here.
            Sprite.Library = new MLibrary(Path.Combine(Libraries.DataPath, mob.Library));
            Sprite.Index = mob.Image;
        }
    }
}
