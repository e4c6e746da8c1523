/*
 * Holds client-wide static counters. Target reads and writes Program.Form directly, so setting
 * either one changes the other.
 */
namespace Client
{
    public static class CEnvir
    {
        private static int FPSCounter, FPSCount;
        public static int DPSCounter;
        private static int DPSCount;

        public static CMain Target
        {
            get => Program.Form;
            set => Program.Form = value;
        }

        internal static void Unload()
        {
        }
    }
}
