/*
 * The client's start: makes the game window and runs it until it closes. Form holds that window
 * for the rest of the client (CEnvir.Target reads it). The settings are read before the window is
 * made and written back when it closes; the connection to the game server opens at start.
 */
using System;
using System.Windows.Forms;
using Client.MirNetwork;

namespace Client
{
    internal static class Program
    {
        public static CMain Form;

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Settings.Load();
            Form = new CMain();
            Network.Connect();
            Application.Run(Form);
            Settings.Save();
        }
    }
}
