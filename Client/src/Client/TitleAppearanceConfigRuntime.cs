/*
 * How titles look: the colours and text of each of the 91 titles, the defaults until the server
 * sends its own (S.TitleAppearanceConfig).
 */
using System.Drawing;

namespace Client
{
    public static class TitleAppearanceConfigRuntime
    {
        public static PlayerTitleAppearanceData Active = PlayerTitleAppearanceData.CreateDefaults();

        public static Color GetForeColour(byte titleId) => Color.FromArgb(Active.ForeColour[titleId]);

        public static Color GetOutlineColour(byte titleId) => Color.FromArgb(Active.OutlineColour[titleId]);
    }
}
