/*
 * Shows a poker table of five seat frames, five community card images and a hidden join-seat form,
 * all driven by server packets. Update redraws the table from a PokerGamePacket. It clears every
 * seat and refills it, refreshes each frame, then redraws the community cards. PlayerCards fills
 * in one seat's two hole cards from a PlayerCardsPacket. Both go through GetCardIndex to turn a
 * Card into an image in the Cards library, and the close button calls Hide.
 */
using System;
using System.Drawing;
using System.Linq;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// The dialog uses image 76 of the Cards library, starts at (300, 200) and can be dragged.
    /// </summary>
    public sealed class PokerGameDialog : MirImageControl
    {
        public MirButton CloseButton, CreateButton;
        public MirImageControl StakeBar, StakeHandlerBtn;
        public PlayerFrame Player1Frame, Player2Frame, Player4Frame, Player5Frame, Player6Frame;
        public MirImageControl Player1FrameImg, Player2FrameImg;

        public PokerGameJoinSeatFormDialog JoinSeatForm;
        public MirImageControl Card1, Card2, Card3, Card4, Card5;
        /// <summary>
        /// MinimumBet is overwritten by every Update. GameId stays Guid.Empty until the first
        /// Update and then holds the game the last packet described.
        /// </summary>
        public int MinimumBet = 0, CurrentPlayerTotalChips = 0;
        public Guid GameId = Guid.Empty;
        public PokerGameDialog()
        {
            Index = 76;
            Library = Libraries.Cards;
            Location = new Point(300, 200);
            Movable = true;

            // The join-seat form uses image 75 of the same library and starts hidden.
            JoinSeatForm = new PokerGameJoinSeatFormDialog
            {
                Index = 75,
                Library = Libraries.Cards,
                Parent = this,
                Visible = false,
            };

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(900, 8),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            // Closing goes through Hide, which only changes Visible while the dialog is showing.
            CloseButton.Click += (o, e) => Hide();


            // Seat indexes 0 to 4 map in order to Player1Frame, Player2Frame, Player4Frame,
            // Player5Frame and Player6Frame. The switches in Update and PlayerCards use the same
            // mapping, so changing a SeatIndex here means changing both. Each frame also gets
            // ParentDialog pointing back to this dialog.
            Player1Frame = new PlayerFrame
            {
                SeatIndex = 0,
                ParentDialog = this,
                Location = new Point(130, 90),
                Parent = this,
            };

            Player2Frame = new PlayerFrame
            {
                SeatIndex = 1,
                ParentDialog = this,
                Location = new Point(750, 80),
                Parent = this,
            };

            Player4Frame = new PlayerFrame
            {
                SeatIndex = 2,
                Location = new Point(750, 550),
                ParentDialog = this,
                Parent = this,
            };

            Player5Frame = new PlayerFrame
            {
                SeatIndex = 3,
                Location = new Point(450, 550),
                ParentDialog = this,
                Parent = this,
            };

            Player6Frame = new PlayerFrame
            {
                SeatIndex = 4,
                Location = new Point(100, 520),
                ParentDialog = this,
                Parent = this,
            };

            // The five community card slots start hidden on image 50 and step 80 pixels apart
            // along y 300, from x 300 to x 620.
            Card1 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(300, 300),
                Size = new Size(30, 32)
            };

            Card2 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(380, 300),
                Size = new Size(30, 32)
            };

            Card3 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(460, 300),
                Size = new Size(30, 32)
            };

            Card4 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(540, 300),
                Size = new Size(30, 32)
            };

            Card5 = new MirImageControl
            {
                Visible = false,
                Index = 50,
                Library = Libraries.Cards,
                Parent = this,
                Location = new Point(620, 300),
                Size = new Size(30, 32)
            };
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the two hole cards for the seat named in the packet. An empty card list is
        /// ignored; otherwise entries 0 and 1 go to that seat's Card1 and Card2, and both are made
        /// visible. A seat index outside 0 to 4 changes nothing.
        /// </summary>
        public void PlayerCards(ServerPackets.PlayerCardsPacket p)
        {
            if (p.PlayerCards.Count < 1)
                return;

            switch (p.SeatIndex)
            {
                case 0:
                    Player1Frame.Card1.Index = GetCardIndex(p.PlayerCards[0]);
                    Player1Frame.Card1.Visible = true;
                    Player1Frame.Card2.Index = GetCardIndex(p.PlayerCards[1]);
                    Player1Frame.Card2.Visible = true;
                    break;
                case 1:
                    Player2Frame.Card1.Index = GetCardIndex(p.PlayerCards[0]);
                    Player2Frame.Card1.Visible = true;
                    Player2Frame.Card2.Index = GetCardIndex(p.PlayerCards[1]);
                    Player2Frame.Card2.Visible = true;
                    break;
                case 2:
                    Player4Frame.Card1.Index = GetCardIndex(p.PlayerCards[0]);
                    Player4Frame.Card1.Visible = true;
                    Player4Frame.Card2.Index = GetCardIndex(p.PlayerCards[1]);
                    Player4Frame.Card2.Visible = true;
                    break;
                case 3:
                    Player5Frame.Card1.Index = GetCardIndex(p.PlayerCards[0]);
                    Player5Frame.Card1.Visible = true;
                    Player5Frame.Card2.Index = GetCardIndex(p.PlayerCards[1]);
                    Player5Frame.Card2.Visible = true;
                    break;
                case 4:
                    Player6Frame.Card1.Index = GetCardIndex(p.PlayerCards[0]);
                    Player6Frame.Card1.Visible = true;
                    Player6Frame.Card2.Index = GetCardIndex(p.PlayerCards[1]);
                    Player6Frame.Card2.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the table view from a full game-state packet, so the order of steps below
        /// matters.
        /// </summary>
        public void Update(ServerPackets.PokerGamePacket p)
        {
            MinimumBet = p.MinimumBet;

            // Every seat is cleared before the packet's players are assigned. A player missing
            // from this packet then leaves an empty seat instead of stale data, and players whose
            // seat index is outside 0 to 4 are dropped.
            Player1Frame.PlayerInfo = null;
            Player2Frame.PlayerInfo = null;
            Player4Frame.PlayerInfo = null;
            Player5Frame.PlayerInfo = null;
            Player6Frame.PlayerInfo = null;
            GameId = p.GameId;

            foreach (var item in p.Players)
            {
                switch (item.GameSeatIndex)
                {
                    case 0:
                        Player1Frame.PlayerInfo = item;
                        break;
                    case 1:
                        Player2Frame.PlayerInfo = item;
                        break;
                    case 2:
                        Player4Frame.PlayerInfo = item;
                        break;
                    case 3:
                        Player5Frame.PlayerInfo = item;
                        break;
                    case 4:
                        Player6Frame.PlayerInfo = item;
                        break;
                }
            }

            // Frames refresh only after every seat is assigned, so frames whose seat was just
            // cleared refresh as well.
            Player1Frame.Update();
            Player2Frame.Update();
            Player4Frame.Update();
            Player5Frame.Update();
            Player6Frame.Update();

            // All community cards are hidden first, so a packet with fewer table cards than the
            // last one leaves no old cards showing. With null or empty TableCards they all stay
            // hidden.
            Card1.Visible = false;
            Card2.Visible = false;
            Card3.Visible = false;
            Card4.Visible = false;
            Card5.Visible = false;

            if (p.TableCards == null || !p.TableCards.Any())
                return;

            // Fewer than four cards shows the first three. Four or more shows the first four and
            // puts the last card into Card5, showing it only when there are exactly five. With
            // four cards, Card5 gets the same card as Card4 but stays hidden; with five, it gets
            // entry 4.
            if (p.TableCards.Count < 4)
            {
                Card1.Index = GetCardIndex(p.TableCards[0]);
                Card2.Index = GetCardIndex(p.TableCards[1]);
                Card3.Index = GetCardIndex(p.TableCards[2]);
                Card1.Visible = true;
                Card2.Visible = true;
                Card3.Visible = true;
            }
            else
            {
                Card1.Index = GetCardIndex(p.TableCards[0]);
                Card2.Index = GetCardIndex(p.TableCards[1]);
                Card3.Index = GetCardIndex(p.TableCards[2]);
                Card4.Index = GetCardIndex(p.TableCards[3]);
                Card5.Index = GetCardIndex(p.TableCards[p.TableCards.Count - 1]);
                Card1.Visible = true;
                Card2.Visible = true;
                Card3.Visible = true;
                Card4.Visible = true;
                Card5.Visible = p.TableCards.Count == 5;
            }
        }

        /// <summary>
        /// Hide and Show set Visible only when it differs from the target value.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        /// <summary>
        /// Maps a card to its image in the Cards library. Aces take 0 to 3, and each value from Two
        /// to King takes the next block of four. A non-Ace index is 4 × (rank - 1) plus a suit
        /// offset of Clubs 0, Diamonds 1, Hearts 2 and Spades 3, where rank runs from 2 for Two to
        /// 13 for King. For example, Queen of Hearts is 4 × 11 + 2 = 46, and Two of Spades is 4 × 1
        /// + 3 = 7.
        /// </summary>
        private int GetCardIndex(Card card)
        {
            int cardIndex = 0;

            switch (card.Value)
            {
                case Value.Two:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 4;
                        case Suit.Diamonds:
                            return 5;
                        case Suit.Hearts:
                            return 6;
                        case Suit.Spades:
                            return 7;
                    }
                    break;
                case Value.Three:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 8;
                        case Suit.Diamonds:
                            return 9;
                        case Suit.Hearts:
                            return 10;
                        case Suit.Spades:
                            return 11;
                    }
                    break;
                case Value.Four:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 12;
                        case Suit.Diamonds:
                            return 13;
                        case Suit.Hearts:
                            return 14;
                        case Suit.Spades:
                            return 15;
                    }
                    break;
                case Value.Five:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 16;
                        case Suit.Diamonds:
                            return 17;
                        case Suit.Hearts:
                            return 18;
                        case Suit.Spades:
                            return 19;
                    }
                    break;
                case Value.Six:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 20;
                        case Suit.Diamonds:
                            return 21;
                        case Suit.Hearts:
                            return 22;
                        case Suit.Spades:
                            return 23;
                    }
                    break;
                case Value.Seven:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 24;
                        case Suit.Diamonds:
                            return 25;
                        case Suit.Hearts:
                            return 26;
                        case Suit.Spades:
                            return 27;
                    }
                    break;
                case Value.Eight:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 28;
                        case Suit.Diamonds:
                            return 29;
                        case Suit.Hearts:
                            return 30;
                        case Suit.Spades:
                            return 31;
                    }
                    break;
                case Value.Nine:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 32;
                        case Suit.Diamonds:
                            return 33;
                        case Suit.Hearts:
                            return 34;
                        case Suit.Spades:
                            return 35;
                    }
                    break;
                case Value.Ten:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 36;
                        case Suit.Diamonds:
                            return 37;
                        case Suit.Hearts:
                            return 38;
                        case Suit.Spades:
                            return 39;
                    }
                    break;
                case Value.Jack:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 40;
                        case Suit.Diamonds:
                            return 41;
                        case Suit.Hearts:
                            return 42;
                        case Suit.Spades:
                            return 43;
                    }
                    break;
                case Value.Queen:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 44;
                        case Suit.Diamonds:
                            return 45;
                        case Suit.Hearts:
                            return 46;
                        case Suit.Spades:
                            return 47;
                    }
                    break;
                case Value.King:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 48;
                        case Suit.Diamonds:
                            return 49;
                        case Suit.Hearts:
                            return 50;
                        case Suit.Spades:
                            return 51;
                    }
                    break;
                case Value.Ace:
                    switch (card.Suit)
                    {
                        case Suit.Clubs:
                            return 0;
                        case Suit.Diamonds:
                            return 1;
                        case Suit.Hearts:
                            return 2;
                        case Suit.Spades:
                            return 3;
                    }
                    break;
            }

            // Reached only when the value or suit matched no case, and since cardIndex is never
            // changed the result is 0.
            return cardIndex;
        }
    }
}
