/*
 * An inventory cell that draws a marker image over itself and keeps a Selected flag. Ctrl plus
 * right-click toggles the flag, and every other click goes to the base cell. The flag can only be
 * set while the cell holds an item, but clearing it has no such condition.
 */
using Client.MirControls;
using Client.MirGraphics;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class CustomMirItemCell : MirItemCell
    {
        public bool Selected = false;
        public MirImageControl SelectedImg;

        public CustomMirItemCell()
        {
            SelectedImg = new MirImageControl
            {
                Index = 548,
                Library = Libraries.Prguse3,
                Location = new Point(0, 0),
                Parent = this,
                DrawImage = true,
                Visible = false,
                NotControl = true
            };
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            // Only Ctrl plus right-click is taken here, so the base click handling never sees that
            // combination.
            if (e.Button == MouseButtons.Right && CMain.Ctrl)
            {
                Select();
            }
            else base.OnMouseClick(e);
        }

        public void Select()
        {
            // Marking needs an item in the cell; on an empty cell Selected stays false.
            if (!Selected)
            {
                if (Item != null)
                {
                    Selected = true;
                }
            }
            else
            {
                // Selected is true on this branch, so this always clears it.
                Selected = !Selected;
            }
            // Keeps the marker image in step with the flag after either branch.
            SelectedImg.Visible = Selected;
        }

        public void Deselect()
        {
            // Clears the mark whether or not the cell holds an item.
            Selected = false;
            SelectedImg.Visible = Selected;
        }
    }
}
