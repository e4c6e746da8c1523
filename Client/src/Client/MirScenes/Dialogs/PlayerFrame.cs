/*
 * Draws one seat of a card table and lets the user join it when nobody is sitting there. The
 * constructor builds the seat-button images, the avatar, two card images and the name and chip
 * labels. Update moves the cards and labels for the frame's SeatIndex, then shows either the join
 * controls or the occupant's avatar and text, depending on whether PlayerInfo is null. Clicking
 * either join control passes SeatIndex to the parent dialog's JoinSeatForm, places that form near
 * this frame and shows it. Callers should set ParentDialog and SeatIndex before the frame can be
 * clicked, and should call Update again whenever PlayerInfo changes.
 */
using Client.MirControls;
using Client.MirGraphics;
using System.Drawing;

namespace Client.MirScenes.Dialogs
{
    public class PlayerFrame : MirControl
    {
        public MirImageControl AvatarImage;
        public MirImageControl Card1, Card2;
        /// <summary>
        /// EmptySeat is visible from construction. EmptySeatBtn stays hidden until Update runs with
        /// no player. Both raise the same join handler.
        /// </summary>
        public MirButton EmptySeat, EmptySeatBtn;
        /// <summary>
        /// JoinSeatClick reads this field, so it must be set before either join control can be
        /// clicked.
        /// </summary>
        public PokerGameDialog ParentDialog;
        public MirLabel Name, Chips;

        /// <summary>
        /// Expected to be 0 to 5. Update and JoinSeatClick only place elements for those values,
        /// and any other value leaves earlier positions unchanged.
        /// </summary>
        public int SeatIndex { get; set; }
        /// <summary>
        /// Null means the seat is empty. Update reads it to decide between the join controls and
        /// the occupant display.
        /// </summary>
        public GamePlayerInfo PlayerInfo = null;

        public bool IsOccupied = false;

        public PlayerFrame()
        {
            Size = new Size(300, 300);
            // Semi-transparent seat image. It is clickable, so it works as a second, larger join
            // target.
            EmptySeat = new MirButton
            {
                Visible = true,
                Index = 77,
                HoverIndex = 77,
                PressedIndex = 77,
                DrawControlTexture = true,
                Library = Libraries.Cards,
                Opacity = 0.6F,
                Size = new Size(180, 79),
                Parent = this,
            };
            AvatarImage = new MirImageControl
            {
                Visible = false,
                Index = 77,
                Library = Libraries.PLE,
                Parent = this,
                Size = new Size(30, 32),
            };

            Card1 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(50, 50),
                Size = new Size(30, 32),
            };

            Card2 = new MirImageControl
            {
                Visible = false,
                Index = 51,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(100, 50),
                Size = new Size(30, 32),
            };

            EmptySeatBtn = new MirButton
            {
                Visible = false,
                Index = 78,
                Library = Libraries.Cards,
                Opacity = 0.9F,
                HoverIndex = 78,
                PressedIndex = 78,
                Parent = this,
                Location = new Point(10, 10)
            };

            // Both controls share one handler, so the join behaviour only needs to be changed in
            // one place.
            EmptySeat.Click += JoinSeatClick;
            EmptySeatBtn.Click += JoinSeatClick;

            Name = new MirLabel
            { 
                Parent = this, 
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold), 
                ForeColour = Color.White, 
                Location = new Point(30, 80), 
                AutoSize = true,
               
            };


            Chips = new MirLabel
            {
                Parent = this,
                Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                ForeColour = Color.White,
                Location = new Point(30, 100),
                AutoSize = true,

            };


        }

        /// <summary>
        /// Passes this seat's index to the join form, moves the form next to this frame and shows
        /// it. The form's location is derived from this frame's Location, so both are assumed to
        /// share a coordinate space.
        /// </summary>
        private void JoinSeatClick(object sender, System.EventArgs e)
        {
            GameScene.Scene.ChatDialog.ReceiveChat("Debug Joining Seat", ChatType.System, false, "", 0);
            // Set before Show so that the form sends this seat when the user confirms.
            ParentDialog.JoinSeatForm.SeatIndex = SeatIndex;

           
            // Seats 0 and 1 open the form 100 px below the frame, and seats 2 to 5 open it 100 px
            // above. For example, seat 3 at (400, 300) opens the form at (350, 200). Any other
            // index leaves the form where it last was.
            switch (SeatIndex)
            {
                case 0:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y + 100);
                    break;
                case 1:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y + 100);
                    break;
                case 2:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y - 100);
                    break;
                case 3:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y - 100);
                    break;
                case 4:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y - 100);
                    break;
                case 5:
                    ParentDialog.JoinSeatForm.Location = new Point(Location.X - 50, Location.Y - 100);
                    break;
            }

            ParentDialog.JoinSeatForm.Show();

        }

        /// <summary>
        /// Lays the frame out for its seat and then refreshes it from PlayerInfo. It does not
        /// change whether the card images are visible or which card they show.
        /// </summary>
        public void Update()
        {
            // Card offsets are relative to this frame. Seats 0 and 1 put the cards below the frame
            // (y 83), and seats 2 to 5 put them above it (negative y). The name and chip labels
            // keep the same x for every seat.
            switch (SeatIndex)
            {
                case 0:
                    Card1.Location = new Point(-10, 83);
                    Card2.Location = new Point(65, 83);
                    Name.Location = new Point(80, 10);
                    Chips.Location = new Point(80, 25);
                    break;
                case 1:
                    Card1.Location = new Point(-10, 83);
                    Card2.Location = new Point(65, 83);
                    Name.Location = new Point(80, 10);
                    Chips.Location = new Point(80, 25);
                    break;
                case 2:
                    Card1.Location = new Point(-40, -110);
                    Card2.Location = new Point(30 , -110);
                    Name.Location = new Point(80, 10);
                    Chips.Location = new Point(80, 25);

                   
                    break;
                // Seat 3 moves the labels 10 px lower than the other seats and spreads the cards
                // 80 px apart instead of 70 or 75.
                case 3:
                    Card1.Location = new Point(-40, -100);
                    Card2.Location = new Point(40, -100);
                    Name.Location = new Point(80, 20);
                    Chips.Location = new Point(80, 35);
                    break;
                case 4:
                    Card1.Location = new Point(-10, -110);
                    Card2.Location = new Point(65, -110);
                    Name.Location = new Point(80, 10);
                    Chips.Location = new Point(80, 25);
                    break;
                case 5:
                    Name.Location = new Point(80, 10);
                    Chips.Location = new Point(80, 25);
                    Card1.Location = new Point(-10, -110);
                    Card2.Location = new Point(65, -110);
                    break;
            }

            // Empty seat: show both join controls and clear the text, so a player who has left
            // leaves no name or chip count behind.
            if (PlayerInfo == null)
            {
                EmptySeat.Visible = true;
                EmptySeatBtn.Visible = true;
                AvatarImage.Visible = false;
                Name.Text = string.Empty;
                Chips.Text = string.Empty;
            }
            else
            {
                EmptySeat.Visible = false;
                EmptySeatBtn.Visible = false;
                // Starting value for any class not matched below. It is the same image as a female
                // Taoist.
                var avatarIndex = 91;


                // Picks the avatar image from class and gender. Wizard and Necromancer share the
                // same pair of images.
                switch (PlayerInfo.Class)
                {
                    case MirClass.Warrior:
                        if (PlayerInfo.Gender == MirGender.Male)
                        {
                            avatarIndex = 94;
                        }
                        else
                            avatarIndex = 93;
                        break;
                    case MirClass.Wizard:
                    case MirClass.Necromancer:
                        if (PlayerInfo.Gender == MirGender.Male)
                        {
                            avatarIndex = 96;
                        }
                        else
                            avatarIndex = 95;
                        break;
                    case MirClass.Taoist:
                        if (PlayerInfo.Gender == MirGender.Male)
                        {
                            avatarIndex = 92;
                        }
                        else
                            avatarIndex = 91;
                        break;

                    case MirClass.Assassin:
                        if (PlayerInfo.Gender == MirGender.Male)
                        {
                            avatarIndex = 122;
                        }
                        else
                            avatarIndex = 123;
                        break;
                }

                AvatarImage.Index = avatarIndex;
                AvatarImage.Visible = true;

                Name.Text = PlayerInfo.Name;
                // The n0 format rounds to whole numbers and adds group separators for the current
                // culture. For example, 1500000 becomes "Chips:1,500,000" under en-US.
                Chips.Text = "Chips:" + $"{PlayerInfo.Chips:n0}";
            }
        }

    }
}
