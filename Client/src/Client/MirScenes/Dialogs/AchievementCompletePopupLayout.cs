/*
 * Where the achievement complete banner puts the achievement's name: a line across the banner
 * under its heading (ShowAchievement widens it to the banner).
 */
using System.Drawing;

namespace Client.MirScenes.Dialogs
{
    internal static class AchievementCompletePopupLayout
    {
        public static readonly Point NameOrigin = new Point(0, 24);
        public static readonly Size NameSize = new Size(300, 20);
    }
}
