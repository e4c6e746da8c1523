/*
 * A control that draws Text in Font and ForeColour, laid out by DrawFormat, over its BackColour.
 * OutLine draws the text first in OutLineColour around it, OutLineSize pixels wide. AutoSize
 * makes the label as large as its text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirControls
{
    public class MirLabel : MirControl
    {
        public string Text;
        public Font Font = new Font(Settings.FontName, 8F);
        public TextFormatFlags DrawFormat = TextFormatFlags.WordBreak;
        public bool AutoSize, OutLine = true;
        public Color OutLineColour = Color.Black;
        public int OutLineSize = 1;

        public override Size Size
        {
            get { return AutoSize ? TextRenderer.MeasureText(CMain.Graphics, Text ?? string.Empty, Font, Size.Empty, DrawFormat) : base.Size; }
            set { base.Size = value; }
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            if (string.IsNullOrEmpty(Text)) return;
            Rectangle bounds = DisplayRectangle;
            if (OutLine && OutLineSize > 0)
                for (int x = -OutLineSize; x <= OutLineSize; x += OutLineSize)
                    for (int y = -OutLineSize; y <= OutLineSize; y += OutLineSize)
                        if (x != 0 || y != 0)
                            TextRenderer.DrawText(CMain.Graphics, Text, Font, new Rectangle(bounds.X + x, bounds.Y + y, bounds.Width, bounds.Height), OutLineColour, DrawFormat);
            TextRenderer.DrawText(CMain.Graphics, Text, Font, bounds, ForeColour, DrawFormat);
        }
    }
}
