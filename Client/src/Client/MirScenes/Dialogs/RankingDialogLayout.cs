/*
 * Holds the fixed image indices and pixel positions for the ranking dialog, plus the small helpers
 * that place rows, map tabs to boards and pick class icons. The dialog reads every position and
 * index from here, and the chat dump prints values in this file's field names, so moved controls
 * can be copied back. Positions are relative to the control's parent.
 */
using Client.MirGraphics;
using System;
using System.Drawing;

namespace Client.MirScenes.Dialogs
{
    internal static class RankingDialogLayout
    {
        public const int ShellIndex = 2819;
        public const int RowsPerPage = 15;

        public const int CloseNormal = 2864;
        public const int CloseHighlight = 2865;
        public const int ClosePressed = 2866;

        public static readonly Point CloseButtonOrigin = new Point(659, 20);

        /// <summary>
        /// Tab image arrays are parallel, indexed by tab position rather than board type.
        /// </summary>
        public static readonly int[] TabNormal = { 2820, 2824, 2828 };
        public static readonly int[] TabHighlight = { 2821, 2825, 2829 };
        public static readonly int[] TabPressed = { 2822, 2826, 2830 };
        public static readonly int[] TabSelected = { 2823, 2827, 2831 };
        public static readonly Point[] TabOrigins =
        {
            new Point(438, 50),
            new Point(257, 50),
            new Point(72, 50),
        };

        public const int RankBadgeIndex1 = 0;
        public const int RankBadgeIndex2 = 0;
        public const int RankBadgeIndex3 = 0;

        public static readonly Point RowOrigin = new Point(48, 118);
        public static readonly Size RowSize = new Size(604, 20);
        /// <summary>
        /// A fractional pitch, rounded separately for each row so the error never accumulates.
        /// </summary>
        public const float RowPitch = 23.7f;

        /// <summary>
        /// Offsets inside a row, not inside the dialog.
        /// </summary>
        public static readonly Point RowNameOrigin = new Point(162, 0);
        public static readonly Point RowClassIconOrigin = new Point(364, 0);
        public static readonly Point RowClassNameOrigin = new Point(388, 0);
        public static readonly Point RowValueOrigin = new Point(564, 0);

        /// <summary>
        /// Examples: row 0 is at Y 118, row 1 at 118 + round(23.7) = 142, row 2 at 118 +
        /// round(47.4) = 165, and row 14 at 118 + round(331.8) = 450.
        /// </summary>
        public static Point GetRowLocation(int rowIndex)
        {
            return new Point(
                RowOrigin.X,
                RowOrigin.Y + (int)Math.Round(rowIndex * RowPitch));
        }

        /// <summary>
        /// Class arrays are parallel and indexed by class filter 0 to 7.
        /// </summary>
        public static readonly int[] ClassNormal = { 2832, 2836, 2840, 2844, 2848, 2852, 2856, 2860 };
        public static readonly int[] ClassHighlight = { 2833, 2837, 2841, 2845, 2849, 2853, 2857, 2861 };
        public static readonly int[] ClassPressed = { 2834, 2838, 2842, 2846, 2850, 2854, 2858, 2862 };
        public static readonly int[] ClassSelected = { 2835, 2839, 2843, 2847, 2851, 2855, 2859, 2863 };
        public static readonly Point[] ClassOrigins =
        {
            new Point(51, 479),
            new Point(124, 479),
            new Point(201, 479),
            new Point(276, 479),
            new Point(351, 479),
            new Point(425, 479),
            new Point(499, 479),
            new Point(577, 479),
        };

        /// <summary>
        /// Indexed by the numeric value of MirClass.
        /// </summary>
        public static readonly int[] ClassIconIndex = { 2867, 2868, 2869, 2870, 2871, 2872, 2873 };

        /// <summary>
        /// Tab 0 maps to board 2 and tab 1 to board 1, and every other index, including tab 2, maps
        /// to board 0. BoardTypeToTabIndex is the inverse, so boards 0 to 2 survive a round trip.
        /// </summary>
        public static byte TabIndexToBoardType(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0: return 2;
                case 1: return 1;
                default: return 0;
            }
        }

        public static int BoardTypeToTabIndex(byte boardType)
        {
            switch (boardType)
            {
                case 2: return 0;
                case 1: return 1;
                default: return 2;
            }
        }

        /// <summary>
        /// Any class value outside the array's range falls back to the first icon instead of
        /// throwing.
        /// </summary>
        public static int GetClassIconIndex(MirClass cls)
        {
            int idx = (int)cls;
            if (idx < 0 || idx >= ClassIconIndex.Length)
                return ClassIconIndex[0];
            return ClassIconIndex[idx];
        }
    }
}
