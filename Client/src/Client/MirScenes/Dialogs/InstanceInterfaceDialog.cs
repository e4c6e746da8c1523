/*
 * Shows the current map instance's name, difficulty and a minutes:seconds countdown to its end,
 * reading everything from GameScene.User.CurrentMapInstance. The constructor builds an undrawn
 * container holding a PLE image and two labels. Show fills both labels and reveals the countdown,
 * Process recomputes the countdown text, and Hide hides only the container. RemainingTime starts
 * hidden, so the countdown stays invisible until Show runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public class InstanceInterfaceDialog : MirImageControl
    {
        public MirImageControl InstanceName;
        public MirLabel RemainingTime;
        public MirLabel InstanceNameLabel;

        public InstanceInterfaceDialog()
        {
            Index = 66;
            Library = Libraries.PLE;
            // The container's own image is not drawn; only its child image and labels render.
            DrawImage = false;
            Location = new Point(Center.X, Top.Y);
            NotControl = true;
            InstanceName = new MirImageControl
            {
                Index = 90,
                Library = Libraries.PLE,
                Location = new Point(220, Top.Y),
                Parent = this,
                Visible = true,
            };
            RemainingTime = new MirLabel
            {
                Location = new Point(310, Top.Y - 60),
                Size = new Size(200, 200), 
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this, 
                NotControl = true, 
                ForeColour = Color.LightGoldenrodYellow, 
                Font = GetAgencyFont(8.5f, FontStyle.Bold), 
                Visible = false
            };
            InstanceNameLabel = new MirLabel
            {
                Location = new Point(260, Top.Y - 85),
                Size = new Size(200, 200),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = Color.LightGoldenrodYellow,
                Font = GetAgencyFont(9, FontStyle.Bold),
                Visible = true,
            };
        }

        public void Process()
        {
            // The remaining time is recomputed from the instance's EndDate and the local clock on
            // every call, with nothing cached between calls. For example, 125.5 seconds left gives
            // TotalMinutes 2.09, cast to 2, and Seconds 5 padded to "05", showing "2:05".
            TimeSpan timeSpan = GameScene.User.CurrentMapInstance.EndDate - DateTime.Now;
            RemainingTime.Text = $"{(int)timeSpan.TotalMinutes}:{timeSpan.Seconds.ToString("00")}";
        }

        public void Show()
        {
            Visible = true;
            TimeSpan timeSpan = GameScene.User.CurrentMapInstance.EndDate - DateTime.Now;
            RemainingTime.Text = $"{(int)timeSpan.TotalMinutes}:{timeSpan.Seconds.ToString("00")}";
            RemainingTime.Visible = true;
            // The header reads as the instance name followed by its Difficulty in square brackets.
            InstanceNameLabel.Text = GameScene.User.CurrentMapInstance.InstanceName + " [" + GameScene.User.CurrentMapInstance.Difficulty + "]";
            // Only X changes, from the 260 set in the constructor to 265; Y is kept.
            InstanceNameLabel.Location = new Point(265, InstanceNameLabel.Location.Y);
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }
    }
}
