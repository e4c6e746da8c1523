/*
 * Builds the character window in one constructor and redraws its content on every frame. Four
 * pages share one spot on the dialog: the figure page with its equipment cells, two stat pages and
 * a six-slot skill page, switched by side buttons that are hidden in inspect mode. While the
 * figure page draws, its AfterDraw handler paints the armour and the helmet or hair, sets up the
 * weapon sprite control, and looks up per-image glow settings for the animated effect controls.
 * The stat pages copy the player's values into labels just before they draw, and Next and Back
 * page the skill list six at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirObjects;
using Client.MirSounds;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// This is a base class, that either MyCharacterDialog Or OtherCharacterDialog class should inherit from.
    /// If added and fixed for any dialog, should add and fix it for both.
    /// </summary>
    public abstract partial class CharacterDialogBase : MirImageControl
    {
        /// <summary>
        /// Set once by the constructor. The draw handler reads it to decide whose level, class,
        /// gender and hair drive the figure. It also decides, at construction time only, whether
        /// the four page buttons show and whether cells use the Inspect or Equipment grid type.
        /// Changing it later therefore affects only the drawing, not those controls. The status and
        /// state pages read MapObject.User whatever this holds.
        /// </summary>
        public bool IsInspect = false;
        /// <summary>
        /// Added to the base 441 in the inspected hair image formula. It is read only when
        /// IsInspect is set, the helmet slot is empty and the inspected class is neither Monk nor
        /// Archer. For a male Assassin with hair 3 the image is 441 + 3 + 20 = 464.
        /// </summary>
        public byte InspectHair = 0;
        /// <summary>
        /// Used instead of the player's gender when IsInspect is set. It picks the helmet offset,
        /// the Archer head image (2449 for Male, 2450 otherwise), and the +20, +42 terms and
        /// offsets of the inspected hair formula.
        /// </summary>
        public MirGender InspectGender = MirGender.Male;
        /// <summary>
        /// Replaces the player's class in every inspect-mode lookup: GetRealItem for armour and
        /// weapon, the helmet offset and the hair branch. Because the default is Assassin, an
        /// inspected figure drawn before a caller sets the class takes the Assassin hair offsets,
        /// for example (4, 25) with the default Male.
        /// </summary>
        public MirClass InspectClass = MirClass.Assassin;

        /// <summary>
        /// Every child control is built here in one pass. Handlers attached near the top, such as
        /// the figure page's AfterDraw, use the grid cells, WeaponState and the effect controls
        /// that are created much further down. That works because the handlers run only on a later
        /// draw or click, after the constructor has returned. The inspect flag must come in here
        /// because initializers below read it.
        /// </summary>
        public CharacterDialogBase(bool inspect = false)
        {
            // Assigned before anything else because the Visible values of the page buttons and the
            // GridType of every cell below are computed from it.
            IsInspect = inspect;
            Index = 2517;
            Library = Libraries.NewUI;
            // Sets the dialog's left edge to the screen width minus the dialog width, so its right
            // edge meets the screen's right edge and its top sits at y 0. With a 1024 wide screen
            // and a 400 wide dialog the window starts at x 624.
            Location = new Point(Settings.ScreenWidth - Size.Width, 0);
            Movable = true;
            Sort = true;

            // RefreshInterface runs before every draw of the dialog, so the pages follow the
            // current state without callers asking for a refresh. The skill paging buttons also
            // call it directly so that a page change shows at once.
            BeforeDraw += (o, e) => RefreshInterface();

            // The figure page is the parent of every equipment cell, so the cell locations below
            // are relative to its (70, 78) offset inside the dialog. NotControl is false here,
            // which lets it take the key presses wired next. The Status and Skill pages use the
            // same position and the State page one pixel lower; all three start hidden, leaving
            // this page the visible one.
            CharacterPage = new MirImageControl
            {
                Index = 1972,
                Parent = this,
                Library = Libraries.NewUI,
                NotControl = false,
                DrawControlTexture = true,
                Location = new Point(70, 78)
            };
            CharacterPage.KeyPress += CharacterDialog_KeyPress;
            // Runs each time the figure page finishes drawing, so everything below is painted over
            // the page background. Armour and the helmet or hair are drawn here directly. The
            // weapon sprite and every glow overlay are separate child controls, so this handler
            // only sets their Index, Location and animation properties, and they draw in their own
            // pass. Every lookup repeats on each frame, which makes equipping or removing an item
            // show on the next draw.
            CharacterPage.AfterDraw += (o, e) =>
            {

                // Without the item sprite library nothing can be drawn, so the handler returns
                // before touching any control. The effect controls then keep whatever settings
                // they last had.
                if (Libraries.StateItems == null) return;

                // Shared by the armour and weapon lookups. Each block assigns it afresh before
                // reading it, so no value carries over from one slot to another.
                ItemInfo realItem = null;

                Point p = Point.Empty;
                // DisplayLocation here is the dialog's own, because the lambda runs in the
                // dialog's constructor and not on CharacterPage. The anchor p is the dialog origin
                // plus (100, 25), and both the armour sprite and the hair sprite are drawn at it.
                // With the dialog at (624, 0) the anchor is (724, 25).
                p = new Point(DisplayLocation.X + 100, DisplayLocation.Y + 25);

                // Each slot's glow control is passed to Check before the per-item tables further
                // down run. Because those tables write their controls afterwards, their values are
                // the ones in force when the controls draw this frame. WeaponEffect, ArmourEffect,
                // ShoulderPadsEffect and CrystalEffect are written by no table below, so Check is
                // the only code here that touches them.
                Check(EquipmentSlot.Weapon, WeaponEffect);
                Check(EquipmentSlot.Armour, ArmourEffect);
                Check(EquipmentSlot.Helmet, HelmetEffect);
                Check(EquipmentSlot.Necklace, NecklaceEffect);
                Check(EquipmentSlot.BraceletR, BraceletREffect);
                Check(EquipmentSlot.BraceletL, BraceletLEffect);
                Check(EquipmentSlot.RingR, RingREffect);
                Check(EquipmentSlot.RingL, RingLEffect);
                Check(EquipmentSlot.Belt, BeltEffect);
                Check(EquipmentSlot.Boots, BootsEffect);
                Check(EquipmentSlot.Stone, StoneEffect);
                Check(EquipmentSlot.ShoulderPads, ShoulderPadsEffect);
                Check(EquipmentSlot.Crystal, CrystalEffect);
                Check(EquipmentSlot.Medalion, MedalionEffect);

                // Armour is drawn first so that the helmet or hair drawn later lands on top of it.
                // GetRealItem resolves the cell's ItemInfo against either the inspected level and
                // class or the player's own. The returned item's Image is the sprite drawn at p.
                if (Grid[1].Item != null)
                {
                    if (IsInspect) realItem = Functions.GetRealItem(Grid[1].Item.Info, InspectLevel, InspectClass, GameScene.ItemInfoList);
                    else realItem = Functions.GetRealItem(Grid[1].Item.Info, MapObject.User.Level, MapObject.User.Class, GameScene.ItemInfoList);
                    Libraries.StateItems.Draw(realItem.Image, p, Color.White, true); // Needing to offset the cross
                }

                // The weapon sprite is not drawn here. Instead the WeaponState child control is
                // shown and pointed at the resolved image, and it is hidden again whenever the
                // weapon slot is empty, so the last weapon does not stay on screen.
                if (Grid[0].Item != null)
                {
                    if (IsInspect) realItem = Functions.GetRealItem(Grid[0].Item.Info, InspectLevel, InspectClass, GameScene.ItemInfoList);
                    else realItem = Functions.GetRealItem(Grid[0].Item.Info, MapObject.User.Level, MapObject.User.Class, GameScene.ItemInfoList);
                    // Visible is set to true on every frame that has a weapon, because the else
                    // branch below sets it false whenever the slot is empty. Without this line, a
                    // weapon equipped after an empty frame would never appear.
                    WeaponState.Visible = true;
                    WeaponState.Index = realItem.Image;
                    WeaponState.Library = Libraries.StateItems;
                    // Placed relative to the dialog's right edge: with a 400 wide dialog the
                    // sprite sits at (58, 25) in dialog space. WeaponState is a child of the
                    // dialog, not of the figure page, so these coordinates do not include the
                    // page's (70, 78) offset.
                    WeaponState.Location = new Point(Size.Width - 342, 25);
                }
                else
                    WeaponState.Visible = false;

                // When a helmet is worn, its sprite is drawn in place of the hair. Unlike the
                // armour and weapon, the helmet image is taken straight from the cell's ItemInfo
                // without going through GetRealItem.
                if (Grid[2].Item != null)
                {
                    // Class and gender come from the inspect fields or from the player, the same
                    // source used for the armour lookup above. Both are passed to
                    // GetCharacterPageHelmetOffset.
                    MirClass Class = IsInspect ? InspectClass : MapObject.User.Class;
                    MirGender Gender = IsInspect ? InspectGender : MapObject.User.Gender;

                    Point PC;

                    // In game bug with helmets, the visual never stops the bounce. So I just put it a weird offset.
                    Point offSet = GetCharacterPageHelmetOffset(Class, Gender);
                    // The helmet anchor is the dialog origin plus (97, 29) plus a per-class,
                    // per-gender offset. With a zero offset and the dialog at (624, 0), the anchor
                    // is (721, 29).
                    PC = new Point(DisplayLocation.X + 97 + offSet.X, DisplayLocation.Y + 29 + offSet.Y);

                    // Drawn five pixels above the anchor, so in the example above the sprite lands
                    // at (721, 24). The casts change nothing because PC already holds ints.
                    Libraries.StateItems.Draw(Grid[2].Item.Info.Image, new Point((int)PC.X, (int)PC.Y - 5), Color.White, true); //Needs some adjusting
                }
                else
                {

                    // No helmet is worn, so the bare head is drawn instead, chosen by class and
                    // gender below.
                    MirClass Class = IsInspect ? InspectClass : MapObject.User.Class;

                    if (Class != MirClass.Monk) // Do not need no hat on monk :D
                    {
                        // The initial 0 is never used for drawing, because every class that gets
                        // past the Monk check falls into one of the three branches below, and each
                        // assigns image.
                        int image = 0;
                        int offsetX = 0;
                        int offsetY = 0;
                        MirGender Gender = IsInspect ? InspectGender : MapObject.User.Gender;
                        // Archers get a fixed head image per gender and ignore the hair value
                        // entirely; both offsets are -2.
                        if (Class == MirClass.Archer)
                        {
                            image = Gender == MirGender.Male ? 2449 : 2450;
                            offsetX = -2;
                            offsetY = -2;
                        }
                        else if (IsInspect)
                        {
                            // The hair image is 441 plus the hair value, plus 20 for a male
                            // Assassin, plus 42 for any female. A female Warrior with hair 1 gives
                            // 441 + 1 + 42 = 484. A female Assassin gets no +20, so hair 1 also
                            // gives 484, while a male Assassin with hair 1 gives 462.
                            image = 441 + InspectHair + (InspectClass == MirClass.Assassin && InspectGender == MirGender.Male ? 20 : 0) + (InspectGender == MirGender.Male ? 0 : 42);
                            // Assassins are shifted right and down: (4, 25) for males and (2, 18)
                            // for females. Every other class uses (-2, -2). With p at (724, 25), a
                            // male Assassin's hair is drawn at (728, 50).
                            offsetX = InspectClass == MirClass.Assassin ? (InspectGender == MirGender.Male ? 4 : 2) : -2;
                            offsetY = InspectClass == MirClass.Assassin ? (InspectGender == MirGender.Male ? 25 : 18) : -2;
                        }
                        else
                        {
                            // The same formula for the player's own figure, read from
                            // MapObject.User. Here the female Assassin X offset is 1, where the
                            // inspect branch uses 2.
                            image = 441 + MapObject.User.Hair + (MapObject.User.Class == MirClass.Assassin && MapObject.User.Gender == MirGender.Male ? 20 : 0) + (MapObject.User.Gender == MirGender.Male ? 0 : 42);
                            offsetX = MapObject.User.Class == MirClass.Assassin ? (MapObject.User.Gender == MirGender.Male ? 4 : 1) : -2;
                            offsetY = MapObject.User.Class == MirClass.Assassin ? (MapObject.User.Gender == MirGender.Male ? 25 : 18) : -2;
                        }

                        // These numbers are guesses, they seem to fit well.
                        Libraries.Prguse.Draw(image, new Point(p.X + offsetX, p.Y + offsetY), Color.White, true);
                    }
                
                }

                // The second armour lookup, this time to set up the armour glow. realItem is
                // recomputed with the same level and class, so the Image matched below is the same
                // one drawn at the start of the handler.
                if (Grid[1].Item != null)
                {
                    if (IsInspect) realItem = Functions.GetRealItem(Grid[1].Item.Info, InspectLevel, InspectClass, GameScene.ItemInfoList);
                    else realItem = Functions.GetRealItem(Grid[1].Item.Info, MapObject.User.Level, MapObject.User.Class, GameScene.ItemInfoList);


                    if (GameScene.User.WingEffect == 1 || GameScene.User.WingEffect == 2)
                    {
                        int effectbase = (GameScene.User.WingEffect == 1) ? 2 : 4;
                        int genderOfs = (MapObject.User.Gender == MirGender.Male ? 0 : 1);
                    }

                    // Maps the resolved armour image to glow settings on ArmourStateEffect. Each
                    // case writes Visible, Animated, Index and Location, and most also write
                    // AnimationCount and Blending. Any property a case leaves out keeps the value
                    // the control held when the switch began. Locations here are given before a
                    // fixed (78, 82) shift applied right after the switch, so (149, 140) ends at
                    // (227, 222).
                    switch (realItem.Image)
                    {
                        // Two images share one setting. This case sets no AnimationCount, so the
                        // count is whatever the control already held, 14 from construction if
                        // nothing else has changed it. After the shift the glow sits at (227,
                        // 222).
                        case 7128:
                        case 7129:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2820;
                            ArmourStateEffect.Location = new Point(149, 140);
                            break;

                        // After the shift this glow is at (230, 272). The next pair uses the same
                        // spot and differs only in Index and in an AnimationCount of 14 instead of
                        // 10.
                        case 6628:
                        case 6629:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2394;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(152, 190);
                            break;

                        // Same Location as the 6628 pair, so switching between these armours
                        // changes only Index and AnimationCount; the glow does not move.
                        case 6638:
                        case 6639:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2405;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(152, 190);
                            break;

                        // Ends at (230, 260) after the shift, twelve pixels above the two pairs
                        // before it.
                        case 6644:
                        case 6645:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2610;
                            ArmourStateEffect.AnimationCount = 13;
                            ArmourStateEffect.Location = new Point(152, 178);
                            break;

                        // Final position (228, 222), one pixel right of the 7128 pair, with
                        // AnimationCount 14.
                        case 7130:
                        case 7131:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2900;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(150, 140);
                            break;

                        // Lands at (223, 232) once shifted, with AnimationCount 11.
                        case 7122: 
                        case 7123: 
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2960;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(145, 150);
                            break;

                        // Lands at (228, 262) once shifted, also with AnimationCount 11.
                        case 6642:
                        case 6643:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2538;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(150, 180);
                            break;

                        // The pre-shift Location (4, 0) is near the origin, unlike the cases
                        // around it. After the shift the glow therefore sits at (82, 82), which is
                        // almost exactly the shift itself.
                        case 8164: // Desperado Armour
                        case 8165:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1520;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(4, 0);
                            break;

                        // From here on, most images have a case of their own instead of sharing
                        // one with a partner. This one ends at (232, 262).
                        case 7499:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3274;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 180);
                            break;

                        // Four pixels left of 7499: (228, 262) after the shift.
                        case 7500:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3284;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(150, 180);
                            break;

                        // This case and the next share the pre-shift spot (156, 140), which
                        // becomes (234, 222). They differ in Index and in AnimationCount, 12
                        // against 11.
                        case 7501:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3294;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(156, 140);
                            break;

                        case 7502:
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3314;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(156, 140);
                            break;

                        // Ends at (216, 216) after the shift. The next case sits two pixels right
                        // and four up, at (218, 212).
                        case 7268: 
                            ArmourStateEffect.Blending = true; ;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3140;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 134);
                            break;

                        case 7269: 
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3150;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        // Ends at (240, 262). The case that follows ends at (228, 258).
                        case 6328:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3454;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(162, 180);
                            break;

                        case 6329: 
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3474;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(150, 176);
                            break;

                        // This case and the next share Location (138, 132) and AnimationCount 10,
                        // landing at (216, 214); only Index differs.
                        case 7707: // Sword Knight Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3814;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 132);
                            break;

                        case 7708:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3824;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 132);
                            break;

                        // Same Index, AnimationCount and Location as case 8850 further down, and
                        // the next case matches 8851 the same way. These four images therefore
                        // produce identical glows in pairs.
                        case 7507: // Lance Master Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3374;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(156, 170);
                            break;

                        case 7508:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3394;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(154, 168);
                            break;

                        // Ends at (216, 216), the same spot as case 7268.
                        case 8195:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4540;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 134);
                            break;

                        // Three single-image cases follow, each with AnimationCount 10 near (138,
                        // 136), which becomes (216, 218) after the shift.
                        case 9661: // Dragon Slayer Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6220;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 136);
                            break;

                        case 9680: // Shadow Lord Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6230;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 134);
                            break;

                        case 9681: // Soul Fender Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6240;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 136);
                            break;

                        // This case and the next share X 154; after the shift they sit at (232,
                        // 214) and (232, 210).
                        case 9651: // Guardian Exe Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6090;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 132);
                            break;

                        case 9652: // Seeker Sw Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6100;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 128);
                            break;

                        // This case and the next leave Blending untouched. Whether their glow
                        // blends therefore depends on the value the control held when the switch
                        // began, for instance true from construction or from an earlier armour's
                        // case.
                        case 9671: // Warchief Exe Armour
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6110;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        case 9672: // Captain Sw Armour
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6120;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        // The next four cases pair up on Location, (139, 136) twice and (138, 136)
                        // twice, ending at (217, 218) and (216, 218).
                        case 9654: // Warrior Exe Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6130;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(139, 136);
                            break;

                        case 9655: // Warden Sw Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6140;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(139, 136);
                            break;

                        case 9674: // Shadow Warrior Exe Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6150;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 136);
                            break;

                        case 9675: // Sentinal Sw Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6160;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 136);
                            break;

                        // Robe cases: three of the four use (154, 130), ending at (232, 212). Case
                        // 9677 alone sits at (128, 144), ending at (206, 226).
                        case 9657: // Purifier Exe Robe
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6170;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        case 9658: // Savant Sw Robe
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6180;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        case 9677: // Warlock Exe Robe
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6190;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(128, 144);
                            break;

                        case 9678: // Sorcerer Sw Robe
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6200;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;
                        // The next four cases use AnimationCount 14. They sit at (160, 164) or
                        // (160, 168), which become (238, 246) and (238, 250).
                        case 8021: // Archmage Armour 1
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4284;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(160, 164);
                            break;

                        case 8022: // Archmage Armour 2
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4304;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(160, 168);
                            break;

                        case 7981: // Warmage Armour 1
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4104;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(160, 168);
                            break;

                        case 7982: // Warmage Armour 2
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4124;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(160, 168);
                            break;

                        // This case and the next assign exactly the same values, Index 1570 at
                        // (66, 114), so both images show the same glow at (144, 196) after the
                        // shift.
                        case 4375: // Skeleton Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1570;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(66, 114);
                            break;

                        case 4376: // Bone Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1570;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(66, 114);
                            break;

                        // The next two cases differ only in Index. Both end at (228, 222) with
                        // AnimationCount 8.
                        case 5243: // Freedom Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1550;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(150, 140);
                            break;

                        case 5244: // Ashes Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1560;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(150, 140);
                            break;

                        // The next four cases all use (140, 130) and AnimationCount 10, so they
                        // land at (218, 212); only Index varies.
                        case 7711: // Sword Master Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3874;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        case 7712:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3884;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        case 7701: // Blade Master Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3754;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        case 7702:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3764;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        // AnimationCount 15 for this pair; both end at (220, 234).
                        case 6468: // La Ro Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2210;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(142, 152);
                            break;

                        case 6469: // Le Ro Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2230;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(142, 152);
                            break;

                        // The cases from here through 7696 use AnimationCount 14, except 7697 and
                        // 7698, which use 10. Their pre-shift Locations lie between (136, 134) and
                        // (156, 120).
                        case 7709: // Wrath Mage Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3834;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(136, 140);
                            break;

                        case 7710:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3854;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(140, 140);
                            break;

                        case 7705: // Elemental Shaman Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3774;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(136, 134);
                            break;

                        case 7706:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3794;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(136, 138);
                            break;

                        case 7699: // Blaster Robe
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3714;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(136, 140);
                            break;

                        case 7700:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3734;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(140, 140);
                            break;

                        case 7697: // Enchanter Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3694;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 142);
                            break;

                        // (156, 120) becomes (234, 202), higher and further right than its partner
                        // 7697, which ends at (218, 224).
                        case 7698:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3704;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(156, 120);
                            break;

                        case 7695: // Highwizard Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3654;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(138, 140);
                            break;

                        case 7696:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3674;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(140, 138);
                            break;

                        // Twelve cases in six pairs follow. The first two pairs use AnimationCount
                        // 14 near (154, 162). The last four use 10, with (154, 176) for the first
                        // image and (148, 182) for the second, ending at (232, 258) and (226,
                        // 264).
                        case 7979: // Dev Archmage Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4064;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(154, 162);
                            break;

                        case 7980:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4084;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(156, 162);
                            break;

                        case 8019: // Dev Oracle Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4244;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(154, 162);
                            break;

                        case 8020:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4264;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(155, 161);
                            break;

                        case 8017: // Dev Naga Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4224;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 8018:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4234;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 7977: // Dev Warmage Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4044;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 7978:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4054;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 7975: // Dev Elementalist Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4024;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 7976:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4034;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 8015: // Dev Shaman Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4204;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 8016:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4214;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        // Six images across three case groups get identical settings: Index 1890,
                        // AnimationCount 12 and the negative Location (-38, -78). The shift turns
                        // that into (40, 4), close to the dialog's top left.
                        case 6382:
                        case 6383:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1890;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(-38, -78);
                            break;

                        case 6508:
                        case 6509:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1890;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(-38, -78);
                            break;

                        case 6510:
                        case 6511:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1890;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(-38, -78);
                            break;

                        // Four single-image cases with AnimationCount 12. The first two end at
                        // (230, 256), the third at (238, 216) and the fourth at (234, 192).
                        case 7495: // Mist Ling Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3194;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(152, 174);
                            break;

                        case 7496:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3214;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(152, 174);
                            break;

                        case 7497:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3234;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(160, 134);
                            break;

                        case 7498:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3254;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(156, 110);
                            break;

                        // Ends at (227, 262); its partner 7506 ends at (238, 232).
                        case 7505: // Bat Man Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3334;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(149, 180);
                            break;

                        case 7506:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3354;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(160, 150);
                            break;

                        // (148, 182) and (148, 184) end at (226, 264) and (226, 266).
                        case 7509: // Archer Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3414;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 7510:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3434;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(148, 184);
                            break;

                        // This case and the next set no AnimationCount, so they keep the count
                        // held when the switch began. Both end at (227, 222).
                        case 7120: // Red Fusion Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2880;
                            ArmourStateEffect.Location = new Point(149, 140);
                            break;

                        case 7121: // Blue Fusion Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2920;
                            ArmourStateEffect.Location = new Point(149, 140);
                            break;

                        // AnimationCount 11 for this pair, ending at (226, 232) and (224, 234).
                        case 7132: // Green Fusion Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2980;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(148, 150);
                            break;

                        case 7133: // Yellow Fusion Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3020;
                            ArmourStateEffect.AnimationCount = 11;
                            ArmourStateEffect.Location = new Point(146, 152);
                            break;

                        // AnimationCount 18 for this pair. Both keep X 64 and end at (142, 198)
                        // and (142, 186).
                        case 5227: // Bone Adv Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1460;
                            ArmourStateEffect.AnimationCount = 18;
                            ArmourStateEffect.Location = new Point(64, 116);
                            break;

                        case 5228: // Green Adv Armour 
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 1480;
                            ArmourStateEffect.AnimationCount = 18;
                            ArmourStateEffect.Location = new Point(64, 104);
                            break;

                        // This case and the next assign identical values: Index 4612 at (66, 114),
                        // the same Location as the earlier 4375 pair, so the shift puts them at
                        // (144, 196).
                        case 4345: // Bone Armour (Revive Ver.)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4612;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(66, 114);
                            break;

                        case 4346: // Skeleton Armour (Revive Ver.)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4612;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(66, 114);
                            break;

                        // Two images share one case, ending at (148, 194).
                        case 4349: // Freedom Armour (Revive Ver.)
                        case 4350:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4660;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(70, 112);
                            break;

                        case 4347: // Bone Mail Armour (Revive Ver.)
                        case 4348:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4628;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(66, 114);
                            break;

                        // Its partner 6635 uses a different Index and sits twelve pixels lower:
                        // (230, 260) here and (230, 272) there after the shift.
                        case 6634: // Arhat Cloth Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2592;
                            ArmourStateEffect.AnimationCount = 13;
                            ArmourStateEffect.Location = new Point(152, 178);
                            break;

                        case 6635:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 2628;
                            ArmourStateEffect.AnimationCount = 13;
                            ArmourStateEffect.Location = new Point(152, 190);
                            break;

                        // Both cases share Index 4580 and differ by two pixels in Y, ending at
                        // (146, 196) and (146, 198).
                        case 8985: // Dark Legion Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4580;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(68, 114);
                            break;

                        case 8986:
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4580;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(68, 116);
                            break;

                        // Same settings as case 7507 above; the next case copies 7508.
                        case 8850: // Fuse Crimson Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3374;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(156, 170);
                            break;

                        case 8851: // Fuse Blue Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 3394;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(154, 168);
                            break;

                        // AnimationCount 14 at (136, 140) and (140, 140), ending at (214, 222) and
                        // (218, 222).
                        case 9046: // Sword Legion Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4672;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(136, 140);
                            break;

                        case 9047: // Sword Knight Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4690;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(140, 140);
                            break;

                        // Six coat cases at X 64, with Y 112 or 114 and AnimationCount 10, end at
                        // (142, 194) or (142, 196). Their Index values step by 10, from 4729 to
                        // 4779.
                        case 9051: // Sword Knight Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4729;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 112);
                            break;

                        case 9052: // Sword Master Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4739;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 112);
                            break;

                        case 9053: // Sword Savate Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4749;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 112);
                            break;

                        case 9054: // Shadow Lord Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4759;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 114);
                            break;

                        case 9055: // Soul Fender Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4769;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 112);
                            break;

                        case 9056: // Dragon Slayer Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4779;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 114);
                            break;

                        // Four guardian cases at X 63 or 64 and Y 115 to 120; 9066 ends at (142,
                        // 202).
                        case 9066: // Shadow Guardian Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4794;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 120);
                            break;

                        case 9067: // Timewarr Guardian Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4804;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 118);
                            break;

                        case 9063: // Royal Guardian Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4814;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(63, 115);
                            break;
                        case 9064: // Misty Guardian Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4824;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 118);
                            break;

                        // Eight coat cases with AnimationCount 14 and Index values 20 apart, from
                        // 4838 to 4978. They are placed at X 62 to 65 and Y 112 to 118; 9076 ends
                        // at (142, 194).
                        case 9076: // Seeker Sw Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4838;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(64, 112);
                            break;

                        case 9077: // Seeker Ww Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4858;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(62, 116);
                            break;

                        case 9071: // Seeker Archer Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4878;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(65, 115);
                            break;

                        case 9072: // Seeker Wiz Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4898;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(64, 118);
                            break;

                        case 9085: // Captain Sw Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4918;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(65, 115);
                            break;

                        case 9086: // Captain Ww Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4938;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(64, 118);
                            break;

                        case 9080: // Captain Ar Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4958;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(65, 115);
                            break;

                        case 9081: // Captain Wz Coat
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 4978;
                            ArmourStateEffect.AnimationCount = 14;
                            ArmourStateEffect.Location = new Point(64, 118);
                            break;

                        // Rhitta and Dragon cases alternate from here. Rhitta images sit at X 152
                        // or 154 and Y 172 to 176, ending near (232, 254). Dragon images mostly
                        // sit between (148, 182) and (148, 186), ending near (226, 264).
                        case 9248: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5461;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9249: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5111;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        // Index 5121 starts a run that rises by 10 per case through 5331 at case
                        // 9449. That step of 10 equals each case's AnimationCount of 10.
                        case 9328: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5121;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9329: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5131;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 9408: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5141;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9409: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5151;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 9268: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5161;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9269: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5171;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9348: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5181;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9349: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5191;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 184);
                            break;

                        case 9428: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5201;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 172);
                            break;

                        case 9429: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5211;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 184);
                            break;

                        case 9228: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5221;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9229: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5231;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(152, 178);
                            break;

                        case 9308: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5241;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(152, 174);
                            break;

                        case 9309: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5251;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(152, 178);
                            break;

                        case 9388: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5261;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9389: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5271;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 184);
                            break;

                        case 9288: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5281;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9289: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5291;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 182);
                            break;

                        case 9368: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5301;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 9369: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5311;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(148, 186);
                            break;

                        case 9448: // Rhitta Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5321;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9449: // Dragon Armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5331;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(150, 184);
                            break;

                        // The most negative armour Location: (-162, -154) becomes (-84, -72) after
                        // the shift, so the glow is anchored up and to the left of the dialog's
                        // origin.
                        case 9494: // Remnants Ord
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5479;
                            ArmourStateEffect.AnimationCount = 8;
                            ArmourStateEffect.Location = new Point(-162, -154);
                            break;

                        // Six cases alternate between (138, 134) and (140, 130), ending at (216,
                        // 216) and (218, 212).
                        case 8858: // Heart of the Ogre Lord Archer
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5487;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 134);
                            break;

                        case 8859: // Heart of the Ogre Lord Wizard
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5497;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        case 8852: // Heart of the Ogre Warrior
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5507;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 134);
                            break;

                        case 8853: // Heart of the Ogre Lord Cleric
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5508;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        case 8854: // Heart of the Ogre Lord Wizard
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5527;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(138, 134);
                            break;

                        case 8855: // Heart of the Ogre Lord Wizard 2
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5537;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(140, 130);
                            break;

                        // 9566 sets Blending; 9567 below does not, and keeps the value held when
                        // the switch began. The pair ends at (232, 258) and (224, 264).
                        case 9566: // Mage Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5621;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 176);
                            break;

                        case 9567: // Warlock Armour
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5635;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(146, 182);
                            break;

                        // 9580 sets Blending and its partner 9581 does not; both end at (232,
                        // 212).
                        case 9580: // Hunter Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5687;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        case 9581: // Sniper Armour
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5701;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 130);
                            break;

                        // Ends at (232, 256); its partner ends at (228, 266).
                        case 9592: // ddaefoe Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5791;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 174);
                            break;

                        case 9593: // vfbfffb Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 5801;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(150, 184);
                            break;

                        // (156, 132) and (156, 130) end at (234, 214) and (234, 212).
                        case 10525: // Cold Blood Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6381;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(156, 132);
                            break;

                        case 10526: // Cold Blood Armour (Wizard Ver.)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6391;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(156, 130);
                            break;

                        // This pair uses the low X near 62 that the coats use, ending at (140,
                        // 198) and (141, 196).
                        case 8192: // Two Star Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6641;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(62, 116);
                            break;

                        case 8193: // Two Star Armour (Wizard Ver.)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6651;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(63, 114);
                            break;

                        // Both cases use (153, 175), ending at (231, 257).
                        case 10505: // Gold Dragon Armour (Mir)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6721;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(153, 175);
                            break;

                        case 10506: // Gold Dragon Armour (Wizard Ver.)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6731;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(153, 175);
                            break;

                        // Six cases with AnimationCount 10 at X 157 and Y 131 to 133, ending
                        // around (235, 213). Index steps by 10, from 6945 to 6995.
                        case 10827: // Water Spirit Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6945;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 10828: // Fire Spirit Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6955;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 10829: // Earth Spirit Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6965;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 10830: // Light Spirit Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6975;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 132);
                            break;

                        case 10831: // Dark Spirit Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6985;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 10832: // Daoist Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 6995;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        // (163, 128) and (157, 125) end at (241, 210) and (235, 207).
                        case 11122: // Red Oath Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7185;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(163, 128);
                            break;

                        case 11123: // Blue Oath Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7195;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 125);
                            break;

                        // The male and female outfits differ by one pixel in Y, ending at (235,
                        // 209) and (235, 208).
                        case 11042: // Soul Vanquisher Outfit Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7305;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 127);
                            break;

                        case 11043: // Soul Vanquisher Outfit Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7315;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 126);
                            break;

                        // This case and the next are the first in the table to set Opacity, here
                        // 5.5, and to turn Blending off. Cases that do not assign Opacity leave it
                        // unchanged, so after one of these has run, a later armour whose case
                        // omits Opacity keeps 5.5. Both use AnimationCount 15 and end at (142,
                        // 198).
                        case 10747: // Dawn Armor Armour (Malefic)
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7410;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(64, 116);
                            break;

                        case 10748: // Dawn Armor Armour (Holy)
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7425;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(64, 116);
                            break;

                        // The male glow ends at (148, 202) and the female variant at (144, 202).
                        case 11193: // Frost Garb Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8065;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(70, 120);
                            break;

                        case 11194: // Frost Garb Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8075;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(66, 120);
                            break;

                        // Both variants use (158, 132), ending at (236, 214).
                        case 11198: // Void Bloom Gown Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7915;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        case 11199: // Void Bloom Outfit Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7925;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        // Sets Opacity to 1 with Blending off, like the next case and the Ruined
                        // Armor, Plague Doc and Forest Maid cases. All of them use X 66 or 67 and
                        // end near (145, 196).
                        case 11208: // Witch Outfit Armour (Male)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8015;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        case 11209: // Witch Outfit Armour (Female)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8025;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        // The Rebel outfits share (158, 132) with the Void Bloom pair, ending at
                        // (236, 214).
                        case 11203: // Rebel Outfit Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7965;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        case 11204: // Rebel Outfit Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7975;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        // Opacity 1 with Blending off. Both variants use (67, 114), ending at
                        // (145, 196), with Index 8287 and 8297.
                        case 11219: // Ruined Armor Armour (Male)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8287;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        case 11220: // Ruined Armor Armour (Female)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8297;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        case 11224: // Plague Doc Armour (Male)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8337;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        case 11225: // Plague Doc Armour (Female)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8347;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(67, 114);
                            break;

                        // The male glow is at (156, 132) and the female two pixels left at (154,
                        // 132).
                        case 11229: // Skeletal Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8387;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(156, 132);
                            break;

                        case 11230: // Skeletal Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8397;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(154, 132);
                            break;

                        // AnimationCount 12, with Index 8407 and 8419 twelve apart. The female
                        // glow sits two pixels higher, ending at (144, 192) against (144, 194).
                        case 11231: // Forest Maid Armor Armour (Male)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8407;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(66, 112);
                            break;

                        case 11232: // Forest Maid Armor Armour (Female)
                            ArmourStateEffect.Opacity = 1f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8419;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(66, 110);
                            break;

                        // Both variants at (158, 132), ending at (236, 214).
                        case 11236: // Mecha Maid Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8461;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        case 11237: // Mecha Maid Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8471;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(158, 132);
                            break;

                        // The twelve colour cases from here through 11103 all use (157, 133) and
                        // AnimationCount 10. Each therefore ends at (235, 215), and only Index
                        // changes between them.
                        case 10982: // Dark Grey Armour Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7245;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 10983: // Dark Grey Armour Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7255;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11002: // Light Yellow Armour Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7265;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11003: // Light Yellow Armour Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7275;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11022: // Lavender Armour Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7285;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11023: // Lavender Armour Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7295;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11062: // Light Blue Armour Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7125;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11063: // Light Blue Armour Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7135;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11082: // White Suit Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7145;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11083: // White Suit Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7155;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11102: // Brown Armour Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7165;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11103: // Brown Armour Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 7175;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        // Eight goura cases at (157, 131) or (157, 133), with Index stepping by 10
                        // from 8595 to 8665.
                        case 11295: // Light Blue goura Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8595;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 11296: // Light Blue goura Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8605;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 11297: // Dark Blue goura Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8615;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11298: // Dark Blue goura Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8625;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11299: // Green goura Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8635;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11300: // Green goura Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8645;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11301: // Orange goura Armour (Male)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8655;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11302: // Orange goura Armour (Female)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8665;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        // Eight fusion cases follow the same pattern, Index 8715 to 8785. The
                        // first pair uses Y 131 and the rest Y 133.
                        case 11355: // Violet Fusion Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8715;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 11356: // Violet Fusion Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8725;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 11357: // Black and White Fusion Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8735;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11358: // Black and White Fusion Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8745;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11359: // Light Green Fusion Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8755;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11360: // Light Green Fusion Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8765;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11361: // Light Pink Fusion Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8775;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11362: // Light Pink Fusion Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8785;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        // Heavy armour cases. Star and Moon use X 62 to 64 and Y 113 or 114,
                        // ending near (141, 196); Sun uses (157, 133), ending at (235, 215).
                        case 11408: // Star Heavy Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8865;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(63, 113);
                            break;

                        case 11409: // Star Heavy Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8875;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 114);
                            break;

                        case 11413: // Moon Heavy Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8915;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(62, 114);
                            break;

                        case 11414: // Moon Heavy Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8925;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(64, 114);
                            break;

                        case 11418: // Sun Heavy Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8965;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11419: // Sun Heavy Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 8975;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        // Most crystal cases sit at X 157 with Y 131 to 134. Only the Babylon pair
                        // uses (62, 114), ending at (140, 196).
                        case 11423: // Rebel Crystal Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9015;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11424: // Rebel Crystal Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9025;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 133);
                            break;

                        case 11428: // Aunjeon Crystal Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9065;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 132);
                            break;

                        case 11429: // Aunjeon Crystal Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9075;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 131);
                            break;

                        case 11433: // Babylon Crystal Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9115;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(62, 114);
                            break;

                        case 11434: // Babylon Crystal Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9125;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(62, 114);
                            break;

                        case 11438: // Ruined Armor Crystal Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9165;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 134);
                            break;

                        case 11439: // Ruined Armor Crystal Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9175;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 132);
                            break;

                        case 11443: // Goddess Crystal Armour Male
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9215;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 134);
                            break;

                        case 11444: // Goddess Crystal Armour Female
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9225;
                            ArmourStateEffect.AnimationCount = 10;
                            ArmourStateEffect.Location = new Point(157, 132);
                            break;

                        // Opacity 5.5 with Blending off and AnimationCount 15. The male Location
                        // (-73, -89) becomes (5, -7) after the shift, and the female (-71, -89)
                        // becomes (7, -7). The Day of Flower cases below reuse exactly these two
                        // Locations.
                        case 11445: // Drana's Crystal Crystal Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9304;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-73, -89);
                            break;

                        case 11446: // Drana's Crystal Crystal Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9319;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-71, -89);
                            break;

                        // Eight Day of Flower cases alternate male and female with the Drana's
                        // Locations. Within each colour pair the female Index is 15 above the male
                        // one, the same as AnimationCount 15.
                        case 11447: // Pink Day of Flower Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9349;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-73, -89);
                            break;

                        case 11448: // Pink Day of Flower Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9364;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-71, -89);
                            break;

                        case 11449: // White Day of Flower Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9439;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-73, -89);
                            break;

                        case 11450: // White Day of Flower Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9454;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-71, -89);
                            break;

                        case 11451: // Blue Day of Flower Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9484;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-73, -89);
                            break;

                        case 11452: // Blue Day of Flower Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9499;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-71, -89);
                            break;

                        case 11453: // Purple Day of Flower Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9394;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-73, -89);
                            break;

                        case 11454: // Purple Day of Flower Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9409;
                            ArmourStateEffect.AnimationCount = 15;
                            ArmourStateEffect.Location = new Point(-71, -89);
                            break;

                        // AnimationCount 12. The male (-145, -107) ends at (-67, -25) and the
                        // female (-150, -106) at (-72, -24), both to the left of and above the
                        // dialog origin.
                        case 11466: // Eunha's Crystal Armour Male
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9514;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(-145, -107);
                            break;

                        case 11467: // Eunha's Crystal Armour Female
                            ArmourStateEffect.Opacity = 5.5f;
                            ArmourStateEffect.Blending = false;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9538;
                            ArmourStateEffect.AnimationCount = 12;
                            ArmourStateEffect.Location = new Point(-150, -106);
                            break;

                        // AnimationCount 20, the highest in this table and shared with the next
                        // case. (54, 124) ends at (132, 206).
                        case 11892: // Oguardj Armour
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9865;
                            ArmourStateEffect.AnimationCount = 20;
                            ArmourStateEffect.Location = new Point(54, 124);
                            break;

                        // (136, 160) ends at (214, 242).
                        case 11899: // Mir King (Paragon)
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = true;
                            ArmourStateEffect.Index = 9915;
                            ArmourStateEffect.AnimationCount = 20;
                            ArmourStateEffect.Location = new Point(136, 160);
                            break;

                        // These last two cases are the only armour entries that set Animated to
                        // false, together with AnimationCount 1. (62, 80) ends at (140, 162).
                        case 11984: // skull armor
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = false;
                            ArmourStateEffect.Index = 9940;
                            ArmourStateEffect.AnimationCount = 1;
                            ArmourStateEffect.Location = new Point(62, 80);
                            break;

                        // (63, 82) ends at (141, 164) after the shift.
                        case 11985: // skull armor2
                            ArmourStateEffect.Blending = true;
                            ArmourStateEffect.Visible = true;
                            ArmourStateEffect.Animated = false;
                            ArmourStateEffect.Index = 9938;
                            ArmourStateEffect.AnimationCount = 1;
                            ArmourStateEffect.Location = new Point(63, 82);
                            break;
                        // Images that are not listed land here, and ArmourStateEffect keeps every
                        // property it held when the switch began, including Visible.
                        default:
                            break;
                    }

                    // Offset the Armour State Effect
                    ArmourStateEffect.Location = new Point(ArmourStateEffect.Location.X + 78, ArmourStateEffect.Location.Y + 82);
                }

                // The weapon glow lookup. The key is the cell item's own Image, not the
                // GetRealItem result used for the weapon sprite above, so entries here match the
                // equipped item's image.
                if (Grid[0].Item != null)
                {

                    object stateInfo = null;

                    // Follows the armour table's pattern. Each case writes Index and Location, and
                    // usually Blending, Visible, Animated and AnimationCount; properties a case
                    // leaves out keep their value. After the switch every Location is shifted by
                    // (78, 82). There is no default branch, so a weapon that is not listed leaves
                    // WeaponStateEffect as it was.
                    switch (Grid[0].Item.Image)
                    {
                        // (153, 180) becomes (231, 262) after the shift.
                        case 6611: // Cold Blood
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2358;
                            WeaponStateEffect.Location = new Point(153, 180);
                            WeaponStateEffect.AnimationCount = 13;
                            break;
                        case 6606: // Thunder Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2376;
                            WeaponStateEffect.Location = new Point(155, 180);
                            WeaponStateEffect.AnimationCount = 13;
                            break;
                        case 6608: // Cold Blood
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2250;
                            WeaponStateEffect.Location = new Point(154, 144);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // No AnimationCount here, so the count held when the switch began is kept,
                        // 14 from construction if nothing has changed it. The glow ends at (228,
                        // 222).
                        case 6603: // Thunder Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2268;
                            WeaponStateEffect.Location = new Point(150, 140);
                            break;
                        // Sword and staff entries with AnimationCount 10. (149, 143) and (155,
                        // 145) end at (227, 225) and (233, 227).
                        case 7089: //sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2700;
                            WeaponStateEffect.Location = new Point(149, 143);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7099: //staff
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2710;
                            WeaponStateEffect.Location = new Point(155, 145);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 6609: // sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2286;
                            WeaponStateEffect.Location = new Point(150, 195);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 6604: // Thunder Axe
                            WeaponStateEffect.Visible = false;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2304;
                            WeaponStateEffect.Location = new Point(153, 195);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // 7081 and 7091 share Index 2760, Location and AnimationCount. 7081 writes
                        // no Blending, so it keeps the held value, while 7091 turns it on. Both
                        // end at (233, 262).
                        case 7081: // Magic Wand
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2760;
                            WeaponStateEffect.Location = new Point(155, 180);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7091: // Magic Wand
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2760;
                            WeaponStateEffect.Location = new Point(155, 180);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // Also at (155, 180), ending at (233, 262), but with a different Index.
                        case 7101: // Hell Cane
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2780;
                            WeaponStateEffect.Location = new Point(155, 180);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // (152, 202) ends at (230, 284). The next case, at (156, 212), ends at
                        // (234, 294).
                        case 7474: // Vine Dragon Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3554;
                            WeaponStateEffect.Location = new Point(152, 202);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7478: // Savage Dragon Spear
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3634;
                            WeaponStateEffect.Location = new Point(156, 212);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // (142, 132) ends at (220, 214).
                        case 7279: // Blood Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3130;
                            WeaponStateEffect.Location = new Point(142, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 8194:
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4550;
                            WeaponStateEffect.Location = new Point(152, 122);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9553: //Bukdeokbang
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6320;
                            WeaponStateEffect.Location = new Point(156, 126);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // This case and the later 9670, 9653, 9673, 9656 and 9676 cases share
                        // (154, 124) and AnimationCount 10, ending at (232, 206). Their Index
                        // steps by 10, from 6250 to 6300. Case 10520 sits among them with
                        // different settings.
                        case 9650: //Yohundea
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6250;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9670: //Yohundea
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6260;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // The only weapon case that writes BlendMode, setting it to NONE while
                        // also setting Blending. No other case here writes BlendMode, so weapons
                        // handled afterwards keep whatever mode the control then holds.
                        // AnimationCount 25 is the highest in this table; (62, 116) ends at (140,
                        // 198).
                        case 10520: //Bukdeokbang
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.BlendMode = BlendMode.NONE;
                            WeaponStateEffect.Index = 6331;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 25;
                            break;
                        case 9653: //Asrauchaet
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6270;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9673: //Asrauchaet
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6280;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9656: //Apside
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6290;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9676: //Apside
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6300;
                            WeaponStateEffect.Location = new Point(154, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // (144, 182) ends at (222, 264).
                        case 8196: //Reversit
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4560;
                            WeaponStateEffect.Location = new Point(144, 182);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // AnimationCount 14 for this case and the next, at (162, 180) and (162,
                        // 172), ending at (240, 262) and (240, 254).
                        case 8008: //Azwel
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4184;
                            WeaponStateEffect.Location = new Point(162, 180);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 7998: //SaluaT
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4364;
                            WeaponStateEffect.Location = new Point(162, 172);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // (140, 144) ends at (218, 226). The next case, at (142, 132), ends at
                        // (220, 214).
                        case 7668: //Bone Destroyer
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3944;
                            WeaponStateEffect.Location = new Point(140, 144);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7678: //Asrauchaet
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4004;
                            WeaponStateEffect.Location = new Point(142, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Three cases with AnimationCount 10 at (152, 132), (156, 134) and (158,
                        // 172), ending at (230, 214), (234, 216) and (236, 254).
                        case 7995: //Kousath
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4324;
                            WeaponStateEffect.Location = new Point(152, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7996: //NaGanT
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4334;
                            WeaponStateEffect.Location = new Point(156, 134);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7997: //SoulBane 
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4344;
                            WeaponStateEffect.Location = new Point(158, 172);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // 8005 sets Blending; the next two cases, 8006 and 8007, write no Blending
                        // and keep the held value.
                        case 8005: //SalusT
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4144;
                            WeaponStateEffect.Location = new Point(157, 133);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 8006: //RekiaT
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4154;
                            WeaponStateEffect.Location = new Point(156, 134);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 8007: //RandJurT
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4164;
                            WeaponStateEffect.Location = new Point(158, 172);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Negative pre-shift Locations: (-20, -80) becomes (58, 2), and the next
                        // case's (-18, -84) becomes (60, -2).
                        case 6372: //warsword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1910;
                            WeaponStateEffect.Location = new Point(-20, -80);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 6373: //SWSword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1930;
                            WeaponStateEffect.Location = new Point(-18, -84);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // Four cases with AnimationCount 12. Three use (0, -34), which becomes
                        // (78, 48); 6376 alone uses (2, -32), ending at (80, 50).
                        case 6375: //axeman
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1990;
                            WeaponStateEffect.Location = new Point(0, -34);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 6376: //warhammer
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2010;
                            WeaponStateEffect.Location = new Point(2, -32);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 6379: //axeman
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2050;
                            WeaponStateEffect.Location = new Point(0, -34);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 6378: //warhammer
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2030;
                            WeaponStateEffect.Location = new Point(0, -34);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // Sword, staff and wand at (136, 132), (138, 138) and (140, 142), with
                        // AnimationCount 14, 10 and 14.
                        case 7675: //Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3954;
                            WeaponStateEffect.Location = new Point(136, 132);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 7676: //Staff
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3974;
                            WeaponStateEffect.Location = new Point(138, 138);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7677: //wand
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3984;
                            WeaponStateEffect.Location = new Point(140, 142);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // Stick, spear and stick with AnimationCount 14, 10 and 14, ending at
                        // (215, 216), (219, 230) and (218, 224).
                        case 7665: //Stick
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3894;
                            WeaponStateEffect.Location = new Point(137, 134);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 7666: //Spear
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3914;
                            WeaponStateEffect.Location = new Point(141, 148);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7667: //stick
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3924;
                            WeaponStateEffect.Location = new Point(140, 142);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // (68, 124) ends at (146, 206).
                        case 5183: //Racket
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4570;
                            WeaponStateEffect.Location = new Point(68, 124);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Six weapons with AnimationCount 12 and X between 88 and 106. For
                        // example, 7473 ends at (178, 192).
                        case 7473: //Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3534;
                            WeaponStateEffect.Location = new Point(100, 110);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7477: //Wand
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3614;
                            WeaponStateEffect.Location = new Point(106, 110);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7472: //Bow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3514;
                            WeaponStateEffect.Location = new Point(90, 146);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7476: //Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3594;
                            WeaponStateEffect.Location = new Point(92, 148);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7471: //Staff
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3494;
                            WeaponStateEffect.Location = new Point(90, 102);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 7475: //Hammer
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3574;
                            WeaponStateEffect.Location = new Point(88, 90);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // (132, 110) ends at (210, 192).
                        case 7278: //Blood Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 3120;
                            WeaponStateEffect.Location = new Point(132, 110);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // The twilight sword and staff share (150, 158) and AnimationCount 10,
                        // ending at (228, 240). The axe and war hammer that follow use
                        // AnimationCount 14.
                        case 7090: //twilight sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2720;
                            WeaponStateEffect.Location = new Point(150, 158);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7100: //twilight staff
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2740;
                            WeaponStateEffect.Location = new Point(150, 158);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 7088: //twilight axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2660;
                            WeaponStateEffect.Location = new Point(148, 146);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 7098: //twilight war hammer
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2680;
                            WeaponStateEffect.Location = new Point(151, 145);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // (156, 181) and (132, 136) end at (234, 263) and (210, 218).
                        case 6610: //cold blood(Sword)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2322;
                            WeaponStateEffect.Location = new Point(156, 181);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 6605: //Thunder Axe(Axe)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 2340;
                            WeaponStateEffect.Location = new Point(132, 136);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // AnimationCount 17 is used only here. (150, 140) ends at (228, 222).
                        case 4374: //Mace
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1760;
                            WeaponStateEffect.Location = new Point(150, 140);
                            WeaponStateEffect.AnimationCount = 17;
                            break;
                        // The club and bone club use AnimationCount 14 and 11, ending at (228,
                        // 262) and (224, 224).
                        case 4360: //Club
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1780;
                            WeaponStateEffect.Location = new Point(150, 180);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 4361: //bone club
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1860;
                            WeaponStateEffect.Location = new Point(146, 142);
                            WeaponStateEffect.AnimationCount = 11;
                            break;
                        // Three cases at X 60 or 66 and Y 120, all with AnimationCount 12; 5173
                        // ends at (144, 202).
                        case 5173:
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1350;
                            WeaponStateEffect.Location = new Point(66, 120);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 5174:
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1370;
                            WeaponStateEffect.Location = new Point(66, 120);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 5176:
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1430;
                            WeaponStateEffect.Location = new Point(60, 120);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // Writes no Blending and keeps the value held when the switch began. (144,
                        // 166) ends at (222, 248).
                        case 5177:
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1450;
                            WeaponStateEffect.Location = new Point(144, 166);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // (72, 130) and (74, 132) end at (150, 212) and (152, 214).
                        case 5179: //haeris
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1390;
                            WeaponStateEffect.Location = new Point(72, 130);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 5180: //haeris
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 1410;
                            WeaponStateEffect.Location = new Point(74, 132);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        // Nine cases at X 62 to 70 and Y 110 to 127, ending near (144, 196). Their
                        // Index values run from 4992 to 5089.
                        case 9057: //Ezekiel
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 4992;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9058: //Ezekiel
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5002;
                            WeaponStateEffect.Location = new Point(65, 118);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9059: //Ezekiel
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5012;
                            WeaponStateEffect.Location = new Point(66, 127);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9068: //Armain
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5022;
                            WeaponStateEffect.Location = new Point(66, 118);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9065: //Armain
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5032;
                            WeaponStateEffect.Location = new Point(68, 120);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9075: //Armain
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5042;
                            WeaponStateEffect.Location = new Point(68, 116);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 9074: //Arkweaver
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5056;
                            WeaponStateEffect.Location = new Point(70, 110);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        case 9084: //Arkweaver
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5070;
                            WeaponStateEffect.Location = new Point(68, 114);
                            WeaponStateEffect.AnimationCount = 13;
                            break;
                        case 9083: //Arkweaver
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5089;
                            WeaponStateEffect.Location = new Point(68, 116);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // Twelve cases follow, an Avenger, Knight and Savant for each weapon type.
                        // Index steps by 10 from 5341 to 5451, matching AnimationCount 10. Swords
                        // and bows sit at (154, 130), ending at (232, 212); only the bow Savant is
                        // two pixels further right.
                        case 9250: // Sword & Avenger
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5341;
                            WeaponStateEffect.Location = new Point(154, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9330: // Sword Knight
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5351;
                            WeaponStateEffect.Location = new Point(154, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9410: // Sword Savant
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5361;
                            WeaponStateEffect.Location = new Point(154, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Staff entries vary in place: (144, 152), (158, 154) and (154, 142),
                        // ending at (222, 234), (236, 236) and (232, 224).
                        case 9270: // Staff & Avenger
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5371;
                            WeaponStateEffect.Location = new Point(144, 152);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9350: // Staff Knight
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5381;
                            WeaponStateEffect.Location = new Point(158, 154);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9430: // Staff Savant
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5391;
                            WeaponStateEffect.Location = new Point(154, 142);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // All axe entries use (154, 150), ending at (232, 232).
                        case 9230: // Axe & Avenger
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5401;
                            WeaponStateEffect.Location = new Point(154, 150);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9310: // Axe Knight
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5411;
                            WeaponStateEffect.Location = new Point(154, 150);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9390: // Axe Savant
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5421;
                            WeaponStateEffect.Location = new Point(154, 150);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9290: // Bow & Avenger
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5431;
                            WeaponStateEffect.Location = new Point(154, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Writes no Blending, unlike the two bows on either side of it.
                        case 9370: // Bow Knight
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5441;
                            WeaponStateEffect.Location = new Point(154, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9450: // Bow Savant
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5451;
                            WeaponStateEffect.Location = new Point(156, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // AnimationCount 14 at (162, 180), ending at (240, 262).
                        case 8878: // Diamond Heavy Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5607;
                            WeaponStateEffect.Location = new Point(162, 180);
                            WeaponStateEffect.AnimationCount = 14;
                            break;
                        // Mage and Warlock set Blending; Oberon, 9570, writes none. All three sit
                        // near (154, 132), ending near (232, 214).
                        case 9568: // Mage Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5649;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9569: // Warlock Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5663;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9570: // Oberon
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5677;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Seven cases near (154, 132) with AnimationCount 10, and Index values
                        // from 5711 to 5781.
                        case 9576: // ffdgeheeec
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5711;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9577: // ffdgeheeec
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5721;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9578: // dccdcd
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5731;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9588: // efdfdffdf
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5751;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9589: // gtfvfdvdv
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5761;
                            WeaponStateEffect.Location = new Point(154, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9590: // fdddefd
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5771;
                            WeaponStateEffect.Location = new Point(152, 128);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 9591: // efvbfvfv
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 5781;
                            WeaponStateEffect.Location = new Point(154, 128);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // (161, 133) ends at (239, 215).
                        case 10524: // cold blood
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6401;
                            WeaponStateEffect.Location = new Point(161, 133);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // (158, 136) ends at (236, 218).
                        case 10713: // Elf Bow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 6491;
                            WeaponStateEffect.Location = new Point(158, 136);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Opacity 5.5 with Blending off, as in several crystal and shadow cases
                        // below. Only cases that set Opacity change it, so a weapon handled later
                        // without an Opacity line keeps 5.5. AnimationCount is 16 here and 15 for
                        // the female variant. (60, 104) ends at (138, 186).
                        case 11155: // Arcane Crystal (Sword Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7364;
                            WeaponStateEffect.Location = new Point(60, 104);
                            WeaponStateEffect.AnimationCount = 16;
                            break;
                        case 10532: // Arcane Crystal (Sword Female)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7380;
                            WeaponStateEffect.Location = new Point(62, 126);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        // Both variants use (64, 122), ending at (142, 204), with AnimationCount
                        // 12 and 15.
                        case 11174: // Crystal Malefice (Sword Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7823;
                            WeaponStateEffect.Location = new Point(64, 122);
                            WeaponStateEffect.AnimationCount = 12;
                            break;
                        case 10749: // Crystal Malefice (Sword Female)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7395;
                            WeaponStateEffect.Location = new Point(64, 122);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        // The Gold Dragon sword, staff and axe set Blending, use AnimationCount 10
                        // and sit near (62, 116), ending near (140, 198).
                        case 11190: // Gold Dragon Sword
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8035;
                            WeaponStateEffect.Location = new Point(64, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11191: // Gold Dragon Staff
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8045;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11192: // Gold Dragon Axe
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8055;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Spirit weapons at X 155 or 156 and Y 130 to 133, ending near (233, 213).
                        case 11195: // Water Spirit Weapon
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7885;
                            WeaponStateEffect.Location = new Point(155, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11196: // Fire Spirit Weapon
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7895;
                            WeaponStateEffect.Location = new Point(155, 133);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11197: // Earth Spirit Weapon
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7905;
                            WeaponStateEffect.Location = new Point(156, 130);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Three Opacity 5.5 cases at (62, 114) or (62, 116), ending at (140, 196)
                        // or (140, 198).
                        case 11205: // Warrior Outfit Shadow (Sword Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7985;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11206: // Warrior Outfit Shadow (Wizard Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7995;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11207: // Warrior Outfit Shadow (Archer Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8005;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Three blended cases at (156, 132) or (157, 131), ending at (234, 214) or
                        // (235, 213).
                        case 11200: // Wave Outfit Shadow (Sword Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7935;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11201: // Wave Outfit Shadow (Wizard Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7945;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11202: // Wave Outfit Shadow (Archer Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7955;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // AnimationCount 20 with Opacity 5.5. (60, 110) ends at (138, 192).
                        case 11177: // 2star Shadow (Mir Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8085;
                            WeaponStateEffect.Location = new Point(60, 110);
                            WeaponStateEffect.AnimationCount = 20;
                            break;
                        // Six Opacity 5.5 cases at (62, 114) or (62, 116), ending at (140, 196) or
                        // (140, 198).
                        case 11216: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8257;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11217: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8267;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11218: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8277;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11221: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8307;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11222: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8317;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11223: // Golddragon Pattern Shadow
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8327;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Six blended cases at (156, 132) or (157, 131).
                        case 11226: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8357;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11227: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8367;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11228: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8377;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11233: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8431;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11234: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8441;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11235: // Sword shadow
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8451;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Eight shadow cases near (157, 131). 11045 differs, with (160, 126) and
                        // AnimationCount 9.
                        case 10985: // Water Spirit Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7325;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11005: // Fire Spirit Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7335;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11025: // Earth Spirit Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7345;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11045: // Light Spirit Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7355;
                            WeaponStateEffect.Location = new Point(160, 126);
                            WeaponStateEffect.AnimationCount = 9;
                            break;
                        case 11065: // Dark Spirit Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7205;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11085: // Daoist Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7215;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11105: // Wandering Professor Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7225;
                            WeaponStateEffect.Location = new Point(157, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11125: // Wandering Professor Armour Shadow (female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 7235;
                            WeaponStateEffect.Location = new Point(158, 131);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Four goura shadows: the male ones at (156, 132) and the female ones two
                        // pixels lower at (156, 134). Index steps by 10, from 8675 to 8705.
                        case 11285: // Light Blue goura Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8675;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11286: // Light Blue goura Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8685;
                            WeaponStateEffect.Location = new Point(156, 134);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11287: // Dark Blue goura Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8695;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11288: // Dark Blue goura Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8705;
                            WeaponStateEffect.Location = new Point(156, 134);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Three fusion shadows with the same male and female Y split, and Index
                        // values from 8795 to 8815.
                        case 11345: // Violet Fusion Armor & wing Fusion Weapon Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8795;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11346: // Violet Fusion Armor & wing Fusion Weapon Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8805;
                            WeaponStateEffect.Location = new Point(156, 134);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11347: // Violet Fusion Armor & wing Fusion Weapon Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8815;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Six Star Heavy cases at X 60 or 62 and Y 114 or 116, ending near (140,
                        // 196).
                        case 11405: // Star Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8835;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11406: // Star Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8845;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11407: // Star Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8855;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11410: // Star Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8885;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11411: // Star Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8895;
                            WeaponStateEffect.Location = new Point(62, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11412: // Star Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8905;
                            WeaponStateEffect.Location = new Point(60, 116);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Moon Heavy Dress cases sit mostly at (156, 132). 11416 alone is at (170,
                        // 172), ending at (248, 254).
                        case 11415: // Moon Heavy Dress Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8935;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11416: // Moon Heavy Dress Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8945;
                            WeaponStateEffect.Location = new Point(170, 172);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11417: // Moon Heavy Dress Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8955;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11420: // Moon Heavy Dress Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8985;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11421: // Moon Heavy Dress Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = false;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 8995;
                            WeaponStateEffect.Location = new Point(158, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11422: // Moon Heavy Dress Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9005;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // These cases use two bands: 11425 to 11427 near (156, 132), and 11430 to
                        // 11432 near (62, 116).
                        case 11425: // Moon Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9035;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11426: // Moon Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9045;
                            WeaponStateEffect.Location = new Point(158, 136);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11427: // Moon Heavy Shadow (Male)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9055;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11430: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9085;
                            WeaponStateEffect.Location = new Point(62, 117);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11431: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9095;
                            WeaponStateEffect.Location = new Point(62, 114);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11432: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9105;
                            WeaponStateEffect.Location = new Point(65, 117);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Six cases at (156, 132) or (160, 132).
                        case 11435: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9135;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11436: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9145;
                            WeaponStateEffect.Location = new Point(160, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11437: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9155;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11440: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9185;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11441: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9195;
                            WeaponStateEffect.Location = new Point(160, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11442: // Moon Heavy Shadow (Female)
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9205;
                            WeaponStateEffect.Location = new Point(156, 132);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        // Five Opacity 5.5 cases share (-73, -87), which becomes (5, -5) after the
                        // shift, and AnimationCount 15.
                        case 11455: // Drana's Crystal Shadow (Sword Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9289;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        case 11456: // Drana's Crystal Shadow (Wizard Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9334;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        case 11457: // Drana's Crystal Shadow (Axe Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9424;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        case 11458: // Drana's Crystal Sword (Bow Male)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9469;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        case 11459: // Drana's Crystal Sword (Sword Female)
                            WeaponStateEffect.Opacity = 5.5f;
                            WeaponStateEffect.Blending = false;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9379;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 15;
                            break;
                        // The Oguardj entries reuse (-73, -87) but set Blending instead of
                        // Opacity; 11868 has AnimationCount 20.
                        case 11867: // Oguardj Weapon
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9885;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 10;
                            break;
                        case 11868: // Oguardj Weapon
                            WeaponStateEffect.Blending = true;
                            WeaponStateEffect.Visible = true;
                            WeaponStateEffect.Animated = true;
                            WeaponStateEffect.Index = 9895;
                            WeaponStateEffect.Location = new Point(-73, -87);
                            WeaponStateEffect.AnimationCount = 20;
                            break;
                    }


                    // Offset the Weapon State Effect
                    WeaponStateEffect.Location = new Point(WeaponStateEffect.Location.X + 78, WeaponStateEffect.Location.Y + 82);
                }

                // The left ring glow. Unlike the armour and weapon tables, no shift follows this
                // switch, so Locations here are final positions inside the dialog. The literal
                // index 7 relies on Grid being filled by (int)EquipmentSlot, so it has to stay in
                // step with that numbering.
                if (Grid[7].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[7].Item.Image)
                    {
                        // All four left-ring cases set Opacity 5.5 and turn Blending off. Each has
                        // a right-ring twin below with the same Index, AnimationCount and Y, but
                        // an X 268 or 270 larger: (22, 264) here and (292, 264) there.
                        case 9622:
                            RingLEffect.Opacity = 5.5F;
                            RingLEffect.Blending = false;
                            RingLEffect.Visible = true;
                            RingLEffect.Animated = true;
                            RingLEffect.Index = 5827;
                            RingLEffect.Location = new Point(22, 264);
                            RingLEffect.AnimationCount = 10;
                            break;

                        // (52, 290) mirrors the right ring's (320, 290), an X difference of 268.
                        case 11165:
                            RingLEffect.Opacity = 5.5F;
                            RingLEffect.Blending = false;
                            RingLEffect.Visible = true;
                            RingLEffect.Animated = true;
                            RingLEffect.Index = 7707;
                            RingLEffect.Location = new Point(52, 290);
                            RingLEffect.AnimationCount = 12;
                            break;
                        case 11210:
                            RingLEffect.Opacity = 5.5F;
                            RingLEffect.Blending = false;
                            RingLEffect.Visible = true;
                            RingLEffect.Animated = true;
                            RingLEffect.Index = 8221;
                            RingLEffect.Location = new Point(32, 258);
                            RingLEffect.AnimationCount = 12;
                            break;
                        case 11242:
                            RingLEffect.Opacity = 5.5F;
                            RingLEffect.Blending = false;
                            RingLEffect.Visible = true;
                            RingLEffect.Animated = true;
                            RingLEffect.Index = 8529;
                            RingLEffect.Location = new Point(37, 272);
                            RingLEffect.AnimationCount = 12;
                            break;

                    }
                }

                // The right ring glow from slot index 8, with the same image keys as the left
                // ring. There is no default branch, so other rings leave RingREffect as it was.
                if (Grid[8].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[8].Item.Image)
                    {
                        case 9622:
                            RingREffect.Opacity = 5.5F;
                            RingREffect.Blending = false;
                            RingREffect.Visible = true;
                            RingREffect.Animated = true;
                            RingREffect.Index = 5827;
                            RingREffect.Location = new Point(292, 264);
                            RingREffect.AnimationCount = 10;
                            break;
                        case 11165:
                            RingREffect.Opacity = 5.5F;
                            RingREffect.Blending = false;
                            RingREffect.Visible = true;
                            RingREffect.Animated = true;
                            RingREffect.Index = 7707;
                            RingREffect.Location = new Point(320, 290);
                            RingREffect.AnimationCount = 12;
                            break;
                        case 11210:
                            RingREffect.Opacity = 5.5F;
                            RingREffect.Blending = false;
                            RingREffect.Visible = true;
                            RingREffect.Animated = true;
                            RingREffect.Index = 8221;
                            RingREffect.Location = new Point(300, 258);
                            RingREffect.AnimationCount = 12;
                            break;
                        case 11242:
                            RingREffect.Opacity = 5.5F;
                            RingREffect.Blending = false;
                            RingREffect.Visible = true;
                            RingREffect.Animated = true;
                            RingREffect.Index = 8529;
                            RingREffect.Location = new Point(305, 272);
                            RingREffect.AnimationCount = 12;
                            break;

                    }
                }

                // The right bracelet glow from slot index 6. The left bracelet block below repeats
                // the same keys with X moved left by 270 or 268 and the same Y.
                if (Grid[6].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[6].Item.Image)
                    {
                        // (292, 206) pairs with the left bracelet's (22, 206).
                        case 9623:
                            BraceletREffect.Opacity = 5.5F;
                            BraceletREffect.Blending = false;
                            BraceletREffect.Visible = true;
                            BraceletREffect.Animated = true;
                            BraceletREffect.Index = 5837;
                            BraceletREffect.Location = new Point(292, 206);
                            BraceletREffect.AnimationCount = 10;
                            break;
                        case 11164:
                            BraceletREffect.Opacity = 5.5F;
                            BraceletREffect.Blending = false;
                            BraceletREffect.Visible = true;
                            BraceletREffect.Animated = true;
                            BraceletREffect.Index = 7695;
                            BraceletREffect.Location = new Point(320, 236);
                            BraceletREffect.AnimationCount = 12;
                            break;
                        case 11211:
                            BraceletREffect.Opacity = 5.5F;
                            BraceletREffect.Blending = false;
                            BraceletREffect.Visible = true;
                            BraceletREffect.Animated = true;
                            BraceletREffect.Index = 8209;
                            BraceletREffect.Location = new Point(300, 204);
                            BraceletREffect.AnimationCount = 12;
                            break;
                        case 11241:
                            BraceletREffect.Opacity = 5.5F;
                            BraceletREffect.Blending = false;
                            BraceletREffect.Visible = true;
                            BraceletREffect.Animated = true;
                            BraceletREffect.Index = 8517;
                            BraceletREffect.Location = new Point(306, 218);
                            BraceletREffect.AnimationCount = 12;
                            break;
                    }
                }

                // The left bracelet glow from slot index 5. Its positions are the right bracelet's
                // moved left, for example (52, 236) against (320, 236).
                if (Grid[5].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[5].Item.Image)
                    {
                        case 9623:
                            BraceletLEffect.Opacity = 5.5F;
                            BraceletLEffect.Blending = false;
                            BraceletLEffect.Visible = true;
                            BraceletLEffect.Animated = true;
                            BraceletLEffect.Index = 5837;
                            BraceletLEffect.Location = new Point(22, 206);
                            BraceletLEffect.AnimationCount = 10;
                            break;
                        case 11164:
                            BraceletLEffect.Opacity = 5.5F;
                            BraceletLEffect.Blending = false;
                            BraceletLEffect.Visible = true;
                            BraceletLEffect.Animated = true;
                            BraceletLEffect.Index = 7695;
                            BraceletLEffect.Location = new Point(52, 236);
                            BraceletLEffect.AnimationCount = 12;
                            break;
                        case 11211:
                            BraceletLEffect.Opacity = 5.5F;
                            BraceletLEffect.Blending = false;
                            BraceletLEffect.Visible = true;
                            BraceletLEffect.Animated = true;
                            BraceletLEffect.Index = 8209;
                            BraceletLEffect.Location = new Point(32, 204);
                            BraceletLEffect.AnimationCount = 12;
                            break;
                        case 11241:
                            BraceletLEffect.Opacity = 5.5F;
                            BraceletLEffect.Blending = false;
                            BraceletLEffect.Visible = true;
                            BraceletLEffect.Animated = true;
                            BraceletLEffect.Index = 8517;
                            BraceletLEffect.Location = new Point(38, 218);
                            BraceletLEffect.AnimationCount = 12;
                            break;
                    }
                }

                // The belt glow from slot index 10. All four images get Opacity 5.5 with Blending
                // off and are placed at X 104 to 125 and Y 314 to 346.
                if (Grid[10].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[10].Item.Image)
                    {
                        case 9625:
                            BeltEffect.Opacity = 5.5F;
                            BeltEffect.Blending = false;
                            BeltEffect.Visible = true;
                            BeltEffect.Animated = true;
                            BeltEffect.Index = 5857;
                            BeltEffect.Location = new Point(104, 320);
                            BeltEffect.AnimationCount = 10;
                            break;
                        case 11166:
                            BeltEffect.Opacity = 5.5F;
                            BeltEffect.Blending = false;
                            BeltEffect.Visible = true;
                            BeltEffect.Animated = true;
                            BeltEffect.Index = 7719;
                            BeltEffect.Location = new Point(125, 346);
                            BeltEffect.AnimationCount = 12;
                            break;
                        case 11215:
                            BeltEffect.Opacity = 5.5F;
                            BeltEffect.Blending = false;
                            BeltEffect.Visible = true;
                            BeltEffect.Animated = true;
                            BeltEffect.Index = 8233;
                            BeltEffect.Location = new Point(105, 314);
                            BeltEffect.AnimationCount = 12;
                            break;
                        case 11243:
                            BeltEffect.Opacity = 5.5F;
                            BeltEffect.Blending = false;
                            BeltEffect.Visible = true;
                            BeltEffect.Animated = true;
                            BeltEffect.Index = 8541;
                            BeltEffect.Location = new Point(110, 328);
                            BeltEffect.AnimationCount = 12;
                            break;
                    }
                }

                // The boots glow from slot index 11, placed at X 226 to 250 and Y 315 to 345.
                if (Grid[11].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[11].Item.Image)
                    {
                        case 9626:
                            BootsEffect.Opacity = 5.5F;
                            BootsEffect.Blending = false;
                            BootsEffect.Visible = true;
                            BootsEffect.Animated = true;
                            BootsEffect.Index = 5867;
                            BootsEffect.Location = new Point(226, 316);
                            BootsEffect.AnimationCount = 10;
                            break;
                        case 11167:
                            BootsEffect.Opacity = 5.5F;
                            BootsEffect.Blending = false;
                            BootsEffect.Visible = true;
                            BootsEffect.Animated = true;
                            BootsEffect.Index = 7731;
                            BootsEffect.Location = new Point(250, 345);
                            BootsEffect.AnimationCount = 12;
                            break;
                        case 11214:
                            BootsEffect.Opacity = 5.5F;
                            BootsEffect.Blending = false;
                            BootsEffect.Visible = true;
                            BootsEffect.Animated = true;
                            BootsEffect.Index = 8245;
                            BootsEffect.Location = new Point(228, 315);
                            BootsEffect.AnimationCount = 12;
                            break;
                        case 11244:
                            BootsEffect.Opacity = 5.5F;
                            BootsEffect.Blending = false;
                            BootsEffect.Visible = true;
                            BootsEffect.Animated = true;
                            BootsEffect.Index = 8553;
                            BootsEffect.Location = new Point(230, 327);
                            BootsEffect.AnimationCount = 12;
                            break;
                    }
                }

                // The stone glow from slot index 12. 8198 uses AnimationCount 8; the others use 10
                // or 12.
                if (Grid[12].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[12].Item.Image)
                    {
                        case 9627:
                            StoneEffect.Opacity = 5.5F;
                            StoneEffect.Blending = false;
                            StoneEffect.Visible = true;
                            StoneEffect.Animated = true;
                            StoneEffect.Index = 5887;
                            StoneEffect.Location = new Point(292, 316);
                            StoneEffect.AnimationCount = 10;
                            break;
                        case 8198:
                            StoneEffect.Opacity = 5.5F;
                            StoneEffect.Blending = false;
                            StoneEffect.Visible = true;
                            StoneEffect.Animated = true;
                            StoneEffect.Index = 7815;
                            StoneEffect.Location = new Point(334, 344);
                            StoneEffect.AnimationCount = 8;
                            break;
                        case 11240:
                            StoneEffect.Opacity = 5.5F;
                            StoneEffect.Blending = false;
                            StoneEffect.Visible = true;
                            StoneEffect.Animated = true;
                            StoneEffect.Index = 8505;
                            StoneEffect.Location = new Point(306, 326);
                            StoneEffect.AnimationCount = 12;
                            break;
                    }
                }

                // The necklace glow from slot index 4, placed at X 292 to 320 on the right side,
                // with no left-hand twin.
                if (Grid[4].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[4].Item.Image)
                    {
                        case 9624:
                            NecklaceEffect.Opacity = 5.5F;
                            NecklaceEffect.Blending = false;
                            NecklaceEffect.Visible = true;
                            NecklaceEffect.Animated = true;
                            NecklaceEffect.Index = 5847;
                            NecklaceEffect.Location = new Point(292, 148);
                            NecklaceEffect.AnimationCount = 10;
                            break;
                        case 11163:
                            NecklaceEffect.Opacity = 5.5F;
                            NecklaceEffect.Blending = false;
                            NecklaceEffect.Visible = true;
                            NecklaceEffect.Animated = true;
                            NecklaceEffect.Index = 7683;
                            NecklaceEffect.Location = new Point(320, 180);
                            NecklaceEffect.AnimationCount = 12;
                            break;
                        case 11213:
                            NecklaceEffect.Opacity = 5.5F;
                            NecklaceEffect.Blending = false;
                            NecklaceEffect.Visible = true;
                            NecklaceEffect.Animated = true;
                            NecklaceEffect.Index = 8197;
                            NecklaceEffect.Location = new Point(298, 150);
                            NecklaceEffect.AnimationCount = 12;
                            break;
                        case 11239:
                            NecklaceEffect.Opacity = 5.5F;
                            NecklaceEffect.Blending = false;
                            NecklaceEffect.Visible = true;
                            NecklaceEffect.Animated = true;
                            NecklaceEffect.Index = 8493;
                            NecklaceEffect.Location = new Point(304, 162);
                            NecklaceEffect.AnimationCount = 12;
                            break;
                    }
                }

                // The Medalion glow from slot index 16, which needs Grid to hold at least 17
                // cells, or the read throws. Twenty-one images, 11496 to 11516, each get Opacity
                // 5.5, Blending off and AnimationCount 15. Their Index values step by 15 from 9550
                // to 9850, and their Locations stay within X 144 to 150 and Y 300 to 304.
                if (Grid[16].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[16].Item.Image)
                    {
                        case 11496:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9550;
                            MedalionEffect.Location = new Point(148, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11497:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9565;
                            MedalionEffect.Location = new Point(148, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11498:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9580;
                            MedalionEffect.Location = new Point(148, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11499:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9595;
                            MedalionEffect.Location = new Point(150, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11500:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9610;
                            MedalionEffect.Location = new Point(148, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11501:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9625;
                            MedalionEffect.Location = new Point(148, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11502:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9640;
                            MedalionEffect.Location = new Point(148, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11503:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9655;
                            MedalionEffect.Location = new Point(148, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11504:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9670;
                            MedalionEffect.Location = new Point(150, 304);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11505:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9685;
                            MedalionEffect.Location = new Point(144, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11506:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9700;
                            MedalionEffect.Location = new Point(146, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11507:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9715;
                            MedalionEffect.Location = new Point(146, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11508:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9730;
                            MedalionEffect.Location = new Point(146, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11509:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9745;
                            MedalionEffect.Location = new Point(146, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11510:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9760;
                            MedalionEffect.Location = new Point(146, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11511:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9775;
                            MedalionEffect.Location = new Point(146, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11512:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9790;
                            MedalionEffect.Location = new Point(146, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11513:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9805;
                            MedalionEffect.Location = new Point(148, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11514:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9820;
                            MedalionEffect.Location = new Point(148, 302);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11515:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9835;
                            MedalionEffect.Location = new Point(148, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;

                        case 11516:
                            MedalionEffect.Opacity = 5.5F;
                            MedalionEffect.Blending = false;
                            MedalionEffect.Visible = true;
                            MedalionEffect.Animated = true;
                            MedalionEffect.Index = 9850;
                            MedalionEffect.Location = new Point(148, 300);
                            MedalionEffect.AnimationCount = 15;
                            break;
                    }
                }

                // The helmet glow from slot index 2. It draws on its own control over the helmet
                // sprite painted earlier, at fixed positions between (300, 98) and (340, 146).
                if (Grid[2].Item != null)
                {

                    object stateInfo = null;

                    switch (Grid[2].Item.Image)
                    {
                        case 9629:
                            HelmetEffect.Opacity = 5.5F;
                            HelmetEffect.Blending = false;
                            HelmetEffect.Visible = true;
                            HelmetEffect.Animated = true;
                            HelmetEffect.Index = 5897;
                            HelmetEffect.Location = new Point(340, 146);
                            HelmetEffect.AnimationCount = 10;
                            break;
                        case 11162: 
                            HelmetEffect.Opacity = 5.5F;
                            HelmetEffect.Blending = false;
                            HelmetEffect.Visible = true;
                            HelmetEffect.Animated = true;
                            HelmetEffect.Index = 7671;
                            HelmetEffect.Location = new Point(320, 128);
                            HelmetEffect.AnimationCount = 12;
                            break;
                        case 11212:
                            HelmetEffect.Opacity = 5.5F;
                            HelmetEffect.Blending = false;
                            HelmetEffect.Visible = true;
                            HelmetEffect.Animated = true;
                            HelmetEffect.Index = 8185;
                            HelmetEffect.Location = new Point(300, 98);
                            HelmetEffect.AnimationCount = 12;
                            break;
                        case 11238:
                            HelmetEffect.Opacity = 5.5F;
                            HelmetEffect.Blending = false;
                            HelmetEffect.Visible = true;
                            HelmetEffect.Animated = true;
                            HelmetEffect.Index = 8481;
                            HelmetEffect.Location = new Point(306, 110);
                            HelmetEffect.AnimationCount = 12;
                            break;
                    }
                }
            };

            // The first stats page. It is hidden at start and shown by its side button. Its
            // BeforeDraw copies the player's numbers into labels created further down, always from
            // MapObject.User, even when the dialog is inspecting someone else.
            StatusPage = new MirImageControl
            {
                Index = 2168,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(70, 78),
                Visible = false,
                Movable = false,
            };
            StatusPage.BeforeDraw += (o, e) =>
            {
                LevelSLabel.Text = string.Format("{0}", MapObject.User.Level);
                ParagonLv.Text = string.Format("{0}", MapObject.User.ParagonLevel);
                // Experience is shown as current / max, with each side passed through
                // FormatNumber.
                ExpPLabel.Text = string.Format("{0} / {1}", FormatNumber(MapObject.User.Experience), FormatNumber(MapObject.User.MaxExperience));
                HealthLabel.Text = string.Format("{0}", MapObject.User.HP, MapObject.User.MaxHP);
                ManaLabel.Text = string.Format("{0}", MapObject.User.MP, MapObject.User.MaxMP);
                // Ranges are written as min-max, so MinAC 3 and MaxAC 7 show as 3-7. The
                // placeholder texts set at construction, such as 0-0 or 0/0, are replaced on the
                // first draw.
                ACLabel.Text = string.Format("{0}-{1}", MapObject.User.MinAC, MapObject.User.MaxAC);
                MACLabel.Text = string.Format("{0}-{1}", MapObject.User.MinMAC, MapObject.User.MaxMAC);
                DCLabel.Text = string.Format("{0}-{1}", MapObject.User.MinDC, MapObject.User.MaxDC);
                MCLabel.Text = string.Format("{0}-{1}", MapObject.User.MinMC, MapObject.User.MaxMC);
                SCLabel.Text = string.Format("{0}-{1}", MapObject.User.MinSC, MapObject.User.MaxSC);
                // Rates get a trailing percent sign: a CriticalRate of 5 shows as 5%.
                CritRLabel.Text = string.Format("{0}%", MapObject.User.CriticalRate);
                CritDLabel.Text = string.Format("{0}%", MapObject.User.CriticalDamage);
                AttkSpdLabel.Text = string.Format("{0}", MapObject.User.ASpeed);
                AccLabel.Text = string.Format("{0}", MapObject.User.Accuracy);
                AgilLabel.Text = string.Format("{0}", MapObject.User.Agility);
                LuckLabel.Text = string.Format("{0}", MapObject.User.Luck);
                LifeStealLabel.Text = string.Format("{0}%", MapObject.User.HpDrainRate);
                ReflectLabel.Text = string.Format("{0}%", MapObject.User.Reflect);
            };

            // The second stats page, one pixel lower than the other pages at (70, 79). Like the
            // status page it is hidden at start and fills its labels from MapObject.User and
            // GameScene each time it draws.
            StatePage = new MirImageControl
            {
                Index = 2169,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(70, 79),
                Visible = false,
            };
            StatePage.BeforeDraw += (o, e) =>
            {
                // Weights are shown as current/max with no spaces, for example 120/450, with each
                // side passed through FormatNumber.
                BagWLabel.Text = string.Format("{0}/{1}", FormatNumber(MapObject.User.CurrentBagWeight), FormatNumber(MapObject.User.MaxBagWeight));
                WearWLabel.Text = string.Format("{0}/{1}", FormatNumber(MapObject.User.CurrentWearWeight), FormatNumber(MapObject.User.MaxWearWeight));
                HandWLabel.Text = string.Format("{0}/{1}", FormatNumber(MapObject.User.CurrentHandWeight), FormatNumber(MapObject.User.MaxHandWeight));
                MagicRLabel.Text = string.Format("{0}", MapObject.User.MagicResist);
                PoisonResLabel.Text = string.Format("{0}", MapObject.User.PoisonResist);
                HealthRLabel.Text = string.Format("{0}", MapObject.User.HealthRecovery);
                ManaRLabel.Text = string.Format("{0}", MapObject.User.SpellRecovery);
                PoisonRecLabel.Text = string.Format("{0}", MapObject.User.PoisonRecovery);
                FreezeLabel.Text = string.Format("{0} ", MapObject.User.Freezing);
                PoisonAtkLabel.Text = string.Format("{0}", MapObject.User.PoisonAttack);
                PowerLabel.Text = string.Format("{0}", MapObject.User.Power);
                ResilienceLabel.Text = string.Format("{0}", MapObject.User.Resilience);
                // Kill and death counts come from GameScene rather than from the user object.
                PlayerKillLabel.Text = string.Format("{0}", FormatNumber(GameScene.PlayerKills));
                DeathsLabel.Text = string.Format("{0}", FormatNumber(GameScene.Deaths));
                MonsterKillLabel.Text = string.Format("{0}", FormatNumber( GameScene.MonsterKills));
                // The custom format ###,###,### prints nothing at all for zero, because #
                // placeholders drop zero digits. Zero and negative values are therefore shown as a
                // literal 0 instead. 1234567 becomes 1,234,567 with the current culture's group
                // separator.
                ProfessionLabel.Text = (GameScene.Profession > 0) ? String.Format("{0:###,###,###}", GameScene.Profession) : "0";
                ValorPointLabel.Text = (GameScene.Valor > 0) ? String.Format("{0:###,###,###}", GameScene.Valor) : "0";
                ConquestLabel.Text = (GameScene.Conquest > 0) ? String.Format("{0:###,###,###}", GameScene.Conquest) : "0";
                HonorLabel.Text = (GameScene.Honor > 0) ? String.Format("{0:###,###,###}", GameScene.Honor) : "0";
                // Experience and drop bonuses: the amount is shown bare, and the three rates with
                // a percent sign.
                ExpIncAmountLabel.Text = string.Format("{0}", MapObject.User.ExpIncAmount);
                ExpIncPercentLabel.Text = string.Format("{0}%", MapObject.User.ExpIncPercent);
                DropGoldIncPercentLabel.Text = string.Format("{0}%", MapObject.User.DropGoldIncPercent);
                DropRateIncPercentLabel.Text = string.Format("{0}%", MapObject.User.DropRateIncPercent);
            };

            // The armour glow overlay. It starts with Animated off, and with a placeholder Index
            // and a Location taken from the dialog's DisplayLocation at construction time. The
            // armour table in the figure page's draw handler overwrites Index, Location and the
            // animation settings whenever the worn image has a case. Blending uses
            // DestinationAlpha at rate 1, with Opacity 0.05.
            ArmourStateEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 14,
                AnimationDelay = 170,
                Index = 2819,
                Library = Libraries.StateEffect,
                Location = new Point(DisplayLocation.X + 94 + 54, DisplayLocation.Y + 4),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The mount button opens the mount page through ShowMountPage. Unlike the four page
            // buttons, it has no Visible condition, so it also shows in inspect mode.
            MountButton = new MirButton
            {
                Library = Libraries.NewUI,
                Location = new Point(33, 374),
                Parent = this,
                PressedIndex = 2172,
                Size = new Size(24, 47),
                Sound = SoundList.ButtonA,
            };
            MountButton.Click += (o, e) => ShowMountPage();

            // The skill page, hidden at start. It holds the six MagicButton slots and the paging
            // buttons created at the end of the constructor.
            SkillPage = new MirImageControl
            {
                Index = 1959,
                Parent = this,
                Library = Libraries.NewUI,
                Location = new Point(70, 78),
                Visible = false,
            };

            // The four page buttons sit in a column at x 33, at y 137, 197, 256 and 314. They are
            // hidden when inspecting, which leaves the figure page as the only one reachable.
            CharacterButton = new MirButton
            {
                Index = 42,
                Library = Libraries.NewUI,
                Location = new Point(33, 137),
                Parent = this,
                PressedIndex = 1962,
                Sound = SoundList.ButtonA,
                Visible = !IsInspect,
            };
            // Each page button switches pages by calling its own Show method.
            CharacterButton.Click += (o, e) => ShowCharacterPage();

            StatusButton = new MirButton
            {
                Library = Libraries.NewUI,
                Location = new Point(33, 197),
                Parent = this,
                PressedIndex = 1965,
                Index = 37,
                Size = new Size(24, 47),
                Sound = SoundList.ButtonA,
                Visible = !IsInspect,
            };
            StatusButton.Click += (o, e) => ShowStatusPage();

            StateButton = new MirButton
            {
                Library = Libraries.NewUI,
                Location = new Point(33, 256),
                Parent = this,
                PressedIndex = 1968,
                Size = new Size(24, 47),
                Sound = SoundList.ButtonA,
                Visible = !IsInspect,
            };
            StateButton.Click += (o, e) => ShowStatePage();

            SkillButton = new MirButton
            {
                Library = Libraries.NewUI,
                Location = new Point(33, 314),
                Parent = this,
                PressedIndex = 1971,
                Size = new Size(24, 47),
                Movable = false,
                Sound = SoundList.ButtonA,
                Visible = !IsInspect,
            };
            SkillButton.Click += (o, e) => ShowSkillPage();

            // The close button is placed 60 pixels in from the dialog's right edge; clicking it
            // calls Hide.
            CloseButton = new MirButton
            {
                HoverIndex = 122,
                Index = 121,
                Location = new Point(Size.Width - 60, 40),
                Library = Libraries.Prguse3,
                Parent = this,
                PressedIndex = 123,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            NameLabel = new MirLabel
            {
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                AutoSize = true,
                Location = new Point(Size.Width - 210, 35),
                NotControl = true,
                Font = new Font(Settings.FontName, 9F)
            };

            GuildLabel = new MirLabel
            {
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                Location = new Point(Size.Width - 230, 62),
                AutoSize = true,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F)
            };

            // The trade profession label, hidden at start and drawn in orange (255, 170, 60).
            TradeProfessionLabel = new MirLabel
            {
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                Location = new Point(Size.Width - 230, 80),
                AutoSize = true,
                NotControl = true,
                Font = new Font(Settings.FontName, 9F),
                ForeColour = Color.FromArgb(255, 170, 60),
                Visible = false,
            };

            // The class icon from Prguse, drawn in grayscale and hidden at start.
            ClassImage = new MirImageControl
            {
                Index = 100,
                Library = Libraries.Prguse,
                Location = new Point(110, 16),
                Parent = this,
                NotControl = true,
                GrayScale = true,
                Visible = false,
            };

            //  Character Page

            Grid = new MirItemCell[Enum.GetNames(typeof(EquipmentSlot)).Length];
            // Grid has one cell per EquipmentSlot name, and each cell is stored at the (int) value
            // of its slot, which is why the draw handler can reach slots by literal index. Cells
            // are children of the figure page, so this armour cell at (280, 25) sits at (350, 103)
            // inside the dialog.
            Grid[(int)EquipmentSlot.Armour] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Armour, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Size = new Size(40, 40), Parent = CharacterPage, Location = new Point(280, 25) }; // Armor

            // GridType is Inspect or Equipment depending on IsInspect. Every cell below repeats
            // that choice and uses a size of 40 by 40.
            Grid[(int)EquipmentSlot.Weapon] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Weapon, Size = new Size(40, 40), GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Location = new Point(225, 25) };
            Grid[(int)EquipmentSlot.Torch] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Torch, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(24, 354) };
            Grid[(int)EquipmentSlot.Helmet] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Helmet, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(280, 78) };
            Grid[(int)EquipmentSlot.Necklace] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Necklace, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(280, 132) };
            Grid[(int)EquipmentSlot.BraceletR] = new MirItemCell { ItemSlot = (int)EquipmentSlot.BraceletR, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(280, 186) };
            Grid[(int)EquipmentSlot.RingR] = new MirItemCell { ItemSlot = (int)EquipmentSlot.RingR, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(280, 240) };
            Grid[(int)EquipmentSlot.Boots] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Boots, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(209, 295) };
            Grid[(int)EquipmentSlot.Belt] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Belt, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(85, 295) };
            Grid[(int)EquipmentSlot.Amulet] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Amulet, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(12, 295) };
            Grid[(int)EquipmentSlot.Stone] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Stone, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(280, 294) };
            // The mount cell at (147, 355) sits on the bottom row together with Torch, Charm,
            // Medalion and Crystal.
            Grid[(int)EquipmentSlot.Mount] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Mount, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(147, 355) };
            // The ShoulderPads cell at (12, 131) heads the left column, above BraceletL at (12,
            // 186) and RingL at (12, 240).
            Grid[(int)EquipmentSlot.ShoulderPads] = new MirItemCell { ItemSlot = (int)EquipmentSlot.ShoulderPads, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(12, 131) };
            Grid[(int)EquipmentSlot.Crystal] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Crystal, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(270, 355) };

            Grid[(int)EquipmentSlot.Medalion] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Medalion, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(209, 354) };
            Grid[(int)EquipmentSlot.Badge] = new MirItemCell { ItemSlot = (int)EquipmentSlot.Badge, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(85, 354) };


            // The glow controls are children of the dialog, but their default Location is the
            // matching cell's Location plus 110 on each axis, and cell Locations are relative to
            // the figure page. For ShoulderPads, (12, 131) gives (122, 241). The cell must already
            // exist here, or reading its Location throws a NullReferenceException.
            ShoulderPadsEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.ShoulderPads].Location.X + 110, Grid[(int)EquipmentSlot.ShoulderPads].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The weapon slot glow, passed to Check on every frame. Unlike the other slot glows it
            // starts with AnimationCount 1. Its default Location is (225, 25) + 110 = (335, 135).
            WeaponEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 1,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Weapon].Location.X + 110, Grid[(int)EquipmentSlot.Weapon].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The armour slot glow, a different control from ArmourStateEffect, which carries the
            // per-image armour overlay. Its default Location is (390, 135).
            ArmourEffect = new MirAnimatedControl()
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Armour].Location.X + 110, Grid[(int)EquipmentSlot.Armour].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The left ring and bracelet cells are created here, after the weapon and armour glows
            // but before RingLEffect and BraceletLEffect read their Locations. Moving these two
            // lines below those controls would make that read throw.
            Grid[(int)EquipmentSlot.RingL] = new MirItemCell { ItemSlot = (int)EquipmentSlot.RingL, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(12, 240) };
            Grid[(int)EquipmentSlot.BraceletL] = new MirItemCell { ItemSlot = (int)EquipmentSlot.BraceletL, GridType = IsInspect ? MirGridType.Inspect : MirGridType.Equipment, Parent = CharacterPage, Size = new Size(40, 40), Location = new Point(12, 186) };

            // The weapon sprite control. It stays hidden and points at a placeholder until the
            // figure page's draw handler shows it and sets its Index, Library and Location from
            // the equipped weapon. Blending is off and Opacity is 1.
            WeaponState = new MirImageControl
            {
                Index = 2819,
                Library = Libraries.StateItems,
                Location = new Point(135, 100),
                Parent = this,
                NotControl = true,
                Movable = true,
                UseOffSet = true,
                Blending = false,
                BlendingRate = 1,
                BlendMode = BlendMode.DestinationAlpha,
                Opacity = 1f,
                DrawImage = true,
                Visible = false,
            };
            // The weapon overlay that the weapon table writes. Its BlendingRate is 0.7, where the
            // other glows use 1, and its default Location (128, 200) is a fixed point rather than
            // one taken from a cell.
            WeaponStateEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 14,
                AnimationDelay = 170,
                Index = 2249,
                Library = Libraries.StateEffect,
                Location = new Point(128, 200),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = .7f,
                Opacity = .05f,
            };

            // The helmet glow: default (280, 78) + 110 = (390, 188), replaced by a fixed position
            // such as (340, 146) when the helmet table matches.
            HelmetEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Helmet].Location.X + 110, Grid[(int)EquipmentSlot.Helmet].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The necklace glow: its default is (280, 132) + 110 = (390, 242).
            NecklaceEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Necklace].Location.X + 110, Grid[(int)EquipmentSlot.Necklace].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The right bracelet glow: default (390, 296), replaced by the bracelet table's
            // positions such as (292, 206).
            BraceletREffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.BraceletR].Location.X + 110, Grid[(int)EquipmentSlot.BraceletR].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The right ring glow: default (390, 350), replaced by positions such as (292, 264).
            RingREffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.RingR].Location.X + 110, Grid[(int)EquipmentSlot.RingR].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The left bracelet glow reads the BraceletL cell created a few lines above; its
            // default is (122, 296).
            BraceletLEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.BraceletL].Location.X + 110, Grid[(int)EquipmentSlot.BraceletL].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The left ring glow: default (122, 350).
            RingLEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.RingL].Location.X + 110, Grid[(int)EquipmentSlot.RingL].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The boots glow: (209, 295) + 110 gives a default of (319, 405).
            BootsEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Boots].Location.X + 110, Grid[(int)EquipmentSlot.Boots].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The belt glow: (85, 295) + 110 gives a default of (195, 405).
            BeltEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Belt].Location.X + 110, Grid[(int)EquipmentSlot.Belt].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The stone glow: (280, 294) + 110 gives a default of (390, 404).
            StoneEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Stone].Location.X + 110, Grid[(int)EquipmentSlot.Stone].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The Medalion glow: (209, 354) + 110 gives a default of (319, 464), replaced by the
            // Medalion table's positions near (148, 302).
            MedalionEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Medalion].Location.X + 110, Grid[(int)EquipmentSlot.Medalion].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // The crystal glow: its default is (380, 465). No per-item table writes this control;
            // only Check does.
            CrystalEffect = new MirAnimatedControl
            {
                Animated = false,
                AnimationCount = 8,
                AnimationDelay = 150,
                Index = 680,
                Library = Libraries.StateEffect,
                Location = new Point(Grid[(int)EquipmentSlot.Crystal].Location.X + 110, Grid[(int)EquipmentSlot.Crystal].Location.Y + 110),
                Loop = true,
                Parent = this,

                NotControl = true,
                UseOffSet = true,

                Blending = true,
                BlendMode = BlendMode.DestinationAlpha,
                BlendingRate = 1,
                Opacity = .05f,
            };

            // Status Page
            ACLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(77, 132),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Status labels are children of StatusPage, laid out in two columns near x 77 and x
            // 220, with rows about 30 pixels apart: 132 for AC and MAC, 163 for DC and MC.
            MACLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(221, 132),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            DCLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(77, 163),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            MCLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(219, 163),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // The placeholder texts differ (0-0 for AC, 0/0 for MC and SC), but the status page's
            // BeforeDraw overwrites every one of them.
            SCLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(76, 192),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Labels with no Text start empty until the page first draws.
            CritRLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(115, 230),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            CritDLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(257, 231),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            AttkSpdLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(139, 256),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            AccLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(255, 256),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            AgilLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(103, 281),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            LuckLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(226, 282),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            LifeStealLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(120, 306),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ReflectLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(244, 307),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Level and paragon level share the top row, with their value labels at (96, 52) and
            // (247, 50).
            LevelSLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(96, 52),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };
            ParagonLv = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(247, 50),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // The experience label at (84, 77), filled with current / max.
            ExpPLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(84, 77),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // HP and MP sit on the row at y 105.
            HealthLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(77, 105),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ManaLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatusPage,
                Location = new Point(220, 105),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };


            // State Page
            BagWLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(116, 52),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Weight labels sit at the top of StatePage: bag at (116, 52), worn at (252, 52) and
            // hand at (120, 78).
            WearWLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(252, 52),
                NotControl = false,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            HandWLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(120, 78),
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Resistances and recoveries follow in rows at y 76, 106, 133 and 163.
            PoisonResLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(249, 76),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            MagicRLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(113, 106),
                NotControl = true,
                Text = "0-0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ManaRLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(258, 106),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            HealthRLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(121, 133),
                NotControl = true,
                Text = "0/0",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            PoisonRecLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(259, 133),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            PoisonAtkLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(119, 163),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            FreezeLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(227, 163),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // The Power and Resilience values sit on the row at y 192.
            PowerLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(111, 192),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ResilienceLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(251, 192),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            PowerLabeltxt = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(109, 192),
                NotControl = true,
                ForeColour = Color.DeepPink,
                Text = "",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ResilienceLabeltxt = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(7, 254),
                NotControl = true,
                ForeColour = Color.DeepPink,
                Text = "",
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Kill and death counts sit at y 231 and 257 and are filled from GameScene.
            PlayerKillLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(136, 231),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };
            MonsterKillLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F),
                Location = new Point(256, 231)
            };
            DeathsLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Font = new System.Drawing.Font(Settings.FontName, 8F),
                Location = new Point(126, 257)
            };
            // Profession, valor, honor and conquest sit at y 282 to 307 and show group separators
            // when positive.
            ProfessionLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(93, 282),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };
            ValorPointLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(225, 283),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };
            HonorLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(87, 307),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };
            ConquestLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(239, 307),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // The experience and drop bonus labels fill the last two rows, at y 333 and at y 358
            // or 359.
            ExpIncAmountLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(139, 333),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            ExpIncPercentLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(278, 333),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            DropGoldIncPercentLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(134, 359),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            DropRateIncPercentLabel = new MirLabel
            {
                AutoSize = true,
                Parent = StatePage,
                Location = new Point(249, 358),
                NotControl = true,
                Font = new System.Drawing.Font(Settings.FontName, 8F)
            };

            // Six spell buttons make up one skill page. StartIndex moves in steps of 6, one step
            // per page, driven by the Next and Back buttons.
            Magics = new MagicButton[6];
            // The buttons are stacked 55 pixels apart starting at y 34: 34, 89, 144, 199, 254 and
            // 309. They sit at x -20, left of the skill page's own origin, and start hidden.
            for (int i = 0; i < Magics.Length; i++)
                Magics[i] = new MagicButton { Parent = SkillPage, Visible = false, Location = new Point(-20, 34 + (i * 55)) };

            // Next and Back sit 20 pixels above the skill page's bottom edge, at x 170 and x 120.
            NextButton = new MirButton
            {
                Index = 396,
                Location = new Point(170, SkillPage.Size.Height - 20),
                Library = Libraries.Prguse,
                Parent = SkillPage,
                PressedIndex = 397,
                Sound = SoundList.ButtonA,
            };
            NextButton.Click += (o, e) =>
            {
                // Stops when the next page would start at or past the end of the user's spell
                // list. With 14 spells, StartIndex goes 0, 6, 12 and then stays, since 18 >= 14.
                // With exactly 12 it stops at 6, because 12 >= 12.
                if (StartIndex + 6 >= MapObject.User.Magics.Count) return;
                StartIndex += 6;
                // Refreshes at once so the new page shows, then calls ClearCoolDowns, in the same
                // order the Back button uses.
                RefreshInterface();
                ClearCoolDowns();
            };

            BackButton = new MirButton
            {
                Index = 398,
                Location = new Point(120, SkillPage.Size.Height - 20),
                Library = Libraries.Prguse,
                Parent = SkillPage,
                PressedIndex = 399,
                Sound = SoundList.ButtonA,
            };
            BackButton.Click += (o, e) =>
            {
                // Refuses to go below 0: from StartIndex 6 it returns to 0, and at 0 it does
                // nothing. StartIndex only ever changes by 6 here, so it stays a multiple of 6 if
                // it starts at one.
                if (StartIndex - 6 < 0) return;
                StartIndex -= 6;
                RefreshInterface();
                ClearCoolDowns();
            };
        }
    }
}
