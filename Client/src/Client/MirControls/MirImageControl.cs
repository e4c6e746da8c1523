/*
 * A control that shows one image of a library: Index in Library. A size once set, even an empty
 * one, is its size; else its size is that image's. Where the image is missing it is at least the
 * placeholder's and at least the span of its children that take the mouse, taken once, the first
 * time its size is read after it has a parent, at the latest when it is drawn (children placed from
 * its size every frame must not make it grow); a window of the scene then moves inside the game
 * window as far as it fits. It draws as a thin grey outline. Opacity fades it, GrayScale draws it
 * in greys, Blending draws it at BlendingRate unless its BlendMode is NONE. With PixelDetect the
 * mouse is over it only where its image is not transparent.
 */
using System;
using System.Drawing;
using Client.MirGraphics;
using Client.MirScenes;

namespace Client.MirControls
{
    public class MirImageControl : MirControl
    {
        private int _index;
        private bool _sizeSet;
        private Size? _span;
        public MLibrary Library;
        public bool DrawImage = true, GrayScale, UseOffSet, Blending, PixelDetect;
        public BlendMode BlendMode = BlendMode.DestinationAlpha;
        public float BlendingRate = 1F;

        public event EventHandler IndexChanged;

        public virtual int Index
        {
            get { return _index; }
            set
            {
                if (_index == value) return;
                _index = value;
                IndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The index drawn now; buttons and animations change it.</summary>
        protected virtual int DrawIndex => Index;

        public override Size Size
        {
            get
            {
                if (_sizeSet || Library == null) return base.Size;
                Size size = Library.GetSize(Index);
                if (!size.IsEmpty) return size;
                bool first = _span == null && Parent != null;
                if (first) _span = ChildSpan();
                Size span = _span ?? Size.Empty;
                size = new Size(Math.Max(MLibrary.PlaceholderSize.Width, span.Width), Math.Max(MLibrary.PlaceholderSize.Height, span.Height));
                if (first && Parent is MirScene)
                    Location = new Point(Math.Max(0, Math.Min(Location.X, Settings.ScreenWidth - size.Width)), Math.Max(0, Math.Min(Location.Y, Settings.ScreenHeight - size.Height)));
                return size;
            }
            set
            {
                base.Size = value;
                _sizeSet = true;
            }
        }

        private Size ChildSpan()
        {
            Size span = Size.Empty;
            foreach (MirControl control in Controls)
                if (!control.NotControl) span = new Size(Math.Max(span.Width, control.Location.X + control.Size.Width), Math.Max(span.Height, control.Location.Y + control.Size.Height));
            return span;
        }

        public override bool IsMouseOver(Point p)
        {
            if (!base.IsMouseOver(p)) return false;
            if (!PixelDetect || Library == null || !DisplayRectangle.Contains(p)) return true;
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i].IsMouseOver(p)) return true;
            Bitmap image = Library.DrawBitmap(DrawIndex) as Bitmap;
            int x = p.X - DisplayLocation.X, y = p.Y - DisplayLocation.Y;
            return image != null && x < image.Width && y < image.Height && image.GetPixel(x, y).A > 0;
        }

        protected internal override void DrawControl()
        {
            Size size = Size; // read first, even where no image is drawn, so a window is drawn in its place
            base.DrawControl();
            if (!DrawImage || Library == null || DrawIndex < 0) return;
            if (Library.GetSize(DrawIndex).IsEmpty)
                CMain.Graphics.DrawRectangle(Pens.Gray, DisplayLocation.X, DisplayLocation.Y, size.Width - 1, size.Height - 1);
            else Library.Draw(DrawIndex, DisplayLocation, Color.White, UseOffSet, Blending && BlendMode != BlendMode.NONE ? Opacity * BlendingRate : Opacity, GrayScale);
        }
    }
}
