/*
 * The map editor's start.
 */
using System;
using System.Windows.Forms;

namespace DX_02
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form { Text = "DX_02" });
        }
    }
}
