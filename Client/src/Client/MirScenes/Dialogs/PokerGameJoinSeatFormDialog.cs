/*
 * A small movable form for buying into a poker seat with a chip amount. A seat frame sets
 * SeatIndex and calls Show, which pre-fills the amount with twice the current game's minimum bet.
 * Key filtering keeps the text box to digits. The create button parses the amount, hides the form
 * and queues a CardGameJoinSeat packet carrying the game id, the seat and the chips. The close
 * button and the Escape key only hide the form.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Drawing;
using System.Windows.Forms;
using TextBox = System.Windows.Forms.TextBox;

namespace Client.MirScenes.Dialogs
{
    public class PokerGameJoinSeatFormDialog : MirImageControl
    {
        public MirButton CloseButton, CreateButton;
        public MirTextBox Chips;

        public MirLabel MaxBuyOut;

        public PokerGameJoinSeatFormDialog()
        {
            Index = 783;
            Library = Libraries.Prguse3;
            Sort = true;

            Location = new Point(300, 200);
            Movable = true;

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(200, 8),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            // Closing sends nothing to the server.
            CloseButton.Click += (o, e) => Hide();

            CreateButton = new MirButton
            {
                Index = 577,
                HoverIndex = 577,
                PressedIndex = 578,
                Location = new Point(80, 120),
                Library = Libraries.Prguse3,
                Parent = this,
                Sound = SoundList.ButtonA
            };
            CreateButton.Click += CreateButton_Click;


            // MaxLength 16 allows more digits than an int can hold. Such values fail to parse in
            // CreateButton_Click, so no packet is sent.
            Chips = new MirTextBox
            {
                Location = new Point(38, 74),
                Parent = this,
                Size = new Size(160, 15),
                MaxLength = 16,
                CanLoseFocus = true
            };

            MaxBuyOut = new MirLabel
            {
                Parent = this,
                Size = new Size(200, 15),
                Location = new Point(38, 50),
                Text = "Chips"
            };

            // Hooked on the underlying WinForms TextBox so that unwanted characters are rejected
            // before they reach the text.
            Chips.TextBox.KeyPress += ChipsTextBox_KeyPress;

        }

        private void GroupSizeTextBox_TextChanged(object sender, EventArgs e)
        {
            var obj = (TextBox)sender;
            int number;

            if (int.TryParse(obj.Text, out number))
            {
                if (number > 15) number = 15;
            }

            obj.Text = number.ToString();
            obj.Select(obj.Text.Length, 0);
        }


        /// <summary>
        /// Marking a key as handled drops it. Control characters such as Backspace still pass, so
        /// the user can delete text.
        /// </summary>
        void ChipsTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Set by the seat frame before Show and sent unchanged in the join packet.
        /// </summary>
        public int SeatIndex { get; set; }
        void CreateButton_Click(object sender, EventArgs e)
        {
            int chips = 0;
            // Empty text or a value above int.MaxValue fails to parse. The form then stays open
            // and nothing is sent.
            if (!int.TryParse(Chips.Text, out chips)) return;

            // The form is hidden before the packet is queued, so it closes whatever the server
            // later replies.
            Hide();
            Network.Enqueue(new CardGameJoinSeat { GameId = GameScene.Scene.PokerGameDialog.GameId, SeatIndex = SeatIndex, Chips = chips});
        }





        public static long SearchTime;


        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }
        /// <summary>
        /// Pre-fills the amount every time, even if the form is already open. For example, a
        /// minimum bet of 50 gives "100".
        /// </summary>
        public void Show()
        {

            Chips.Text = (GameScene.Scene.PokerGameDialog.MinimumBet * 2).ToString();
            if (Visible) return;
            Visible = true;
        }


        public override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            switch (e.KeyChar)
            {
                // Character 27 is Escape. It closes the form and is marked as handled.
                case (char)27:
                        e.Handled = true;

                        Hide();

                        break;
            }
        }

    }

}
