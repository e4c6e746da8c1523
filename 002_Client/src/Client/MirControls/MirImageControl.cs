/*
 * A control that shows one image of a library: Index in Library. Unless a size is set, its size is
 * that image's. Opacity fades it, GrayScale draws it in greys, Blending draws it at BlendingRate
 * unless its BlendMode is NONE. With PixelDetect the mouse is over it only where its image is not
 * transparent.
 */
using System;
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirControls
{
    public class MirImageControl : MirControl
    {
        private int _index;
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
            get { return base.Size.IsEmpty && Library != null ? Library.GetSize(Index) : base.Size; }
            set { base.Size = value; }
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
            base.DrawControl();
            if (!DrawImage || Library == null || DrawIndex < 0) return;
            Library.Draw(DrawIndex, DisplayLocation, Color.White, UseOffSet, Blending && BlendMode != BlendMode.NONE ? Opacity * BlendingRate : Opacity, GrayScale);
        }
    }
}
