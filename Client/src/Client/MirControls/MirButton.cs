/*
 * An image control that shows HoverIndex under the pointer and PressedIndex while pressed (each
 * where set), and its Text, centred when CenterText, in the middle of it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirControls
{
    public class MirButton : MirImageControl
    {
        public int HoverIndex = -1, PressedIndex = -1;
        public string Text;
        public bool CenterText;
        public Font Font = new Font(Settings.FontName, 8F);

        protected override int DrawIndex
        {
            get
            {
                if (!Enabled || MouseControl != this) return Index;
                if (ActiveControl == this && PressedIndex >= 0) return PressedIndex;
                return HoverIndex >= 0 ? HoverIndex : Index;
            }
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            if (string.IsNullOrEmpty(Text)) return;
            TextFormatFlags format = CenterText ? TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter : TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(CMain.Graphics, Text, Font, DisplayRectangle, Enabled ? ForeColour : Color.Gray, format);
        }
    }
}
