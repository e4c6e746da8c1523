/*
 * The frames a map object's library holds for each action. HelperPets holds one frame set per pet
 * library (index 18 and on are the pet system's pets); none is loaded yet, so the pet preview uses
 * its one-frame fallback.
 */
using System.Collections.Generic;

namespace Client.MirObjects
{
    public class FrameSet
    {
        public static List<FrameSet> HelperPets = new List<FrameSet>();

        public Dictionary<MirAction, Frame> Frames = new Dictionary<MirAction, Frame>();
    }

    /// <summary>One action's frames: Count images from Start for each direction, OffSet apart, Interval ms each.</summary>
    public class Frame
    {
        public int Start, Count, OffSet, Interval;
    }
}
