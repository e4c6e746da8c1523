/*
 * An image control that a click ticks or unticks. Checked has already changed when Click is
 * raised. It shows TickedIndex or UnTickedIndex, none for -1.
 */
using System.Windows.Forms;

namespace Client.MirControls
{
    public class MirCheckBox : MirImageControl
    {
        public bool Checked;
        public int TickedIndex = -1, UnTickedIndex = -1;

        protected override int DrawIndex => Checked ? TickedIndex : UnTickedIndex;

        public override void OnMouseClick(MouseEventArgs e)
        {
            Checked = !Checked;
            base.OnMouseClick(e);
        }
    }
}
