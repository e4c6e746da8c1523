/*
 * Works out which pet-library frames show a pet type standing and loads them into an animated
 * control. An entry in the override table wins; otherwise the library index and frames come from
 * the helper-pet frame set, with one frame and a delay of 250 as fallbacks.
 */
using System.Collections.Generic;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirObjects
{
    public static class PetSystemPreview
    {
        private struct PetPreviewOverride
        {
            public int LibIndex;
            public int StartIndex;
            public int FrameCount;
            public long FrameDelay;
        }

        public struct PetPreviewFrames
        {
            public int LibIndex;
            public int StartIndex;
            public int FrameCount;
            public long FrameDelay;
        }

        /// <summary>
        /// An entry here replaces all computed values for its pet type.
        /// </summary>
        private static readonly Dictionary<PetSystemType, PetPreviewOverride> Overrides = new Dictionary<PetSystemType, PetPreviewOverride>();

        public static PetPreviewFrames GetStandingPreview(PetSystemType petType)
        {
            PetPreviewOverride preview;
            if (Overrides.TryGetValue(petType, out preview))
            {
                return new PetPreviewFrames
                {
                    LibIndex = preview.LibIndex,
                    StartIndex = preview.StartIndex,
                    FrameCount = preview.FrameCount,
                    FrameDelay = preview.FrameDelay
                };
            }

            // The pet type's byte value is offset by 18, so a value of 3 gives library 21.
            int libIndex = 18 + (byte)petType;
            if (libIndex < 0 || libIndex >= FrameSet.HelperPets.Count)
                return new PetPreviewFrames { LibIndex = libIndex, StartIndex = 0, FrameCount = 1, FrameDelay = 250 };

            var frame = FrameSet.HelperPets[libIndex].Frames[(MirAction)(byte)0];
            int movementSpeed = 5;
            // Start is shifted by OffSet times 5; Start 0 with OffSet 10 gives 50.
            int startIndex = frame.Start + (frame.OffSet * movementSpeed);
            return new PetPreviewFrames
            {
                LibIndex = libIndex,
                StartIndex = startIndex,
                FrameCount = frame.Count > 0 ? frame.Count : 1,
                FrameDelay = frame.Interval > 0 ? frame.Interval : 250
            };
        }

        public static void ApplyTo(MirAnimatedControl control, PetSystemType petType)
        {
            PetPreviewFrames preview = GetStandingPreview(petType);
            // The same index picks the image library, including when the frame-set lookup fell
            // back.
            control.Library = Libraries.Pets[preview.LibIndex];
            control.Index = preview.StartIndex;
            control.AnimationCount = preview.FrameCount;
            control.AnimationDelay = preview.FrameDelay;
            // A single frame is shown as a still image.
            control.Animated = preview.FrameCount > 1;
            control.Loop = true;
            control.UseOffSet = true;
        }
    }
}
