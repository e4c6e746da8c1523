/*
 * Runs a client-side number jackpot window. The player clicks one of 99 number labels and confirms
 * a 10,000,000 gold bet, which sends a PublicGamble packet with the chosen number. While the
 * player waits, two looping animations replace the number grid. GamblePostBack stores the rolled
 * and bet numbers and arms a timer. Process, which must be called repeatedly, reveals the digit
 * images once that timer passes, updates the local PrizePool and offers a Try again link, while
 * ShowNPCDialog resets every control to the betting state and is also what that link calls.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class NPCPublicGamblingDialog : MirImageControl
    {
        public MirLabel Title, CurrentPot, Description, TryAgain;
        public MirButton CloseButton, OkButton, CancelButton, RetrieveButton;
        public static UserItem item;
        public MirAnimatedControl RollNo1, RollNo2;
        public MirImageControl RolledValue1, RolledValue2;
        /// <summary>
        /// Time in CMain.Time units after which Process reveals the roll; it is only read while
        /// HasRollingTimer is set.
        /// </summary>
        public long RollTimer = 0;
        /// <summary>
        /// Set by GamblePostBack and cleared by Process after the reveal or by ShowNPCDialog, so
        /// each postback produces one reveal.
        /// </summary>
        public bool HasRollingTimer = false;
        public List<MirLabel> Bets = new List<MirLabel>();
        public uint SelectedNo = 0;
        /// <summary>
        /// Rolled and bet numbers from the latest postback, kept until Process compares them.
        /// </summary>
        public uint TimerRolledValue = 0;
        public uint TimerSelectedValue = 0;
        /// <summary>
        /// Pot for this dialog; ShowNPCDialog sets it from its caller and Process adjusts it after
        /// each roll, so Try again can show it again.
        /// </summary>
        public uint PrizePool = 0;

        public NPCPublicGamblingDialog()
        {
            Index = 785;
            Library = Libraries.Title;
            Location = new Point(450, 10);
            Sort = true;
            Movable = true;

            Title = new MirLabel
            {
                Text = "Jackpot",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                Location = new Point(10 + 80, 10),
                ForeColour = Color.White,
                Visible = true,
            };

            CurrentPot = new MirLabel
            {
                Text = "",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                Location = new Point(10 + 60, 50),
                ForeColour = Color.Orange,
                Visible = true,
            };

            // The two animations sit exactly where the rolled digit images appear, at x 70 and
            // 100, so the reveal swaps one for the other in place.
            RollNo1 = new MirAnimatedControl
            {
                Index = 68,
                Animated = true,
                AnimationCount = 10,
                AnimationDelay = 100,
                Loop = true,
                Library = Libraries.PLE,
                Location = new Point(10 + 60, 120),
                Parent = this,
                DrawImage = true,
                Visible = false,
            };
            RollNo2 = new MirAnimatedControl
            {
                Index = 69,
                Animated = true,
                AnimationCount = 9,
                AnimationDelay = 100,
                Loop = true,
                Library = Libraries.PLE,
                Location = new Point(10 + 60 + 30, 120),
                Parent = this,
                DrawImage = true,
                Visible = false,
            };

            RolledValue1 = new MirImageControl
            {
                Index = 69,
                Library = Libraries.PLE,
                Location = new Point(10 + 60, 120),
                Parent = this,
                DrawImage = true,
                Visible = false,
            };
            RolledValue2 = new MirImageControl
            {
                Index = 69,
                Library = Libraries.PLE,
                Location = new Point(10 + 60 + 30, 120),
                Parent = this,
                DrawImage = true,
                Visible = false,
            };

            // Builds the 99 bet labels in rows of ten, spaced 18 pixels apart horizontally and 15
            // pixels vertically: 1 to 10 sit on the row at y 80, 11 to 20 at y 95, and 99 lands at
            // (184, 215).
            for (int locX = 0, locY = 80, x = 1; x < 100; x++)
            {
                var num = new MirLabel
                {
                    Text = x.ToString(),
                    Parent = this,
                    AutoSize = true,
                    Font = new Font(Settings.FontName, 7F, FontStyle.Underline),
                    Location = new Point(40 + (locX * 18), locY),
                    ForeColour = Color.Orange,
                    Visible = false
                };

                // Each iteration declares its own num, so each handler's confirmation text and
                // sent number come from the label that was clicked.
                num.Click += (o, e) =>
                {
                    MirMessageBox messageBox = new MirMessageBox("Are you sure you wanna place your bet on number " + num.Text + " ?\nIt will cost you 10,000,000 gold.", MirMessageBoxButtons.OKCancel, true);
                    messageBox.OKButton.Click += (o1, a) =>
                    {
                        // After sending, the grid is hidden and the rolling animations are shown;
                        // they stay until a postback arrives and its timer elapses in Process.
                        Network.Enqueue(new PublicGamble() { Number = uint.Parse(num.Text) });
                        foreach (var n in Bets)
                        {
                            n.Visible = false;
                        }
                        RollNo1.Visible = true;
                        RollNo2.Visible = true;
                        RolledValue1.Visible = false;
                        RolledValue2.Visible = false;
                    };
                    messageBox.Show();
                };
                Bets.Add(num);

                locX += 1;
                if (locX >= 10)
                {
                    locY = locY + 15;
                    locX = 0;
                }
            }

            Description = new MirLabel
            {
                Text = "You pay 10 million and Pick a number from 1-99 \nGame will randomy pick a number between 1-99 if you picked the same number you win the full prize pool\nIf you lose the current pool grows!",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 8F, FontStyle.Bold),
                Location = new Point(10 + 50, 85),
                ForeColour = Color.White,
                Visible = false,
            };

            TryAgain = new MirLabel
            {
                Text = "Try again!",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 9.5F, FontStyle.Underline),
                Location = new Point(10 + 80, 190),
                ForeColour = Color.YellowGreen,
                Visible = false,
            };
            // Returns to the betting view with the PrizePool value that Process left after the
            // last roll.
            TryAgain.Click += (o, e) =>
            {
                ShowNPCDialog(PrizePool);
            };

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(230, 4),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA
            };
            CloseButton.Click += (o, e) => Hide();
        }

        /// <summary>
        /// Must be called every frame; it does nothing until a postback has armed the timer and
        /// CMain.Time has moved strictly past RollTimer.
        /// </summary>
        public void Process()
        {
            if (HasRollingTimer)
            {
                if (CMain.Time > RollTimer)
                {
                    var rolledNoLength = TimerRolledValue.ToString().Length;
                    var rolled = TimerRolledValue.ToString();

                    // A two-digit roll shows both digit images, so 47 gives indexes 83 and 86. Any
                    // other length shows only its value in the second slot, so 5 gives index 84 on
                    // the right.
                    switch (rolledNoLength)
                    {
                        case 2:
                            RolledValue1.Visible = true;
                            RolledValue2.Visible = true;
                            RolledValue1.Index = GetNumberImg(int.Parse(rolled[0].ToString()));
                            RolledValue2.Index = GetNumberImg(int.Parse(rolled[1].ToString()));
                            break;
                        default:
                            RolledValue1.Visible = false;
                            RolledValue2.Visible = true;
                            RolledValue2.Index = GetNumberImg((int)TimerRolledValue);
                            break;
                    }

                    RollNo1.Visible = false;
                    RollNo2.Visible = false;
                    HasRollingTimer = false;
                    TryAgain.Visible = true;
                    // The pot changes here on the client only: a loss adds 4,000,000 to PrizePool
                    // and a win sets it to 20,000,000. Neither changes the CurrentPot text until
                    // ShowNPCDialog runs again.
                    if (TimerRolledValue != TimerSelectedValue)
                    {
                        PrizePool = this.PrizePool + 4000000;
                        Description.Text = $"Your bet on {TimerSelectedValue} loses.\nBetter luck next time! ";
                    }
                    else
                    {
                        Description.Text = "You have won you crazy bastard!";
                        PrizePool = 20000000;
                    }
                    Description.Visible = true;
                }
            }
        }

        public void GamblePostBack(uint rolledValue, uint betValue)
        {
            // A normal roll animates for 3000 time units. When the bet matches, RollTimer is set
            // to now, so the result appears on the first Process call after time advances.
            RollTimer = CMain.Time + 3000;
            HasRollingTimer = true;
            TimerRolledValue = rolledValue;
            TimerSelectedValue = betValue;

            if (TimerRolledValue == TimerSelectedValue)
            {
                RollTimer = CMain.Time;
            }
        }

        /// <summary>
        /// Maps a digit to an image index by offsetting from 79, so digit 0 gives index 79 and
        /// digit 9 gives index 88.
        /// </summary>
        public int GetNumberImg(int no)
        {
            return 79 + no;
        }

        /// <summary>
        /// In these custom formats, each comma just before the decimal point divides by 1,000. So
        /// 1,234,567 becomes "1.23M", 15,500,000 becomes "15.5M" and 2,500 becomes "2.5K". Values
        /// from -999 to 999 print unchanged, and the invariant culture keeps the dot separator.
        /// </summary>
        public string ToKMB(decimal num)
        {
            if (num > 999999999 || num < -999999999)
            {
                return num.ToString("0,,,.###B", CultureInfo.InvariantCulture);
            }
            else if (num > 999999 || num < -999999)
            {
                return num.ToString("0,,.##M", CultureInfo.InvariantCulture);
            }
            else if (num > 999 || num < -999)
            {
                return num.ToString("0,.#K", CultureInfo.InvariantCulture);
            }
            else
            {
                return num.ToString(CultureInfo.InvariantCulture);
            }
        }

        public void Hide()
        {
            // Only hides the window; a pending roll timer stays armed, so Process can still update
            // the hidden controls.
            Visible = false;
        }

        /// <summary>
        /// Clears any pending roll so a later Process call cannot reveal over the fresh grid. It
        /// then shows every bet label and writes the pot in K/M/B form, so 20,000,000 shows as
        /// "Prize Pool 20M".
        /// </summary>
        public void ShowNPCDialog(uint currentPot)
        {
            HasRollingTimer = false;
            TryAgain.Visible = false;
            Description.Visible = false;
            foreach (var n in Bets)
            {
                n.Visible = true;
            }
            RollNo1.Visible = false;
            RollNo2.Visible = false;
            RolledValue1.Visible = false;
            RolledValue2.Visible = false;
            
            CurrentPot.Text = $"Prize Pool " + ToKMB(currentPot);
            Visible = true;
            PrizePool = currentPot;
        }
    }
}
