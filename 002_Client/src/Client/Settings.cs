/*
 * The client's settings.
 */
namespace Client
{
    public static class Settings
    {
        public static int ScreenWidth = 1024, ScreenHeight = 768;
        public static string FontName = "Tahoma";
    }
}
