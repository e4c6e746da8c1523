/*
 * An image control that plays AnimationCount images from Index, one each AnimationDelay
 * milliseconds of CMain.Time, while Animated. Without Loop it stops on the last image and raises
 * AfterAnimation.
 */
using System;

namespace Client.MirControls
{
    public class MirAnimatedControl : MirImageControl
    {
        public bool Animated, Loop;
        public int AnimationCount;
        public long AnimationDelay;
        private int _offSet;
        private long _nextOffSet;

        public event EventHandler AfterAnimation;

        protected override int DrawIndex => Index + _offSet;

        protected internal override void DrawControl()
        {
            if (Animated && CMain.Time >= _nextOffSet)
            {
                _nextOffSet = CMain.Time + AnimationDelay;
                if (++_offSet >= AnimationCount)
                {
                    _offSet = Loop ? 0 : Math.Max(0, AnimationCount - 1);
                    if (!Loop)
                    {
                        Animated = false;
                        AfterAnimation?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            base.DrawControl();
        }
    }
}
