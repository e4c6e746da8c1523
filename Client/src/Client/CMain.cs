/*
 * The game window: a fixed-size form of Settings.ScreenWidth by Settings.ScreenHeight. A timer
 * runs the frames: each sets Time (milliseconds since start), processes the network (which hands
 * the scene what arrived) and the active scene, draws it into the back buffer (Graphics, which also
 * measures text) and paints that buffer on the window.
 * Mouse and keys go to the control under the pointer, or to the pressed control until release.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirScenes;

namespace Client
{
    public partial class CMain : Form
    {
        /// <summary>
        /// Started once when the class is first used; each frame copies its elapsed milliseconds
        /// into Time, so Time counts from that first use rather than from the window opening.
        /// </summary>
        private static readonly Stopwatch Timer = Stopwatch.StartNew();
        private static readonly Bitmap BackBuffer = new Bitmap(Settings.ScreenWidth, Settings.ScreenHeight);
        /// <summary>
        /// Every scene draws through this one Graphics into BackBuffer, and OnPaint later copies
        /// the finished buffer to the window, so nothing reaches the screen until the frame is
        /// complete.
        /// </summary>
        public static readonly Graphics Graphics = Graphics.FromImage(BackBuffer);
        public static readonly KeyBindSettings InputKeys = new KeyBindSettings();
        public static long Time;
        public static Point MPoint;
        public static bool Ctrl, Alt;

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so UpdateFrame never overlaps the input
        /// handlers below. 15 ms caps the rate at about 66 frames a second.
        /// </summary>
        private readonly System.Windows.Forms.Timer _frameTimer = new System.Windows.Forms.Timer { Interval = 15 };

        public CMain()
        {
            Text = "Client";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new Size(Settings.ScreenWidth, Settings.ScreenHeight);
            BackColor = Color.Black;
            // Together with the empty OnPaintBackground, these styles make painting nothing but
            // the buffer copy, with no background erase in between to cause flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            _frameTimer.Tick += (o, e) => UpdateFrame();
            _frameTimer.Start();
        }

        private void UpdateFrame()
        {
            // Set before the network and the scene run, so both see the same time for the whole
            // frame.
            Time = Timer.ElapsedMilliseconds;
            Network.Process();
            MirScene.ActiveScene?.Process();
            // The buffer keeps its pixels between frames, so without this clear the previous frame
            // would show through.
            Graphics.Clear(Color.Black);
            MirScene.ActiveScene?.Draw();
            // Drawn after the scene so the hint lies on top of every control.
            DrawHint();
            // Only child controls whose Tag holds a MirTextBox are placed. For any other control
            // the as-cast gives null and the call is skipped.
            foreach (Control control in Controls)
                (control.Tag as MirTextBox)?.Place();
            Invalidate();
        }

        private static void DrawHint()
        {
            MirControl control = MirControl.MouseControl;
            if (control == null || !control.Visible || string.IsNullOrEmpty(control.Hint)) return;
            using (Font font = new Font(Settings.FontName, 8F))
            {
                Size size = TextRenderer.MeasureText(Graphics, control.Hint, font);
                // With ShowHintUp, the box sits its own height plus 4 px above the pointer,
                // otherwise 24 px below it. For example, a 14 px high hint with the pointer at y
                // 300 goes to 282 or to 324.
                Point location = new Point(MPoint.X, control.ShowHintUp ? MPoint.Y - size.Height - 4 : MPoint.Y + 24);
                Graphics.FillRectangle(Brushes.Black, new Rectangle(location, size));
                Graphics.DrawRectangle(Pens.Gray, new Rectangle(location, size));
                TextRenderer.DrawText(Graphics, control.Hint, font, location, Color.White);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(BackBuffer, 0, 0);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            MPoint = e.Location;
            // While the active control is Moving, it keeps receiving moves even after the pointer
            // leaves it, so a drag does not break off.
            if (MirControl.ActiveControl != null && MirControl.ActiveControl.Moving)
                MirControl.ActiveControl.OnMouseMove(e);
            else
                MirScene.ActiveScene?.ControlAt(MPoint).OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            MPoint = e.Location;
            // This ActiveControl is the form's focused Windows control, not
            // MirControl.ActiveControl. A click hides a text box that allows losing focus and
            // returns focus to the form.
            if ((ActiveControl?.Tag as MirTextBox)?.CanLoseFocus == true)
            {
                ActiveControl.Visible = false;
                Focus();
            }
            MirScene.ActiveScene?.ControlAt(MPoint).OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            MPoint = e.Location;
            // The release goes to the pressed control, not to the one under the pointer.
            MirControl.ActiveControl?.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            MirControl.MouseControl?.OnMouseWheel(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Read from each key event, so Ctrl and Alt hold the modifier state of the latest key
            // down or up.
            Ctrl = e.Control;
            Alt = e.Alt;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            Ctrl = e.Control;
            Alt = e.Alt;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            MirScene.ActiveScene?.OnKeyPress(e);
        }
    }
}
