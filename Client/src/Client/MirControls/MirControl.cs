/*
 * The base of every control: a tree of controls (Parent and Controls) placed relative to the
 * parent, drawn with System.Drawing into the game window's back buffer, and given the mouse and
 * key input that CMain passes on. The last child in Controls is the topmost: it draws last and is
 * asked first for the mouse. A NotControl control lets the mouse through to what lies below it,
 * its own children still take it. Pressing a Movable control drags it until the button is let go
 * (ParentDragOverflowPixels lets it past its parent's edges), and pressing a control brings every
 * Sort control from it up to the scene to the front, as a window of the scene or a Sort control
 * comes to the front when it is shown. A press and release that moved nothing is a click.
 * A Modal control takes the mouse everywhere.
 * A click plays the control's Sound; CMain shows the Hint of the control under the pointer,
 * above the pointer with ShowHintUp. A plain control paints its BackColour at its Opacity.
 * DrawControlTexture, the switch to draw a control through a texture of its own, changes nothing
 * here: every control draws straight into the back buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Client.MirScenes;
using Client.MirSounds;

namespace Client.MirControls
{
    public class MirControl : IDisposable
    {
        /// <summary>The pressed control (it gets the mouse up) and the control under the pointer.</summary>
        public static MirControl ActiveControl, MouseControl;

        public readonly List<MirControl> Controls = new List<MirControl>();
        private MirControl _parent;
        private Size _size;
        private bool _visible = true;
        private Point _moveOffset, _pressLocation;

        public Point Location;
        public bool Enabled = true, NotControl, Movable, Sort, Border, Modal, DrawControlTexture, ShowHintUp;
        public Color BorderColour = Color.Black, ForeColour = Color.White, BackColour = Color.Empty;
        public float Opacity = 1F;
        public string Hint;
        public int Sound;
        public int ParentDragOverflowPixels;

        public bool IsDisposed { get; private set; }
        public bool Moving { get; private set; }

        public event EventHandler Click, MouseEnter, MouseLeave, BeforeDraw, AfterDraw, VisibleChanged, Disposing;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel, OnMoving;
        public event KeyPressEventHandler KeyPress;

        public MirControl Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value) return;
                _parent?.Controls.Remove(this);
                _parent = value;
                _parent?.Controls.Add(this);
            }
        }

        public virtual Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (value && (Parent is MirScene || Sort)) BringToFront();
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Point DisplayLocation => Parent == null ? Location : new Point(Parent.DisplayLocation.X + Location.X, Parent.DisplayLocation.Y + Location.Y);
        public Rectangle DisplayRectangle => new Rectangle(DisplayLocation, Size);

        /// <summary>Locations that place this control, at its size, on the screen.</summary>
        public Point Center => new Point((Settings.ScreenWidth - Size.Width) / 2, (Settings.ScreenHeight - Size.Height) / 2);
        public Point Top => new Point((Settings.ScreenWidth - Size.Width) / 2, 0);
        public Point Right => new Point(Settings.ScreenWidth - Size.Width, (Settings.ScreenHeight - Size.Height) / 2);
        public Point BottomRight => new Point(Settings.ScreenWidth - Size.Width, Settings.ScreenHeight - Size.Height);

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        public void BringToFront()
        {
            if (Parent == null) return;
            Parent.Controls.Remove(this);
            Parent.Controls.Add(this);
        }

        public Font GetAgencyFont(float size, FontStyle style)
        {
            return new Font("Agency FB", size, style);
        }

        /// <summary>True where this control or one of its children would take the mouse at p.</summary>
        public virtual bool IsMouseOver(Point p)
        {
            if (IsDisposed || !Visible) return false;
            if (!NotControl && (Moving || Modal || DisplayRectangle.Contains(p))) return true;
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i].IsMouseOver(p)) return true;
            return false;
        }

        /// <summary>The control that takes the mouse at p: the topmost child that is under it, else this one.</summary>
        public MirControl ControlAt(Point p)
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i].IsMouseOver(p)) return Controls[i].ControlAt(p);
            return this;
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
            if (Moving)
            {
                Point p = new Point(CMain.MPoint.X - _moveOffset.X, CMain.MPoint.Y - _moveOffset.Y);
                if (Parent != null)
                {
                    int overflow = ParentDragOverflowPixels;
                    p.X = Math.Max(-overflow, Math.Min(Parent.Size.Width - Size.Width + overflow, p.X));
                    p.Y = Math.Max(-overflow, Math.Min(Parent.Size.Height - Size.Height + overflow, p.Y));
                }
                Location = p;
                OnMoving?.Invoke(this, e);
                return;
            }
            if (MouseControl != this)
            {
                MirControl old = MouseControl;
                MouseControl = this;
                old?.MouseLeave?.Invoke(old, EventArgs.Empty);
                MouseEnter?.Invoke(this, EventArgs.Empty);
            }
            MouseMove?.Invoke(this, e);
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
            if (!Enabled) return;
            ActiveControl = this;
            for (MirControl control = this; control != null; control = control.Parent)
                if (control.Sort) control.BringToFront();
            if (Movable && e.Button == MouseButtons.Left)
            {
                Moving = true;
                _pressLocation = Location;
                _moveOffset = new Point(CMain.MPoint.X - Location.X, CMain.MPoint.Y - Location.Y);
            }
            MouseDown?.Invoke(this, e);
        }

        /// <summary>Ends a press: a release over the pressed control that dragged it nowhere is its click.</summary>
        public virtual void OnMouseUp(MouseEventArgs e)
        {
            bool moved = Moving && Location != _pressLocation;
            Moving = false;
            if (ActiveControl == this) ActiveControl = null;
            MouseUp?.Invoke(this, e);
            if (!moved && Enabled && IsMouseOver(CMain.MPoint)) OnMouseClick(e);
        }

        public virtual void OnMouseClick(MouseEventArgs e)
        {
            if (Sound != SoundList.None) SoundManager.PlaySound(Sound);
            Click?.Invoke(this, e);
        }

        /// <summary>The wheel goes to the first control, from this one up, that listens for it.</summary>
        public virtual void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheel != null) MouseWheel(this, e);
            else Parent?.OnMouseWheel(e);
        }

        /// <summary>A key goes to the visible children, topmost first, then to this control, until one handles it.</summary>
        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
            if (!Visible || !Enabled) return;
            for (int i = Controls.Count - 1; i >= 0 && !e.Handled; i--)
                if (i < Controls.Count) Controls[i].OnKeyPress(e);
            if (!e.Handled) KeyPress?.Invoke(this, e);
        }

        public virtual void Draw()
        {
            if (IsDisposed || !Visible) return;
            BeforeDraw?.Invoke(this, EventArgs.Empty);
            DrawControl();
            for (int i = 0; i < Controls.Count; i++) Controls[i].Draw();
            if (Border)
                using (Pen pen = new Pen(BorderColour))
                    CMain.Graphics.DrawRectangle(pen, DisplayLocation.X - 1, DisplayLocation.Y - 1, Size.Width + 1, Size.Height + 1);
            AfterDraw?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Paints the control itself: the plain control only fills its BackColour.</summary>
        protected internal virtual void DrawControl()
        {
            if (BackColour.A == 0 || Opacity <= 0F) return;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(BackColour.A * Math.Min(1F, Opacity)), BackColour)))
                CMain.Graphics.FillRectangle(brush, DisplayRectangle);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed) return;
            Disposing?.Invoke(this, EventArgs.Empty);
            for (int i = Controls.Count - 1; i >= 0; i--) Controls[i].Dispose();
            Parent = null;
            if (ActiveControl == this) ActiveControl = null;
            if (MouseControl == this) MouseControl = null;
            IsDisposed = true;
        }
    }
}
