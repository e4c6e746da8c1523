/*
 * Lists the player's system pets in ten icon slots that scroll over the whole list. For the
 * selected pet it shows details, an experience bar and a black stone progress bar, with summon,
 * dismiss and release controls. The BeforeDraw handler calls RefreshDialog on each draw:
 * RefreshInfo fills the slots, RefreshUI sets the button states, BeforeAfterDraw resolves the
 * selection and DrawPetPreview writes the text. The selection is kept as a slot number,
 * SelectedPetSlot, which is added to the scroll offset to index GameScene.User.PetSystemPets.
 * PetButton drives one slot; clicking it deselects the dialog's other slots and refreshes the
 * dialog, and the action buttons queue UpdatePetSystem packets.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class PetSystemDialog : MirImageControl
    {
        public MirImageControl ExpBG, ExpFG, BlackStoneImageBG, BlackStoneImageFG;
        public MirLabel PetName, PetDeadline, PetInfo, PetInfo1, PetInfo2, HoverLabel;
        public MirButton CloseButton, HelpPetButton, SummonButton, DismissButton, ReleaseButton, ScrollUpButton, ScrollDownButton;
        /// <summary>
        /// Slot on screen, 0 to 9, or -1 for no selection; the pet is the list entry at
        /// _scrollIndex plus this value.
        /// </summary>
        public int SelectedPetSlot = -1;
        public PetButton[] PetButtons;
        /// <summary>
        /// Records which bar the hover label belongs to; each AfterDraw handler rewrites the label
        /// only while this is its own foreground image.
        /// </summary>
        public MirControl HoverLabelParent = null;
        private MirAnimatedControl PetImage;
        /// <summary>
        /// List index of the pet shown in slot 0, kept between 0 and the pet count minus ten by
        /// Scroll.
        /// </summary>
        private int _scrollIndex;
        /// <summary>
        /// Set by Show and cleared by the next RefreshInfo, so only that one pass reloads every
        /// slot's icon and selects the summoned pet.
        /// </summary>
        private bool showing = false;

        private const long blackstoneProduceTime = 10800L; //3 hours
        private const int VisiblePetSlots = 10;
        private const int PetIconBaseIndex = 1518;

        /// <summary>
        /// The icon index is the base plus the pet type's byte value, so value 3 gives 1521; None
        /// and any value above 35 fall back to the base image.
        /// </summary>
        public static int GetPetIconIndex(PetSystemType petType)
        {
            byte maxId = 35;
            byte requestedId = (byte)petType;

            if (petType == PetSystemType.None || requestedId > maxId) return PetIconBaseIndex;
            return PetIconBaseIndex + requestedId;
        }

        public PetSystemDialog()
        {
                        Index = 2474;
                        Library = Libraries.Prguse;
                        Movable = true;
                        Sort = true;
                        Location = Center;
                        BeforeDraw += PetSystemDialog_BeforeDraw;
                        MouseWheel += PetSystemDialog_MouseWheel;

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(Size.Width - 25, 3),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            HelpPetButton = new MirButton
            {
                HoverIndex = 258,
                Index = 257,
                Location = new Point(Size.Width - 48, 3),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 259,
                Sound = SoundList.ButtonA,
            };
            SummonButton = new MirButton
            {
                Index = 576,
                HoverIndex = 577,
                PressedIndex = 578,
                Location = new Point(113, 217),
                Library = Libraries.Title,
                Parent = this,
                Sound = SoundList.ButtonA,
            };
            SummonButton.Click += ButtonClick;

            // Sits at the same position as SummonButton; RefreshUI shows it only while the
            // selected pet is the one summoned.
            DismissButton = new MirButton
            {
                HoverIndex = 581,
                Index = 580,
                Location = new Point(113, 217),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 582,
                Sound = SoundList.ButtonA,
            };
            DismissButton.Click += ButtonClick;

            ReleaseButton = new MirButton
            {
                HoverIndex = 584,
                Index = 583,
                Location = new Point(255, 217),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 585,
                Sound = SoundList.ButtonA,
            };
            ReleaseButton.Click += ButtonClick;

            ScrollUpButton = new MirButton
            {
                Index = 292,
                HoverIndex = 293,
                PressedIndex = 293,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(430, 255),
                Sound = SoundList.ButtonA,
            };
            ScrollUpButton.Click += (o, e) => Scroll(-1);

            ScrollDownButton = new MirButton
            {
                Index = 294,
                HoverIndex = 295,
                PressedIndex = 295,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(430, 285),
                Sound = SoundList.ButtonA,
            };
            ScrollDownButton.Click += (o, e) => Scroll(1);

            // Two rows of five: slots 0-4 at y 259 and slots 5-9 at y 299, 81 pixels apart from x
            // 44, so slot 7 sits at (206, 299).
            PetButtons = new PetButton[VisiblePetSlots];
            for (int i = 0; i < PetButtons.Length; i++)
            {
                int posX = i * 81;
                int posY = 259;

                if (i >= 5)
                {
                    posX = (i - 5) * 81;
                    posY = posY + 40;
                }
                PetButtons[i] = new PetButton() { idx = i, Parent = this, Visible = false, Location = new Point(44 + posX, posY) };
            }

            PetImage = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 4,
                AnimationDelay = 250,
                Index = 0,
                Library = Libraries.Pets[18],
                Loop = true,
                Parent = this,
                NotControl = true,
                UseOffSet = true,
                Location = new Point(50, 110),
            };

            ExpBG = new MirImageControl
            {
                Index = 530,
                Library = Libraries.Prguse2,
                Location = new Point(185, 129),
                Parent = this,
                NotControl = true,
            };
            ExpBG.MouseEnter += Control_MouseEnter;
            ExpBG.MouseLeave += Control_MouseLeave;

            // With DrawImage off, this image is painted only by ExpForeGround_AfterDraw, cropped
            // to the experience fraction.
            ExpFG = new MirImageControl
            {
                Index = 531,
                Library = Libraries.Prguse2,
                Location = new Point(185, 129),
                Parent = this,
                DrawImage = false,
            };
            ExpFG.AfterDraw += ExpForeGround_AfterDraw;
            ExpFG.MouseEnter += Control_MouseEnter;
            ExpFG.MouseLeave += Control_MouseLeave;

            BlackStoneImageBG = new MirImageControl
            {
                Index = 428,
                Library = Libraries.Prguse2,
                Location = new Point(215, 348),
                Parent = this,
                Visible = true,
                NotControl = true,
            };
            BlackStoneImageBG.MouseEnter += Control_MouseEnter;
            BlackStoneImageBG.MouseLeave += Control_MouseLeave;
            // Drawn the same cropped way as ExpFG, from BlackStoneImageFG_AfterDraw.
            BlackStoneImageFG = new MirImageControl
            {
                Index = 420,
                Library = Libraries.Prguse2,
                Location = new Point(242, 353),
                Parent = this,
                Visible = true,
                DrawImage = false,
            };
            BlackStoneImageFG.AfterDraw += BlackStoneImageFG_AfterDraw;
            BlackStoneImageFG.MouseEnter += Control_MouseEnter;
            BlackStoneImageFG.MouseLeave += Control_MouseLeave;

            PetName = new MirLabel
            {
                Parent = this,
                Location = new Point(170, 50),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Size = new Size(166, 21),
                NotControl = true
            };
            PetDeadline = new MirLabel
            {
                Parent = this,
                Location = new Point(140, 85),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Size = new Size(350, 21),
                NotControl = true
            };
            PetInfo = new MirLabel
            {
                Parent = this,
                Location = new Point(19, 161),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Size = new Size(350, 15),
                NotControl = true
            };
            PetInfo1 = new MirLabel
            {
                Parent = this,
                Location = new Point(19, 176),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Size = new Size(350, 15),
                NotControl = true
            };
            PetInfo2 = new MirLabel
            {
                Parent = this,
                Location = new Point(19, 191),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Size = new Size(350, 15),
                NotControl = true
            };
            HoverLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, 0),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Size = new Size(100, 15),
                NotControl = true
            };
        }

        /// <summary>
        /// Rebuilds the slots, buttons and text on every draw, so the view follows changes to the
        /// user's pet data without other calls.
        /// </summary>
        private void PetSystemDialog_BeforeDraw(object sender, EventArgs e)
        {
            RefreshDialog();
        }
        private void PetSystemDialog_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!Visible) return;
            // Wheel up (positive delta) moves the list back by one pet; wheel down moves it
            // forward by one.
            Scroll(e.Delta > 0 ? -1 : 1);
        }

        private void ExpForeGround_AfterDraw(object sender, EventArgs e)
        {
            int selectedPet = BeforeAfterDraw();
            if (selectedPet < 0) return;

            var petInfo = GameScene.User.PetSystemPets[selectedPet];
            // A MaxExperience of zero would divide by zero, so 1 is used in its place.
            double maxXp = ((uint)petInfo.MaxExperience > 0) ? (int)petInfo.MaxExperience : 1;
            // For example, 250 of 1000 gives 0.25, so a 120-pixel bar is drawn 30 pixels wide.
            // Values over 1 are clamped, and zero or less draws nothing and also skips the label
            // update.
            double percent = petInfo.Experience / maxXp;
            if (percent > 1)
                percent = 1;

            if (percent <= 0)
                return;

            // Keeps the hover text current while the pointer stays over the experience bar.
            if (HoverLabel.Visible && HoverLabelParent != null && HoverLabelParent == ExpFG)
                HoverLabel.Text = string.Format("{0} / {1}", petInfo.Experience, petInfo.MaxExperience);

            var rect = new Rectangle
            {
                Size = new Size((int)(ExpFG.Size.Width * percent), ExpFG.Size.Height)
            };

            ExpFG.Library.Draw(ExpFG.Index, rect, ExpFG.DisplayLocation, Color.White, false);
        }

        private void BlackStoneImageFG_AfterDraw(object sender, EventArgs e)
        {
            int selectedPet = BeforeAfterDraw();
            if (selectedPet < 0) return;

            // Progress is a fraction of the 10800-second production time, so 5400 gives 0.5 and
            // fills half the bar.
            double percent = GameScene.User.PetSystemPets[selectedPet].BonusProgress / (double)blackstoneProduceTime;
            if (percent > 1)
                percent = 1;
            if (percent <= 0)
                return;

            // The label shows the seconds still left: 10800 minus a progress of 5400 leaves 5400,
            // printed as a time span.
            if (HoverLabel.Visible && HoverLabelParent != null && HoverLabelParent == BlackStoneImageFG)
                HoverLabel.Text = string.Format("{0}", Functions.PrintTimeSpanFromSeconds(blackstoneProduceTime - GameScene.User.PetSystemPets[selectedPet].BonusProgress));

            var rect = new Rectangle
            {
                Size = new Size((int)(BlackStoneImageFG.Size.Width * percent), BlackStoneImageFG.Size.Height)
            };

            BlackStoneImageFG.Library.Draw(BlackStoneImageFG.Index, rect, BlackStoneImageFG.DisplayLocation, Color.White, false);
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            int selectedPet = BeforeAfterDraw();
            if (selectedPet < 0) return;

            // Entering either the background or the foreground bar ties the label to ExpFG,
            // because that is the control whose AfterDraw checks HoverLabelParent.
            if (sender == ExpFG || sender == ExpBG)
            {
                var petInfo = GameScene.User.PetSystemPets[selectedPet];

                HoverLabel.Visible = true;
                HoverLabel.Text = string.Format("{0} / {1}", petInfo.Experience, petInfo.MaxExperience);
                HoverLabel.Size = ExpFG.Size;
                HoverLabel.Location = new Point(ExpFG.Location.X, ExpFG.Location.Y - 2);
                HoverLabelParent = ExpFG;
            }

            // The label is sized to the background image and shifted 5 right and 2 up, but it is
            // tied to the foreground image for the same reason as the experience bar.
            if (sender == BlackStoneImageBG || sender == BlackStoneImageFG)
            {
                HoverLabel.Visible = true;
                HoverLabel.Text = string.Format("{0}", Functions.PrintTimeSpanFromSeconds(blackstoneProduceTime - GameScene.User.PetSystemPets[selectedPet].BonusProgress));
                HoverLabel.Size = BlackStoneImageBG.Size;
                HoverLabel.Location = new Point(BlackStoneImageBG.Location.X + 5, BlackStoneImageBG.Location.Y - 2);
                HoverLabelParent = (BlackStoneImageFG);
            }
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            HoverLabel.Text = "";
            HoverLabel.Visible = false;
            HoverLabel.Parent = this;
            // Clearing HoverLabelParent stops both AfterDraw handlers from rewriting the hidden
            // label.
            HoverLabelParent = null;
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            int selectedPet = BeforeAfterDraw();
            if (selectedPet < 0) return;

            bool summonPet = false, dismissPet = false, releasePet = false;
            bool sendpacket = false;

            // Summon and dismiss swap the two buttons at once, before any server reply; RefreshUI
            // then sets them again from the user's summon flag on each refresh.
            if (sender == SummonButton)
            {
                summonPet = true;
                sendpacket = true;

                SummonButton.Enabled = false;
                DismissButton.Enabled = true;
                DismissButton.Visible = true;
            }

            if (sender == DismissButton)
            {
                dismissPet = true;
                sendpacket = true;

                SummonButton.Enabled = true;
                DismissButton.Enabled = false;
                DismissButton.Visible = false;
            }

            if (sender == ReleaseButton)
            {
                // Release needs a confirmation: the typed text must equal the pet's CustomName,
                // ignoring case, or only a chat message is shown.
                MirInputBox verificationBox = new MirInputBox("Please enter the pet's name for verification.");

                verificationBox.OKButton.Click += (o1, e1) =>
                {
                    // selectedPet is the index taken at click time, and it is used again when OK
                    // is pressed.
                    if (string.Compare(verificationBox.InputTextBox.Text, GameScene.User.PetSystemPets[selectedPet].CustomName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        GameScene.Scene.ChatDialog.ReceiveChat("Verification Failed!!", ChatType.System, false);
                    }
                    else
                    {
                        // On a match, every slot is cleared and the dialog hidden before the
                        // release packet is queued.
                        for (int i = 0; i < PetButtons.Length; i++)
                            PetButtons[i].Clear();

                        Hide();
                        Network.Enqueue(new ClientPackets.UpdatePetSystem { Pet = GameScene.User.PetSystemPets[selectedPet], ReleaseMe = true });
                    }

                    // The box is disposed after either outcome.
                    verificationBox.Dispose();
                };

                verificationBox.Show();
            }

            else if (sendpacket)
            {
                // Only summon and dismiss reach this point; releasePet stays false because release
                // is handled in the branch above.
                Update();
                Network.Enqueue(new ClientPackets.UpdatePetSystem { Pet = GameScene.User.PetSystemPets[selectedPet], SummonMe = summonPet, UnSummonMe = dismissPet, ReleaseMe = releasePet });
            }
        }

        /// <summary>
        /// Refreshes only while visible; a hidden dialog keeps its last state until Show.
        /// </summary>
        public void Update()
        {
            if (!Visible) return;
            RefreshDialog();
        }

        /// <summary>
        /// The order matters: RefreshInfo can change SelectedPetSlot by selecting the summoned pet,
        /// and RefreshUI, BeforeAfterDraw and DrawPetPreview then read that selection.
        /// </summary>
        public void RefreshDialog()
        {
            RefreshInfo();
            RefreshUI();
            BeforeAfterDraw();
            DrawPetPreview();
        }
        private void RefreshInfo()
        {
            int summonedPetButtonIndex = -1;

            for (int i = 0; i < PetButtons.Length; i++)
            {
                // With a scroll of 3, slot 0 shows pet 3 and slot 9 shows pet 12; slots past the
                // end of the list are cleared and hidden.
                int petListIndex = _scrollIndex + i;
                if (petListIndex >= GameScene.User.PetSystemPets.Count)
                {
                    PetButtons[i].Clear();
                    continue;
                }

                PetButtons[i].Visible = true;
                PetButtons[i].Update(GameScene.User.PetSystemPets[petListIndex], showing);

                // This runs only on the pass right after Show; if several slots match the summoned
                // type, the last one wins.
                if (showing && GameScene.User.PetSystemSummoned && PetButtons[i].PetType == GameScene.User.SummonedPetSystemType)
                    summonedPetButtonIndex = i;
            }

            // Cleared before SelectButton below, because SelectButton calls Update and re-enters
            // RefreshDialog, and that nested pass must not reload icons or select again.
            showing = false;

            // With 13 pets the furthest scroll is 3; with ten or fewer it is 0 and both scroll
            // buttons are hidden.
            int maxScroll = Math.Max(0, GameScene.User.PetSystemPets.Count - VisiblePetSlots);
            ScrollUpButton.Visible = maxScroll > 0;
            ScrollDownButton.Visible = maxScroll > 0;
            ScrollUpButton.Enabled = _scrollIndex > 0;
            ScrollDownButton.Enabled = _scrollIndex < maxScroll;

            if (summonedPetButtonIndex < 0) return;
            PetButtons[summonedPetButtonIndex].SelectButton();
        }
        private void RefreshUI()
        {
            int selectedPetIndex = GetSelectedPetListIndex();
            // With no valid selection, the pet details are hidden and every action button is
            // disabled.
            if (selectedPetIndex < 0)
            {
                PetImage.Visible = false;
                PetName.Visible = false;
                PetDeadline.Visible = false;
                PetInfo.Visible = false;
                PetInfo1.Visible = false;
                PetInfo2.Visible = false;
                SummonButton.Enabled = false;
                DismissButton.Enabled = false;
                DismissButton.Visible = false;
                ReleaseButton.Enabled = false;
                return;
            }

            PetImage.Visible = true;
            PetName.Visible = true;
            PetDeadline.Visible = true;
            PetInfo.Visible = true;
            PetInfo1.Visible = true;
            PetInfo2.Visible = true;
            ReleaseButton.Enabled = true;

            // When a pet is summoned, selecting that pet gives Dismiss and blocks Release;
            // selecting any other pet shows Summon in its alternate images, disabled.
            if (GameScene.User.PetSystemSummoned)
            {
                if (GameScene.User.PetSystemPets[selectedPetIndex].PetType == GameScene.User.SummonedPetSystemType)
                {
                    DismissButton.Enabled = true;
                    DismissButton.Visible = true;
                    ReleaseButton.Enabled = false;
                    SummonButton.Enabled = false;
                }
                else
                {
                    SummonButton.Index = 593;
                    SummonButton.HoverIndex = 594;
                    SummonButton.PressedIndex = 595;
                    SummonButton.Enabled = false;
                    DismissButton.Enabled = false;
                    DismissButton.Visible = false;
                }
                return;
            }

            // When nothing is summoned, Summon gets its normal images back and is enabled, and
            // Dismiss is hidden.
            DismissButton.Enabled = false;
            DismissButton.Visible = false;
            SummonButton.Index = 576;
            SummonButton.HoverIndex = 577;
            SummonButton.PressedIndex = 578;
            SummonButton.Enabled = true;
        }

        public void Process()
        {

        }

        /// <summary>
        /// Gives the selected pet's list index to the draw and click handlers. It returns -1 when
        /// ExpFG has no library, when nothing is selected, or when the selection lies past the end
        /// of the list; in the last two cases it also stops the preview animation and hides the
        /// experience bar.
        /// </summary>
        public int BeforeAfterDraw()
        {
            if (ExpFG.Library == null) return -1;

            if (SelectedPetSlot < 0)
            {
                PetImage.Animated = false;
                ExpFG.Visible = false;
                return -1;
            }

            int selectedPetIndex = GetSelectedPetListIndex();
            if (selectedPetIndex < 0)
            {
                PetImage.Animated = false;
                ExpFG.Visible = false;
                return -1;
            }

            ExpFG.Visible = true;
            return selectedPetIndex;
        }

        private void DrawPetPreview()
        {
            int selectedPet = BeforeAfterDraw();
            if (selectedPet < 0) return;

            var petInfo = GameScene.User.PetSystemPets[selectedPet];

            PetName.Text = petInfo.CustomName;
            PetInfo.Text = string.Format("Level {0}", petInfo.Level);
            PetInfo1.Text = string.Format("Exp: {0} / {1}", petInfo.Experience, petInfo.MaxExperience);
            PetInfo2.Text = string.Empty;
            // An ExpireTime of -9999 is shown as never expiring; any other value is printed as a
            // time span of that many seconds.
            if (petInfo.ExpireTime == -9999)
                PetDeadline.Text = "Expire: Never";
            else
                PetDeadline.Text = string.Format("Expire: {0}", Functions.PrintTimeSpanFromSeconds(petInfo.ExpireTime));

            PetSystemPreview.ApplyTo(PetImage, petInfo.PetType);
        }

        /// <summary>
        /// Scroll 3 and slot 2 give entry 5; the result is -1 when nothing is selected or the list
        /// has shrunk below that entry.
        /// </summary>
        private int GetSelectedPetListIndex()
        {
            if (SelectedPetSlot < 0) return -1;

            int petListIndex = _scrollIndex + SelectedPetSlot;
            if (petListIndex < 0 || petListIndex >= GameScene.User.PetSystemPets.Count) return -1;

            return petListIndex;
        }
        private void Scroll(int delta)
        {
            // The value is clamped: with 13 pets and a scroll of 3, a delta of +1 still gives 3,
            // and a delta of -1 from 0 stays at 0.
            int maxScroll = Math.Max(0, GameScene.User.PetSystemPets.Count - VisiblePetSlots);
            _scrollIndex = Math.Max(0, Math.Min(maxScroll, _scrollIndex + delta));
            // The selection is dropped and the slots cleared, because the same slot number would
            // now point at a different pet.
            SelectedPetSlot = -1;
            for (int i = 0; i < PetButtons.Length; i++)
                PetButtons[i].Clear();
            // Unlike Update, this refreshes even while the dialog is hidden.
            RefreshDialog();
        }

        public void Hide()
        {
            if (!Visible) return;

            Visible = false;
        }
        public new void Show()
        {
            if (Visible) return;

            Visible = true;
            // Makes the next RefreshInfo reload every icon and select the summoned pet.
            showing = true;
            RefreshDialog();
        }
    }

    public sealed class PetButton : MirControl
    {
        public MirImageControl SelectionImage;
        public MirLabel NameLabel;
        public MirButton IconButton;

        /// <summary>
        /// None marks a slot whose icon must be reloaded on the next Update; Clear resets it to
        /// this value.
        /// </summary>
        public PetSystemType PetType = PetSystemType.None;
        /// <summary>
        /// Slot position 0 to 9; it is copied into the dialog's SelectedPetSlot when this button is
        /// selected.
        /// </summary>
        public int idx;
        public bool Selected;

        public PetButton()
        {
            Size = new System.Drawing.Size(231, 33);

            // Starts with the Ghastly icon; Update replaces it once a pet is assigned.
            IconButton = new MirButton
            {
                Index = PetSystemDialog.GetPetIconIndex(PetSystemType.Ghastly),
                PressedIndex = PetSystemDialog.GetPetIconIndex(PetSystemType.Ghastly),
                Library = Libraries.Prguse2,
                Parent = this,
                Location = new Point(0, 0),
                Sound = SoundList.ButtonA,
            };

            IconButton.Click += PetButtonClick;
            IconButton.MouseEnter += PetButtonMouseEnter;
            IconButton.MouseLeave += PetButtonMouseLeave;

            SelectionImage = new MirImageControl
            {
                Index = 535,
                Library = Libraries.Prguse2,
                Location = new Point(-2, -2),
                Parent = this,
                NotControl = true,
                Visible = false,
            };

            // Name tag above the icon, shown only while the pointer is over it.
            NameLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(-22, -12),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Size = new Size(80, 15),
                NotControl = true,
                Visible = false
            };
        }

        /// <summary>
        /// A null pet leaves the slot as it was. The icon is reloaded when setnew is passed, when
        /// the slot is empty, or when the pet type has changed; the name is rewritten every time.
        /// </summary>
        public void Update(ClientUserPet pet, bool setnew = false)
        {
            if (pet == null) return;

            if (PetType == PetSystemType.None || PetType != pet.PetType)
                setnew = true;

            if (setnew)
            {
                PetType = pet.PetType;
                NameLabel.Text = pet.CustomName;
                int petIconIndex = PetSystemDialog.GetPetIconIndex(pet.PetType);

                IconButton.Index = petIconIndex;
                IconButton.PressedIndex = petIconIndex;
            }
            else
            {
                NameLabel.Text = pet.CustomName;
            }
        }

        private void PetButtonClick(object sender, EventArgs e)
        {
            SelectButton();
        }

        private void PetButtonMouseEnter(object sender, EventArgs e)
        {
            NameLabel.Visible = true;
        }

        private void PetButtonMouseLeave(object sender, EventArgs e)
        {
            NameLabel.Visible = false;
        }

        /// <summary>
        /// Does nothing if this slot is already selected. Otherwise it deselects every other slot
        /// of the scene's pet dialog through the private overload, which has no early return. It
        /// then selects this slot, stores idx as the dialog's selection and refreshes the dialog if
        /// it is visible.
        /// </summary>
        public void SelectButton()
        {
            if (Selected) return;

            for (int i = 0; i < GameScene.Scene.PetSystemDialog.PetButtons.Length; i++)
            {
                if (i == idx) continue;
                GameScene.Scene.PetSystemDialog.PetButtons[i].SelectButton(false);
            }
            SelectButton(true);
            GameScene.Scene.PetSystemDialog.SelectedPetSlot = idx;
            GameScene.Scene.PetSystemDialog.Update();
        }
        /// <summary>
        /// Sets only the flag and the highlight image; the dialog and the other slots are left
        /// alone.
        /// </summary>
        private void SelectButton(bool selection)
        {
            Selected = selection;
            SelectionImage.Visible = Selected;
        }
        /// <summary>
        /// Leaves the dialog's SelectedPetSlot unchanged; callers that drop the selection, such as
        /// Scroll, reset it themselves.
        /// </summary>
        public void Clear()
        {
            PetType = PetSystemType.None;
            Visible = false;
            SelectButton(false);
        }
    }
}
