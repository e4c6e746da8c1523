/*
 * The game window: a fixed-size form of Settings.ScreenWidth by Settings.ScreenHeight.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Client
{
    public partial class CMain : Form
    {
        public CMain()
        {
            Text = "Client";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new Size(Settings.ScreenWidth, Settings.ScreenHeight);
            BackColor = Color.Black;
        }
    }
}
