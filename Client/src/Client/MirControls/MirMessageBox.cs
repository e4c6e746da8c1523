/*
 * A modal box over the active scene with a message and the buttons that buttons names. Any of
 * its buttons closes it, after the handlers hooked before Show run. With allowKeys, Enter is Yes
 * or OK and Escape is No or Cancel. MirLongMessageBox is the same for longer messages, MirInputBox
 * adds a line to type in, which has the keys once the box is shown; Enter and Escape typed there
 * are the box's keys.
 */
using System.Drawing;
using System.Windows.Forms;
using Client.MirScenes;

namespace Client.MirControls
{
    public enum MirMessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo
    }

    public class MirMessageBox : MirControl
    {
        public readonly MirLabel Label;
        public readonly MirButton OKButton, CancelButton, YesButton, NoButton;

        public MirMessageBox(string message, MirMessageBoxButtons buttons = MirMessageBoxButtons.OK, bool allowKeys = true)
            : this(message, buttons, allowKeys, new Size(360, 150))
        {
        }

        protected MirMessageBox(string message, MirMessageBoxButtons buttons, bool allowKeys, Size size)
        {
            Modal = true;
            Movable = true;
            Size = size;
            Location = Center;
            BackColour = Color.FromArgb(230, 20, 20, 20);
            Border = true;
            BorderColour = Color.Gray;

            Label = new MirLabel
            {
                Parent = this,
                Location = new Point(15, 15),
                Size = new Size(size.Width - 30, size.Height - 60),
                Text = message,
                DrawFormat = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter,
                NotControl = true
            };

            switch (buttons)
            {
                case MirMessageBoxButtons.OK:
                    OKButton = MakeButton("OK", 0);
                    break;
                case MirMessageBoxButtons.OKCancel:
                    OKButton = MakeButton("OK", -1);
                    CancelButton = MakeButton("Cancel", 1);
                    break;
                case MirMessageBoxButtons.YesNo:
                    YesButton = MakeButton("Yes", -1);
                    NoButton = MakeButton("No", 1);
                    break;
            }

            if (allowKeys)
                KeyPress += (o, e) =>
                {
                    MirButton button = e.KeyChar == (char)Keys.Enter ? YesButton ?? OKButton : e.KeyChar == (char)Keys.Escape ? NoButton ?? CancelButton ?? OKButton : null;
                    if (button == null) return;
                    e.Handled = true;
                    button.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, CMain.MPoint.X, CMain.MPoint.Y, 0));
                };
        }

        /// <summary>A button below the message: column -1, 0 or 1 is left, middle or right.</summary>
        private MirButton MakeButton(string text, int column)
        {
            MirButton button = new MirButton
            {
                Parent = this,
                Size = new Size(80, 24),
                Location = new Point((Size.Width - 80) / 2 + column * 100, Size.Height - 36),
                Text = text,
                CenterText = true,
                BackColour = Color.FromArgb(60, 60, 60),
                Border = true,
                BorderColour = Color.Gray
            };
            return button;
        }

        /// <summary>Shows the box on the active scene; its buttons close it after the handlers hooked so far.</summary>
        public new void Show()
        {
            foreach (MirButton button in new[] { OKButton, CancelButton, YesButton, NoButton })
                if (button != null) button.Click += (o, e) => Dispose();
            Parent = MirScene.ActiveScene;
            BringToFront();
            Visible = true;
        }

        public static void Show(string message, bool close = false)
        {
            MirMessageBox box = new MirMessageBox(message);
            if (close) box.OKButton.Click += (o, e) => Program.Form.Close();
            box.Show();
        }
    }

    public class MirLongMessageBox : MirMessageBox
    {
        public MirLongMessageBox(string message, MirMessageBoxButtons buttons = MirMessageBoxButtons.OK, bool allowKeys = true)
            : base(message, buttons, allowKeys, new Size(460, 320))
        {
        }
    }

    public class MirInputBox : MirMessageBox
    {
        public readonly MirTextBox InputTextBox;

        public MirInputBox(string message)
            : base(message, MirMessageBoxButtons.OKCancel, true, new Size(360, 150))
        {
            Label.Size = new Size(Size.Width - 30, 40);
            InputTextBox = new MirTextBox { Parent = this, Location = new Point(30, 65), Size = new Size(Size.Width - 60, 18) };
            InputTextBox.TextBox.KeyPress += (o, e) => OnKeyPress(e);
        }

        /// <summary>Shows the box on the active scene with the keys in its line.</summary>
        public new void Show()
        {
            base.Show();
            InputTextBox.Place();
            InputTextBox.TextBox.Focus();
        }
    }
}
