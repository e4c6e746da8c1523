/*
 * A control that shows one image of a library: Index in Library. Unless a size is set, its size is
 * that image's. Opacity fades it, GrayScale draws it in greys, Blending draws it at BlendingRate.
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
        public bool DrawImage = true, GrayScale, UseOffSet, Blending;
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

        protected internal override void DrawControl()
        {
            base.DrawControl();
            if (!DrawImage || Library == null || DrawIndex < 0) return;
            Library.Draw(DrawIndex, DisplayLocation, Color.White, UseOffSet, Blending ? Opacity * BlendingRate : Opacity, GrayScale);
        }
    }
}
