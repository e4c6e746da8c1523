/*
 * A text entry: a WinForms TextBox on the game window, kept over this control's place and shown
 * only while this control and all its parents are visible in the active scene. It takes no tab
 * stop, so a click on the game does not hand it the keys; a click on it does. With CanLoseFocus,
 * a click elsewhere on the window takes the focus from it. Disposed while it has the keys, it gives
 * them back to the game window.
 */
using System.Drawing;
using System.Windows.Forms;
using Client.MirScenes;

namespace Client.MirControls
{
    public class MirTextBox : MirControl
    {
        public readonly TextBox TextBox;
        public bool CanLoseFocus;

        public MirTextBox()
        {
            TextBox = new TextBox { BorderStyle = BorderStyle.None, BackColor = Color.Black, ForeColor = Color.White, Visible = false, TabStop = false, Tag = this };
            Program.Form?.Controls.Add(TextBox);
        }

        public string Text
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }

        public int MaxLength
        {
            get { return TextBox.MaxLength; }
            set { TextBox.MaxLength = value; }
        }

        /// <summary>Puts the TextBox over this control, and shows it only while this control is seen.</summary>
        internal void Place()
        {
            MirControl control = this;
            while (control.Visible && control.Parent != null) control = control.Parent;
            bool shown = control.Visible && control == MirScene.ActiveScene && !IsDisposed;
            if (shown) TextBox.Bounds = DisplayRectangle;
            TextBox.Visible = shown;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            bool focused = TextBox.Focused;
            TextBox.Dispose();
            if (focused) Program.Form?.Focus(); // the keys go back to the game window
        }
    }
}
