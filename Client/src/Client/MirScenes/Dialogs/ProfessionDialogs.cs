/*
 * Builds the character window's page switching, header labels and item-grade glow placement, and
 * the alchemy and blacksmithing crafting windows. Every page switch method sets one page visible,
 * shows the matching tab button in its highlighted image index, and then passes the new
 * character-page state to UpdateTradeProfessionLabelVisibility. That keeps the guild and trade
 * profession labels visible only on the character page. RefreshInterface rebuilds the header,
 * class image and magic list from MapObject.User and then hides every item-effect control. The two
 * crafting windows each build their button frame and pass the buttons to a
 * TradeProfessionCraftingPanel for their profession.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public abstract partial class CharacterDialogBase : MirImageControl
    {
        /// <summary>
        /// Cuts a count to three significant figures, truncating rather than rounding, and then
        /// adds a K, M or B suffix. For 1234567, Log10 gives about 6.09, so exp is 4 and div is
        /// 10000; num becomes 1230000 and the result is "1.23M". For 12345, exp is 2, num becomes
        /// 12300, and the result is "12.3K".
        /// </summary>
        private static string FormatNumber(long num)
        {
            // For num below 100 the log term is negative, and for zero it is negative infinity, so
            // Math.Max clamps exp to 0, div to 1, and the value passes through unchanged.
            var exp = (int)Math.Max(0, Math.Log10(num) - 2);
            long div = (long)Math.Pow(10, exp);

            // Integer division followed by multiplication drops the digits below the third
            // significant one. For example, 98765 with div 1000 becomes 98000.
            num = (num / div) * div;

            // The thresholds are checked from largest to smallest, so each value gets only the
            // biggest suffix it reaches. The "0.##" format prints at most two decimals and drops
            // trailing zeros.
            if (num >= 1000000000L)
                return (((double)num) / 1000000000).ToString("0.##") + "B";

            if (num >= 1000000L)
                return (((double)num) / 1000000).ToString("0.##") + "M";

            if (num >= 1000L)
                return (((double)num) / 1000).ToString("0.##") + "K";

            // Reached only for values under 1000, which have no group separator, so this prints
            // the plain integer.
            return num.ToString("#,0");
        }

        /// <summary>
        /// Sets up the glow animation for the item in one equipment slot. It first resets the
        /// control to a default animation of 25 frames at a 100 delay. Only the Rare, Legendary,
        /// Mythical and Godly grades go on to make the control visible. When the window is wider
        /// than 30, each of these grades also gets its own NewUI start frame, a 10-frame, 150-delay
        /// animation, and a position offset from that slot's grid cell.
        /// </summary>
        public void Check(EquipmentSlot slot, MirAnimatedControl control)
        {
            // Pixel offset added to a grid cell's location to place the glow over that cell. For
            // example, a cell at (10, 20) puts the glow at (79, 98).
            int offSetX = 69;
            int offSetY = 78;

            control.Animated = true;
            control.Index = 0;
            control.AnimationCount = 0;
            // AnimationCount is zeroed first and then set to 25. These defaults remain for an
            // empty slot, for grades without a glow, and whenever the width check below fails.
            control.AnimationCount = 25;
            control.AnimationDelay = 100;
            // An empty slot leaves Visible untouched, so a glow shown earlier is not hidden here.
            if (Grid[(int)slot].Item != null)
            {
                // Grades not listed here do not change Visible. The effect controls are hidden
                // elsewhere, in RefreshInterface.
                switch (Grid[(int)slot].Item.Grade)
                {
                    case ItemGrade.Rare:
                        control.Visible = true;
                        break;
                    case ItemGrade.Legendary:
                        control.Visible = true;
                        break;
                    case ItemGrade.Mythical:
                        control.Visible = true;
                        break;
                    case ItemGrade.Godly:
                        control.Visible = true;
                        break;
                }

                // The four grade blocks exclude each other because an item has one grade.
                // Requiring Size.Width above 30 means a narrow control keeps the default 25-frame
                // setup and library, and gets no position change.
                if ((Grid[(int)slot].Item.Grade == ItemGrade.Godly) && Size.Width > 30)
                {
                    control.Library = Libraries.NewUI;
                    // Start frame for the Godly animation. The Mythical (2147), Legendary (2097)
                    // and Rare (2157) blocks differ only in this index.
                    control.Index = 2107;
                    control.AnimationCount = 10;
                    control.AnimationDelay = 150;
                    // Each slot places the glow over the Grid cell named in its case. A slot with
                    // no case here keeps the control's current location.
                    switch (slot)
                    {
                        case EquipmentSlot.Weapon:
                            control.Location = new Point(Grid[0].Location.X + offSetX, Grid[0].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Armour:
                            control.Location = new Point(Grid[1].Location.X + offSetX, Grid[1].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Helmet:
                            control.Location = new Point(Grid[2].Location.X + offSetX, Grid[2].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Torch:
                            control.Location = new Point(Grid[3].Location.X + offSetX, Grid[3].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Necklace:
                            control.Location = new Point(Grid[4].Location.X + offSetX, Grid[4].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletL:
                            control.Location = new Point(Grid[5].Location.X + offSetX, Grid[5].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletR:
                            control.Location = new Point(Grid[6].Location.X + offSetX, Grid[6].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingL:
                            control.Location = new Point(Grid[7].Location.X + offSetX, Grid[7].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingR:
                            control.Location = new Point(Grid[8].Location.X + offSetX, Grid[8].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Amulet:
                            control.Location = new Point(Grid[9].Location.X + offSetX, Grid[9].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Belt:
                            control.Location = new Point(Grid[10].Location.X + offSetX, Grid[10].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Boots:
                            control.Location = new Point(Grid[11].Location.X + offSetX, Grid[11].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Stone:
                            control.Location = new Point(Grid[12].Location.X + offSetX, Grid[12].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Mount:
                            control.Location = new Point(Grid[13].Location.X + offSetX, Grid[13].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Crystal:
                            control.Location = new Point(Grid[14].Location.X + offSetX, Grid[14].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.ShoulderPads:
                            control.Location = new Point(Grid[15].Location.X + offSetX, Grid[15].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Medalion:
                            control.Location = new Point(Grid[16].Location.X + offSetX, Grid[16].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Badge:
                            control.Location = new Point(Grid[17].Location.X + offSetX, Grid[17].Location.Y + offSetY);
                            break;
                    }
                }

                // Same placement as the Godly block, with the Mythical start frame.
                if ((Grid[(int)slot].Item.Grade == ItemGrade.Mythical) && Size.Width > 30)
                {
                    control.Library = Libraries.NewUI;
                    control.Index = 2147;
                    control.AnimationCount = 10;
                    control.AnimationDelay = 150;
                    switch (slot)
                    {
                        case EquipmentSlot.Weapon:
                            control.Location = new Point(Grid[0].Location.X + offSetX, Grid[0].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Armour:
                            control.Location = new Point(Grid[1].Location.X + offSetX, Grid[1].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Helmet:
                            control.Location = new Point(Grid[2].Location.X + offSetX, Grid[2].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Torch:
                            control.Location = new Point(Grid[3].Location.X + offSetX, Grid[3].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Necklace:
                            control.Location = new Point(Grid[4].Location.X + offSetX, Grid[4].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletL:
                            control.Location = new Point(Grid[5].Location.X + offSetX, Grid[5].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletR:
                            control.Location = new Point(Grid[6].Location.X + offSetX, Grid[6].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingL:
                            control.Location = new Point(Grid[7].Location.X + offSetX, Grid[7].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingR:
                            control.Location = new Point(Grid[8].Location.X + offSetX, Grid[8].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Amulet:
                            control.Location = new Point(Grid[9].Location.X + offSetX, Grid[9].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Belt:
                            control.Location = new Point(Grid[10].Location.X + offSetX, Grid[10].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Boots:
                            control.Location = new Point(Grid[11].Location.X + offSetX, Grid[11].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Stone:
                            control.Location = new Point(Grid[12].Location.X + offSetX, Grid[12].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Mount:
                            control.Location = new Point(Grid[13].Location.X + offSetX, Grid[13].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Crystal:
                            control.Location = new Point(Grid[14].Location.X + offSetX, Grid[14].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.ShoulderPads:
                            control.Location = new Point(Grid[15].Location.X + offSetX, Grid[15].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Medalion:
                            control.Location = new Point(Grid[16].Location.X + offSetX, Grid[16].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Badge:
                            control.Location = new Point(Grid[17].Location.X + offSetX, Grid[17].Location.Y + offSetY);
                            break;
                    }
                }

                // Same placement as the Godly block, with the Legendary start frame.
                if ((Grid[(int)slot].Item.Grade == ItemGrade.Legendary) && Size.Width > 30)
                {
                    control.Library = Libraries.NewUI;
                    control.Index = 2097;
                    control.AnimationCount = 10;
                    control.AnimationDelay = 150;
                    switch (slot)
                    {
                        case EquipmentSlot.Weapon:
                            control.Location = new Point(Grid[0].Location.X + offSetX, Grid[0].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Armour:
                            control.Location = new Point(Grid[1].Location.X + offSetX, Grid[1].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Helmet:
                            control.Location = new Point(Grid[2].Location.X + offSetX, Grid[2].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Torch:
                            control.Location = new Point(Grid[3].Location.X + offSetX, Grid[3].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Necklace:
                            control.Location = new Point(Grid[4].Location.X + offSetX, Grid[4].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletL:
                            control.Location = new Point(Grid[5].Location.X + offSetX, Grid[5].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletR:
                            control.Location = new Point(Grid[6].Location.X + offSetX, Grid[6].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingL:
                            control.Location = new Point(Grid[7].Location.X + offSetX, Grid[7].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingR:
                            control.Location = new Point(Grid[8].Location.X + offSetX, Grid[8].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Amulet:
                            control.Location = new Point(Grid[9].Location.X + offSetX, Grid[9].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Belt:
                            control.Location = new Point(Grid[10].Location.X + offSetX, Grid[10].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Boots:
                            control.Location = new Point(Grid[11].Location.X + offSetX, Grid[11].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Stone:
                            control.Location = new Point(Grid[12].Location.X + offSetX, Grid[12].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Mount:
                            control.Location = new Point(Grid[13].Location.X + offSetX, Grid[13].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Crystal:
                            control.Location = new Point(Grid[14].Location.X + offSetX, Grid[14].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.ShoulderPads:
                            control.Location = new Point(Grid[15].Location.X + offSetX, Grid[15].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Medalion:
                            control.Location = new Point(Grid[16].Location.X + offSetX, Grid[16].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Badge:
                            control.Location = new Point(Grid[17].Location.X + offSetX, Grid[17].Location.Y + offSetY);
                            break;
                    }
                }

                // Same placement as the Godly block, with the Rare start frame.
                if ((Grid[(int)slot].Item.Grade == ItemGrade.Rare) && Size.Width > 30)
                {
                    control.Library = Libraries.NewUI;
                    control.Index = 2157;
                    control.AnimationCount = 10;
                    control.AnimationDelay = 150;
                    switch (slot)
                    {
                        case EquipmentSlot.Weapon:
                            control.Location = new Point(Grid[0].Location.X + offSetX, Grid[0].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Armour:
                            control.Location = new Point(Grid[1].Location.X + offSetX, Grid[1].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Helmet:
                            control.Location = new Point(Grid[2].Location.X + offSetX, Grid[2].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Torch:
                            control.Location = new Point(Grid[3].Location.X + offSetX, Grid[3].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Necklace:
                            control.Location = new Point(Grid[4].Location.X + offSetX, Grid[4].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletL:
                            control.Location = new Point(Grid[5].Location.X + offSetX, Grid[5].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.BraceletR:
                            control.Location = new Point(Grid[6].Location.X + offSetX, Grid[6].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingL:
                            control.Location = new Point(Grid[7].Location.X + offSetX, Grid[7].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.RingR:
                            control.Location = new Point(Grid[8].Location.X + offSetX, Grid[8].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Amulet:
                            control.Location = new Point(Grid[9].Location.X + offSetX, Grid[9].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Belt:
                            control.Location = new Point(Grid[10].Location.X + offSetX, Grid[10].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Boots:
                            control.Location = new Point(Grid[11].Location.X + offSetX, Grid[11].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Stone:
                            control.Location = new Point(Grid[12].Location.X + offSetX, Grid[12].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Mount:
                            control.Location = new Point(Grid[13].Location.X + offSetX, Grid[13].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Crystal:
                            control.Location = new Point(Grid[14].Location.X + offSetX, Grid[14].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.ShoulderPads:
                            control.Location = new Point(Grid[15].Location.X + offSetX, Grid[15].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Medalion:
                            control.Location = new Point(Grid[16].Location.X + offSetX, Grid[16].Location.Y + offSetY);
                            break;
                        case EquipmentSlot.Badge:
                            control.Location = new Point(Grid[17].Location.X + offSetX, Grid[17].Location.Y + offSetY);
                            break;
                    }
                }
            }
        }
        private void CharacterDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// The guard makes repeated Hide calls do nothing.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }
        /// <summary>
        /// ClearCoolDowns runs only when the window goes from hidden to visible, because a second
        /// Show call returns at the guard.
        /// </summary>
        public void Show()
        {
            if (Visible) return;
            Visible = true;
            ClearCoolDowns();
        }

        /// <summary>
        /// An inspect window keeps its current page and labels. When the player's own character
        /// page is shown, the weapon state view is shown too, and the mount dialog is hidden.
        /// </summary>
        public void ShowCharacterPage()
        {
            if (IsInspect) return;

            WeaponState.Visible = true;
            CharacterPage.Visible = true;
            StatusPage.Visible = false;
            StatePage.Visible = false;
            SkillPage.Visible = false;
            mountDialog.Hide();
            // Tab images pair normal and highlighted frames: Character 1960/1961, Status
            // 1963/1964, State 1966/1967, Skill 1969/1970, Mount 2170/2171. Only the active tab
            // gets its second frame.
            CharacterButton.Index = 1961;
            StatusButton.Index = 1963;
            StateButton.Index = 1966;
            SkillButton.Index = 1969;
            MountButton.Index = 2170;

            GuildLabel.Visible = true;
            // Passing true lets the profession label show if the user has a profession.
            UpdateTradeProfessionLabelVisibility(true);
        }
        /// <summary>
        /// Unlike ShowCharacterPage, this has no inspect guard. The guild label is hidden because
        /// it belongs only on the character page.
        /// </summary>
        private void ShowStatusPage()
        {
            CharacterPage.Visible = false;
            StatusPage.Visible = true;
            StatePage.Visible = false;
            SkillPage.Visible = false;
            mountDialog.Hide();

            WeaponState.Visible = false;

            CharacterButton.Index = 1960;
            StatusButton.Index = 1964;
            StateButton.Index = 1966;
            SkillButton.Index = 1969;
            MountButton.Index = 2170;

            GuildLabel.Visible = false;
            UpdateTradeProfessionLabelVisibility(false);
        }
        /// <summary>
        /// Gives the profession label its visibility for the given page state. The label is visible
        /// only when the character page is visible, a user object exists, and that user's
        /// profession is not None.
        /// </summary>
        private void UpdateTradeProfessionLabelVisibility(bool characterPageVisible)
        {
            // Returns early when the label has not been created, so the calls from the page switch
            // methods do not fail.
            if (TradeProfessionLabel == null) return;

            // An inspect window keeps whatever visibility the label already has. The checks below
            // read MapObject.User, which is the local player rather than the inspected one.
            if (IsInspect)
            {
                return;
            }

            TradeProfessionLabel.Visible = characterPageVisible
                && MapObject.User != null
                && MapObject.User.TradeProfession != TradeProfessionType.None;
        }
        /// <summary>
        /// Hides the other pages and the weapon state view, highlights only the State tab, and
        /// hides the header labels.
        /// </summary>
        private void ShowStatePage()
        {
            CharacterPage.Visible = false;
            StatusPage.Visible = false;
            StatePage.Visible = true;
            SkillPage.Visible = false;
            mountDialog.Hide();

            CharacterButton.Index = 1960;
            StatusButton.Index = 1963;
            StateButton.Index = 1967;
            SkillButton.Index = 1969;
            WeaponState.Visible = false;
            MountButton.Index = 2170;

            GuildLabel.Visible = false;
            UpdateTradeProfessionLabelVisibility(false);
        }
        /// <summary>
        /// Besides switching pages, this calls ClearCoolDowns each time the skill page is opened,
        /// as Show does when the window appears.
        /// </summary>
        public void ShowSkillPage()
        {
            CharacterPage.Visible = false;
            StatusPage.Visible = false;
            StatePage.Visible = false;
            SkillPage.Visible = true;
            mountDialog.Hide();

            CharacterButton.Index = 1960;
            StatusButton.Index = 1963;
            StateButton.Index = 1966;
            SkillButton.Index = 1970;
            MountButton.Index = 2170;

            WeaponState.Visible = false;

            GuildLabel.Visible = false;
            UpdateTradeProfessionLabelVisibility(false);
            ClearCoolDowns();
        }
        /// <summary>
        /// Page state changes only when mountDialog.Show returns true. If it returns false, the
        /// current page, tab images and labels stay as they were.
        /// </summary>
        public void ShowMountPage()
        {
            if (mountDialog.Show())
            {
                CharacterPage.Visible = false;
                StatusPage.Visible = false;
                StatePage.Visible = false;
                SkillPage.Visible = false;

                CharacterButton.Index = 1960;
                StatusButton.Index = 1963;
                WeaponState.Visible = false;
                StateButton.Index = 1966;
                SkillButton.Index = 1969;
                MountButton.Index = 2171;

                GuildLabel.Visible = false;
                UpdateTradeProfessionLabelVisibility(false);
            }
        }

        /// <summary>
        /// Calls Dispose on each magic slot's CoolDown object. It walks the whole Magics array,
        /// including slots that RefreshInterface has hidden.
        /// </summary>
        private void ClearCoolDowns()
        {
            for (int i = 0; i < Magics.Length; i++)
            {
                Magics[i].CoolDown.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the window for the local player: background, character body image, class icon,
        /// name and header labels, magic slots, and item effects. Inspect windows skip all of it.
        /// </summary>
        private void RefreshInterface()
        {
            if (IsInspect) return;

            Index = 2517; //Background

            // The body image takes an attachment only for an Archer wearing armour in Grid[1]. In
            // every other case null is passed to GetCharacterPageBodyIndex.
            ItemInfo attachment = null;
            if (MapObject.User.Class == MirClass.Archer && Grid[1].Item != null)
                attachment = ResolveArcherArmourForCharacterPage(Grid[1].Item, MapObject.User.Level, MapObject.User.Class);

            CharacterPage.Index = GetCharacterPageBodyIndex(MapObject.User.Class, MapObject.User.Gender, attachment); //Character

            // Class icons are shared. Taoist and Monk both use 102, and Necromancer uses Wizard's
            // 101.
            switch(MapObject.User.Class)
            {
                case MirClass.Warrior:
                    ClassImage.Index = 100;
                    break;
                case MirClass.Wizard:
                    ClassImage.Index = 101;
                    break;
                case MirClass.Taoist:
                case MirClass.Monk:
                    ClassImage.Index = 102;
                    break;
                case MirClass.Assassin:
                    ClassImage.Index = 103;
                    break;
                case MirClass.Archer:
                    ClassImage.Index = 104;
                    break;
                case MirClass.Necromancer:
                    ClassImage.Index = 101;
                    break;
            }

            // The name must be set before UpdateCharacterHeaderLabels, which positions NameLabel
            // by its text length.
            NameLabel.Text = MapObject.User.Name;

            UpdateCharacterHeaderLabels();

            // The magic slots show a window of the user's magic list that begins at StartIndex.
            // For example, with 10 slots, StartIndex 10 and 14 known magics, slots 0 to 3 show
            // magics 10 to 13 and slots 4 to 9 are hidden.
            for (int i = 0; i < Magics.Length; i++)
            {
                if (i + StartIndex >= MapObject.User.Magics.Count)
                {
                    Magics[i].Visible = false;
                    continue;
                }

                Magics[i].Visible = true;

                Magics[i].Update(MapObject.User.Magics[i + StartIndex]);
            }

            // All sixteen item-effect controls are hidden on each refresh. Check is the shown
            // method that can make such a control visible again.
            WeaponStateEffect.Visible = false;
            ArmourStateEffect.Visible = false;
            WeaponEffect.Visible = false;
            ArmourEffect.Visible = false;
            BraceletLEffect.Visible = false;
            RingLEffect.Visible = false;
            BeltEffect.Visible = false;
            BootsEffect.Visible = false;
            StoneEffect.Visible = false;
            ShoulderPadsEffect.Visible = false;
            CrystalEffect.Visible = false;
            MedalionEffect.Visible = false;
            HelmetEffect.Visible = false;
            NecklaceEffect.Visible = false;
            BraceletREffect.Visible = false;
            RingREffect.Visible = false;
        }

        /// <summary>
        /// Places the name, guild and profession labels. The guild and profession labels move left
        /// as their text gets longer, and the profession label moves down a row when a guild line
        /// is present.
        /// </summary>
        private void UpdateCharacterHeaderLabels()
        {
            // The name's X comes from the window width and name length, and its Y is fixed at 35.
            NameLabel.Location = new Point(GetCharacterNameLocationX(Size.Width, NameLabel.Text.Length), 35);

            var hasGuild = !string.IsNullOrEmpty(MapObject.User.GuildName);
            if (hasGuild)
            {
                GuildLabel.Text = MapObject.User.GuildName + " - " + MapObject.User.GuildRankName;
                // X is the window width minus 220 and minus two pixels per character. With a width
                // of 400 and a 20-character text, the label starts at x 140.
                GuildLabel.Location = new Point(Size.Width - (220 + GuildLabel.Text.Length * 2), 62);
                // The guild label follows the character page's visibility, so it stays hidden when
                // the header is refreshed while another page is open.
                GuildLabel.Visible = CharacterPage.Visible;
            }
            else
            {
                GuildLabel.Visible = false;
            }

            var displayName = GetTradeProfessionDisplayName(MapObject.User.TradeProfession);
            if (!string.IsNullOrEmpty(displayName))
            {
                TradeProfessionLabel.Text = displayName;
                // The profession label takes row 80, under the guild line, when there is a guild,
                // and otherwise takes the guild's row at 62.
                var profY = hasGuild ? 80 : 62;
                TradeProfessionLabel.Location = new Point(Size.Width - (220 + TradeProfessionLabel.Text.Length * 2), profY);
                // Visibility is left to the shared helper so that the character page, user and
                // None checks stay in one place.
                UpdateTradeProfessionLabelVisibility(CharacterPage.Visible);
            }
            else
            {
                TradeProfessionLabel.Visible = false;
            }
        }

        /// <summary>
        /// Returns null for None or any other unlisted value. UpdateCharacterHeaderLabels treats
        /// null as a signal to hide the profession label.
        /// </summary>
        private static string GetTradeProfessionDisplayName(TradeProfessionType type)
        {
            switch (type)
            {
                case TradeProfessionType.Blacksmithing: return "Blacksmithing";
                case TradeProfessionType.Alchemy: return "Alchemy";
                case TradeProfessionType.JewelCrafting: return "Jewelcrafting";
                case TradeProfessionType.Enchanting: return "Enchanting";
                case TradeProfessionType.Herbalism: return "Herbalism";
                case TradeProfessionType.ShardCrafting: return "Shardcrafting";
                default: return null;
            }
        }

        /// <summary>
        /// Linear search of the equipment grid for the item with this UniqueID. It returns the
        /// first matching cell, or null when no item matches, including when every cell is empty.
        /// </summary>
        public MirItemCell GetCell(ulong id)
        {
            for (int i = 0; i < Grid.Length; i++)
                if (Grid[i].Item != null && Grid[i].Item.UniqueID == id) return Grid[i];

            return null;
        }
    }

    /// <summary>
    /// Crafting window for alchemy. It draws the NewUI frame image 2691 at a fixed 765 by 675 size
    /// and builds the craft, scroll, up, down and close buttons at fixed pixel positions.
    /// </summary>
    public sealed class AlchemyDialog : MirImageControl
    {
        /// <summary>
        /// Button fields kept public so the code that creates this dialog can reach them. Crafting
        /// behaviour for these buttons is attached by the TradeProfessionCraftingPanel built in the
        /// constructor.
        /// </summary>
        public MirButton CraftButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        public AlchemyDialog()
        {
            Index = 2691;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(101, 572),
                Size = new Size(300, 84),
                Library = Libraries.NewUI,
                Index = 2673,
                HoverIndex = 2674,
                PressedIndex = 2675,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(716, 141),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(713, 121),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(713, 396),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 20),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // Closing only hides the window; the dialog and its panel stay alive for the next
            // Show.
            CloseButton.Click += (o, e) => Hide();

            // The panel is given the profession, this dialog, and the craft, up and down buttons.
            // The scroll bar button is not passed to it here. The returned reference is discarded,
            // so this dialog keeps no field pointing at the panel.
            _ = new TradeProfessionCraftingPanel(TradeProfessionType.Alchemy, this, CraftButton, UpButton, DownButton);
            // Called after the panel has been constructed, with every button of the frame. The
            // last argument is null because alchemy has no refine button.
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, ScrollBarButton, UpButton, DownButton, CloseButton, null);
        }

        /// <summary>
        /// Each Show call places the window with ProfessionDialogPlacement.CenterTop before making
        /// it visible, so the window returns to that spot even after it was dragged, since the
        /// dialog is Movable.
        /// </summary>
        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }
        /// <summary>
        /// Unlike CharacterDialogBase.Hide, this has no guard and always sets Visible to false.
        /// </summary>
        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Crafting window for blacksmithing. It is built like AlchemyDialog but uses frame image 2692
    /// and slightly different button positions, and it adds a refine button that opens a
    /// server-side refine view.
    /// </summary>
    public sealed class BlacksmithingDialog : MirImageControl
    {
        public MirButton CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        public BlacksmithingDialog()
        {
            Index = 2692;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(112, 547),
                Size = new Size(267, 66),
                Library = Libraries.NewUI,
                Index = 2676,
                HoverIndex = 2677,
                PressedIndex = 2678,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // The only button here drawn from Libraries.Title rather than NewUI.
            RefineButton = new MirButton
            {
                Parent = this,
                Location = new Point(40, 138),
                Size = new Size(48, 25),
                Library = Libraries.Title,
                Index = 798,
                HoverIndex = 799,
                PressedIndex = 800,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // The window is hidden before the request is queued, so it is already closed while the
            // refine view is requested. Profession = 1 is the value this request sends.
            RefineButton.Click += (o, e) =>
            {
                Hide();
                Network.Enqueue(new ClientPackets.ProfessionSelfRefineOpen { Profession = 1 });
            };

            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(717, 144),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(714, 124),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(714, 406),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 29),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            // Same panel setup as alchemy, with the Blacksmithing profession. Only the craft, up
            // and down buttons are passed in.
            _ = new TradeProfessionCraftingPanel(TradeProfessionType.Blacksmithing, this, CraftButton, UpButton, DownButton);
            // Includes RefineButton as the sixth argument, where alchemy passes null.
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, ScrollBarButton, UpButton, DownButton, CloseButton, RefineButton);
        }

        /// <summary>
        /// Re-centres the window on each Show, as AlchemyDialog.Show does.
        /// </summary>
        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }
        public void Hide()
        {
            Visible = false;
        }
    }
}
