/*
 * A help-screen page control that keeps a title, an image index and a content control, shows the
 * title in bold across its top, and paints a Help library image before each draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public class HelpPage : MirControl
    {
        public string Title;
        public int ImageID;
        public MirControl Page;

        public MirLabel PageTitleLabel;

        public HelpPage(string title, int imageID, MirControl page)
        {
            Title = title;
            ImageID = imageID;
            Page = page;
            NotControl = true;
            Size = new Size(508, 436);
            BeforeDraw += HelpPage_BeforeDraw;

            PageTitleLabel = new MirLabel
            {
                Text = Title,
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                Size = new Size(242, 30),
                Location = new Point(135, 4),
            };
        }

        private void HelpPage_BeforeDraw(object sender, EventArgs e)
        {
            // A negative ImageID draws no picture; otherwise the image starts 40 pixels below the
            // page's screen position, under the title label at y 4 with height 30.
            if (ImageID < 0) return;

            Libraries.Help.Draw(ImageID, new Point(DisplayLocation.X, DisplayLocation.Y + 40), Color.White, false);
        }
    }
}
