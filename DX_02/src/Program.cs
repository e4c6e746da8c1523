/*
 * The map editor's start: opens the map file named by the first argument (else the map shipped
 * beside the program) in the main form and runs it until it closes. Form holds that window for the
 * rest of the editor (CellDetail sends its edits there).
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DX_02
{
    public static class Program
    {
        public static MainForm Form;

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form = new MainForm(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Map.txt"));
            Application.Run(Form);
        }
    }
}
