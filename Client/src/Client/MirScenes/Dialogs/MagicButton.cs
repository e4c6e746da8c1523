/*
 * One skill on the character window's skill page: the spell's icon, its name and, over the icon,
 * what is left of its cooldown.
 */
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public sealed class MagicButton : MirControl
    {
        public MirImageControl Icon;
        public MirLabel NameLabel, CoolDown;

        public MagicButton()
        {
            Size = new Size(200, 50);
            Icon = new MirImageControl { Parent = this, Library = Libraries.MagIcon3, Location = new Point(36, 0), NotControl = true };
            NameLabel = new MirLabel { Parent = this, AutoSize = true, Location = new Point(80, 8), NotControl = true };
            CoolDown = new MirLabel { Parent = this, AutoSize = true, Location = new Point(40, 12), ForeColour = Color.Yellow, NotControl = true };
        }

        public void Update(ClientMagic magic)
        {
            Icon.Index = (int)magic.Spell;
            NameLabel.Text = magic.Spell.ToString();
        }
    }
}
