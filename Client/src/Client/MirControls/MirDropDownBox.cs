/*
 * A box that shows Items[SelectedIndex]; a click opens the list of Items below it, brought to the
 * front so the list draws over the box's siblings and takes the mouse first, and a click on
 * one of them sets _WantedIndex to it and raises ValueChanged (the handler then sets
 * SelectedIndex) and closes the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirControls
{
    public class MirDropDownBox : MirControl
    {
        public readonly List<string> Items = new List<string>();
        public int SelectedIndex = -1;
        public int _WantedIndex;
        public Font Font = new Font(Settings.FontName, 8F);
        private bool _open;

        public event EventHandler ValueChanged;

        public MirDropDownBox()
        {
            BackColour = Color.Black;
            Border = true;
            BorderColour = Color.Gray;
        }

        private Rectangle ListRectangle => new Rectangle(DisplayLocation.X, DisplayLocation.Y + Size.Height, Size.Width, Size.Height * Items.Count);

        public override bool IsMouseOver(Point p)
        {
            return base.IsMouseOver(p) || (Visible && _open && ListRectangle.Contains(p));
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            if (_open && ListRectangle.Contains(CMain.MPoint))
            {
                _WantedIndex = (CMain.MPoint.Y - ListRectangle.Y) / Size.Height;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
            _open = !_open && Items.Count > 0;
            if (_open) BringToFront();
            base.OnMouseClick(e);
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            Color colour = Enabled ? ForeColour : Color.Gray;
            if (SelectedIndex >= 0 && SelectedIndex < Items.Count)
                TextRenderer.DrawText(CMain.Graphics, Items[SelectedIndex], Font, DisplayRectangle, colour, TextFormatFlags.VerticalCenter);
            if (!_open) return;
            CMain.Graphics.FillRectangle(Brushes.Black, ListRectangle);
            CMain.Graphics.DrawRectangle(Pens.Gray, ListRectangle);
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle row = new Rectangle(ListRectangle.X, ListRectangle.Y + i * Size.Height, Size.Width, Size.Height);
                TextRenderer.DrawText(CMain.Graphics, Items[i], Font, row, row.Contains(CMain.MPoint) ? Color.Yellow : colour, TextFormatFlags.VerticalCenter);
            }
        }
    }
}
