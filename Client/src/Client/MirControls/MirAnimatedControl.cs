/*
 * An image control that plays AnimationCount images from the first one set in Index, one each
 * AnimationDelay milliseconds of CMain.Time, while Animated; Index reads as the image shown now.
 * ReverseWhenFinish plays the images back down after the last one. Loop starts again from the
 * first; without it the animation stops on its last image and raises AfterAnimation. The images
 * move on as the control is drawn; with ForceAnimate also whenever Index is read, so a control
 * that is not drawn can time another drawing. FadeIn raises the opacity from nothing over one run.
 */
using System;

namespace Client.MirControls
{
    public class MirAnimatedControl : MirImageControl
    {
        public bool Animated, Loop, ForceAnimate, FadeIn, ReverseWhenFinish;
        public int AnimationCount;
        public long AnimationDelay;
        private int _offSet, _step = 1;
        private long _nextOffSet, _fadeStart = -1;

        public event EventHandler AfterAnimation;

        public override int Index
        {
            get
            {
                if (ForceAnimate) Advance();
                return base.Index + _offSet;
            }
            set { base.Index = value; }
        }

        private void Advance()
        {
            if (!Animated || CMain.Time < _nextOffSet) return;
            _nextOffSet = CMain.Time + AnimationDelay;

            int next = _offSet + _step;
            if (next >= 0 && next < AnimationCount) _offSet = next;
            else if (ReverseWhenFinish && _step > 0 && AnimationCount > 1)
            {
                _step = -1;
                _offSet = AnimationCount - 2;
            }
            else if (Loop)
            {
                _step = 1;
                _offSet = ReverseWhenFinish ? Math.Min(1, AnimationCount - 1) : 0;
            }
            else
            {
                Animated = false;
                AfterAnimation?.Invoke(this, EventArgs.Empty);
            }
        }

        protected internal override void DrawControl()
        {
            Advance();
            if (FadeIn)
            {
                if (_fadeStart < 0) _fadeStart = CMain.Time;
                Opacity = Math.Min(1F, (CMain.Time - _fadeStart) / (float)Math.Max(1, AnimationDelay * AnimationCount));
            }
            base.DrawControl();
        }
    }
}
