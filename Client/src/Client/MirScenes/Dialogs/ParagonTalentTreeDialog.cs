/*
 * Draws one paragon talent tree as three skill slots plus a name label, and separately defines an
 * ultimate-slot widget. The tree reads the logged-in character from MapControl.User: its class,
 * its paragon level and the three tier level requirements. It also reads its own ParagonInfo, so
 * both must be set before Refresh is called. Refresh recomputes everything on each call: the
 * label's text and position, which slots are locked, which icons are highlighted or grayed, and
 * each slot's icon and hint. TurnOffTree is a lighter call that only grays the three icons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// A 100 by 120 container with no image of its own. Its child slots and label supply all the
    /// visuals, and TreeType picks which skill set Refresh shows.
    /// </summary>
    public class ParagonTalentTree : MirImageControl
    {
        /// <summary>
        /// Skill1, Skill2 and Skill3 are the tier one, two and three slots. Refresh pairs each with
        /// ParagonTreeSpell1Req, 2Req and 3Req, and with SelectedTalentTierSpell1, 2 and 3, in that
        /// order.
        /// </summary>
        public ParagonTalentTreeSlot Skill1;
        public ParagonTalentTreeSlot Skill2;
        public ParagonTalentTreeSlot Skill3;
        MirLabel TreeName;
        /// <summary>
        /// None matches no case in GetTreeName or in Refresh's skill switch. An unset tree
        /// therefore shows "None" as its name and keeps the icon indexes the slots were built with.
        /// </summary>
        public ParagonTalentTreeType TreeType = ParagonTalentTreeType.None;
        /// <summary>
        /// Holds the selected tree and which tier spells are chosen. Refresh dereferences it
        /// without a null check, so it must be assigned before the first Refresh.
        /// </summary>
        public ParagonInfo ParagonInfo = null;
        public ParagonTalentTree()
        {
            Size = new Size(100, 120);
            Library = Libraries.Prguse4;
            DrawImage = false;

            // The numbers passed to the slot constructors are only starting icon indexes; Refresh
            // overwrites each Icon.Index for trees One to Three. Skill3 sits at the top, and the
            // other two sit side by side 78 pixels below it.
            Skill1 = new ParagonTalentTreeSlot(1) { Location = new Point(5, 78), Parent = this, DrawImage = true };
            Skill2 = new ParagonTalentTreeSlot(2) { Location = new Point(50, 78), Parent = this, DrawImage = true };
            Skill3 = new ParagonTalentTreeSlot(3) { Location = new Point(30, 0), Parent = this, DrawImage = true };

            // The placeholder "0" is replaced by GetTreeName on the first Refresh. The X of 5 is
            // recomputed there too, but Y 120 is kept.
            TreeName = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 9F, FontStyle.Bold),
                Location = new Point(5, 120),
                ForeColour = Color.YellowGreen,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
        }

        /// <summary>
        /// Picks the display name from TreeType and the user's class, with Wizard and Necromancer
        /// sharing every name. Tree Three is "Hydro" for every listed class.
        /// </summary>
        public string GetTreeName()
        {
            // The fallback is the enum name: TreeType None returns "None", and a class not listed
            // under tree Two returns "Two".
            string returnTreeName = this.TreeType.ToString();
            switch (this.TreeType)
            {
                case ParagonTalentTreeType.One:
                    {
                        switch (MapControl.User.Class)
                        {
                            case MirClass.Warrior:
                                returnTreeName = "Assault";
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                returnTreeName = "Magic";
                                break;
                            case MirClass.Taoist:
                                returnTreeName = "Assault";
                                break;
                            case MirClass.Assassin:
                                returnTreeName = "Assault";
                                break;
                            case MirClass.Archer:
                                returnTreeName = "Ranger";
                                break;
                        }
                        break;
                    }
                case ParagonTalentTreeType.Two:
                    {
                        switch (MapControl.User.Class)
                        {
                            case MirClass.Warrior:
                                returnTreeName = "Fury";
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                returnTreeName = "Destruction";
                                break;
                            case MirClass.Taoist:
                                returnTreeName = "Holy";
                                break;
                            case MirClass.Assassin:
                                returnTreeName = "Fury";
                                break;
                            case MirClass.Archer:
                                returnTreeName = "Power";
                                break;
                        }
                        break;
                    }
                case ParagonTalentTreeType.Three:
                    {
                        switch (MapControl.User.Class)
                        {
                            case MirClass.Warrior:
                                returnTreeName = "Hydro";
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                returnTreeName = "Hydro";
                                break;
                            case MirClass.Taoist:
                                returnTreeName = "Hydro";
                                break;
                            case MirClass.Assassin:
                                returnTreeName = "Hydro";
                                break;
                            case MirClass.Archer:
                                returnTreeName = "Hydro";
                                break;
                        }
                        break;
                    }
            }
            return returnTreeName;
        }

        public void Refresh()
        {
            // A slot unlocks when ParagonLevel is greater than or equal to its threshold, so level
            // 10 with a requirement of 10 is unlocked and level 9 is not.
            var tierOneReq = MapControl.User.ParagonMaxAttributes.ParagonTreeSpell1Req;
            var tierTwoReq = MapControl.User.ParagonMaxAttributes.ParagonTreeSpell2Req;
            var tierThreeReq = MapControl.User.ParagonMaxAttributes.ParagonTreeSpell3Req;

            TreeName.Text = GetTreeName();
            // Shifts the label left as the name gets longer. With Width 100, "Assault" (7
            // characters) gives X = 100 - (65 + 14) = 21, and "Destruction" (11 characters) gives
            // 100 - 87 = 13.
            TreeName.Location = new Point(Size.Width - (65 + TreeName.Text.Length * 2), 120);

            // Each tier's lock overlay is shown while ParagonLevel is below that tier's
            // requirement and hidden once the requirement is reached.
            if (MapControl.User.ParagonLevel >= tierOneReq)
            {
                Skill1.LockedSlot.Visible = false;
            }
            else
            {
                Skill1.LockedSlot.Visible = true;
                // The hint is built by concatenation, so a requirement of 30 reads "Reach Level 30
                // to unlock."
                Skill1.LockedSlot.Hint = "Reach Level " + tierOneReq + " to unlock.";
            }

            if (MapControl.User.ParagonLevel >= tierTwoReq)
            {
                Skill2.LockedSlot.Visible = false;
            }
            else
            {
                Skill2.LockedSlot.Visible = true;
                Skill2.LockedSlot.Hint = "Reach Level " + tierTwoReq + " to unlock.";
            }

            if (MapControl.User.ParagonLevel >= tierThreeReq)
            {
                Skill3.LockedSlot.Visible = false;
            }
            else
            {
                Skill3.LockedSlot.Visible = true;
                Skill3.LockedSlot.Hint = "Reach Level " + tierThreeReq + " to unlock.";
            }

            //reset skills
            Skill1.Icon.Border = false;
            // All three borders are cleared before the highlight pass. Without this, a border from
            // an earlier Refresh would linger after a tier becomes chosen or the tree stops being
            // the selected one.
            Skill2.Icon.Border = false;
            Skill3.Icon.Border = false;

            // Only the tree that ParagonInfo marks as selected gets per-tier colouring; any other
            // tree is grayed in full below.
            if (this.ParagonInfo.SelectedParagonTalentTree == this.TreeType)
            {
                // A chosen tier is white with no border, and an unchosen but unlocked tier is gray
                // with a yellow border. An unchosen locked tier keeps its previous ForeColour and
                // has no border. Tiers two and three repeat the same rule against their own
                // requirements.
                if (this.ParagonInfo.SelectedTalentTierSpell1)
                {
                    Skill1.Icon.ForeColour = Color.White;
                    Skill1.Icon.Border = false;
                }
                else
                {
                    if (MapControl.User.ParagonLevel >= tierOneReq)
                    {
                        Skill1.Icon.ForeColour = Color.Gray;
                        Skill1.Icon.BorderColour = Color.Yellow;
                        Skill1.Icon.Border = true;
                    }
                }

                if (this.ParagonInfo.SelectedTalentTierSpell2)
                {
                    Skill2.Icon.ForeColour = Color.White;
                    Skill2.Icon.Border = false;
                }
                else
                {
                    if (MapControl.User.ParagonLevel >= tierTwoReq)
                    {
                        Skill2.Icon.ForeColour = Color.Gray;
                        Skill2.Icon.BorderColour = Color.Yellow;
                        Skill2.Icon.Border = true;
                    }
                }

                if (this.ParagonInfo.SelectedTalentTierSpell3)
                {
                    Skill3.Icon.ForeColour = Color.White;
                    Skill3.Icon.Border = false;
                }
                else
                {
                    if (MapControl.User.ParagonLevel >= tierThreeReq)
                    {
                        Skill3.Icon.ForeColour = Color.Gray;
                        Skill3.Icon.BorderColour = Color.Yellow;
                        Skill3.Icon.Border = true;
                    }
                }
            }
            else
            {
                // Borders are already off from the reset above, so a tree that isn't selected ends
                // up plain gray.
                Skill1.Icon.ForeColour = Color.Gray;
                Skill2.Icon.ForeColour = Color.Gray;
                Skill3.Icon.ForeColour = Color.Gray;
            }

            // Sets each slot's hint and icon index for the tree and the user's class. The indexes
            // point into the MagIcon3 library that ParagonTalentTreeSlot uses for its icon. A
            // class with no case keeps whatever hints and icons the slots already had.
            switch (this.TreeType)
            {
                case ParagonTalentTreeType.One:
                    {
                        switch (MapControl.User.Class)
                        {
                            case MirClass.Warrior:
                                // Each hint is split by \n into lines, and the first line usually
                                // names the spell.
                                Skill1.Icon.Hint = "CrossHalfMoon\nIncreases damage by 30% PVE\nIncreases damage by 15% PvP";
                                Skill1.Icon.Index = 196;
                                Skill2.Icon.Hint = "TwinDrakeBlade\nTwinDrakeBlade has a 7% chance to attack a second time for in the same attack window.";
                                Skill2.Icon.Index = 231;
                                Skill3.Icon.Hint = "TripleAttack\nTripleAttack has a 30% chance to hit 1 extra time";
                                Skill3.Icon.Index = 212;
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                Skill1.Icon.Hint = "MagicShield\n30% chance to recast on fall off";
                                Skill1.Icon.Index = 192;
                                Skill2.Icon.Hint = "MagicBooster\nOffers 20% more MC";
                                Skill2.Icon.Index = 212;
                                Skill3.Icon.Hint = "IceStorm has a chance to slow and freeze Monsters\nIceStorm has a 50% chance to slow players for 2-5 seconds\nIceStorm has a 20% chance to freeze players for 2-4 seconds.\nIceStorm Deals 10% more PVE and PVP Damage.";
                                Skill3.Icon.Index = 170;
                                break;
                            case MirClass.Taoist:
                                Skill1.Icon.Hint = "SoulFireBall\nHas a chance to add a WeakenDebuff, loweing enimies Defence by 30% for 6 seconds\n50% Chance PVE\n25% Chance PVP\nSoulFireball Damage haas been increased by 10% for both PVE and PVP";
                                Skill1.Icon.Index = 226;
                                Skill2.Icon.Hint = "PoisonCloud\nLasts 4 seconds longer";
                                Skill2.Icon.Index = 72;
                                Skill3.Icon.Hint = "Pet Master\nShinsu,Deva,BoneFamiliar has 20% more damage, and new skins.";
                                Skill3.Icon.Index = 192;
                                break;
                            case MirClass.Assassin:
                                Skill1.Icon.Hint = "FatalSword\nFatalSword has a 33% Chance to slash your enemy twice.\nFatalsword Also has a 10% chance to slash your Enemy 3 times at once!!!";
                                Skill1.Icon.Index = 10;
                                Skill2.Icon.Hint = "DoubleSlash\nIncreases damage by 5%";
                                Skill2.Icon.Index = 210;
                                Skill3.Icon.Hint = "Moonlight\nWhile in moonlight you build dc each second. Maximum 10 seconds";
                                Skill3.Icon.Index = 198;
                                break;
                            case MirClass.Archer:
                                Skill1.Icon.Hint = "FlamingMissile\nFlamingMissile will now add a line of firewall for 6 seconds in the direction cast that burns enemies";
                                Skill1.Icon.Index = 227;
                                Skill2.Icon.Hint = "CursedArrow\nCursedArrow will do 25% more PVE and 10% More PVP damage";
                                Skill2.Icon.Index = 225;
                                Skill3.Icon.Hint = "PiercingShot\nPiercingShot will do double damage";
                                Skill3.Icon.Index = 232;
                                break;
                        }
                        break;
                    }
                case ParagonTalentTreeType.Two:
                    {
                        // Trees Two and Three move the lower two slots right of the constructor
                        // positions: by 2 and 3 pixels for Two, and by 5 and 5 for Three. Tree One
                        // sets no location, so its slots stay wherever they were last placed.
                        Skill1.Location = new Point(7, 78);
                        Skill2.Location = new Point(53, 78);
                        switch (MapControl.User.Class)
                        {
                            case MirClass.Warrior:
                                Skill1.Icon.Hint = "Protection Field\nGetting hit has a chance to increase damage by 10% for 15 seconds";
                                Skill1.Icon.Index = 204;
                                Skill2.Icon.Hint = "BladeAvalanche\nIncreases damage by 30% PVE\nIncreases damage by 15% PvP";
                                Skill2.Icon.Index = 214;
                                Skill3.Icon.Hint = "FlamingSword\nIncreases damage by 5% PVE\nIncreases damage by 2% PvP\nExplodes on target dealing 20% of the damage to nearby targets";
                                Skill3.Icon.Index = 194;
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                Skill1.Icon.Hint = "MeteorStrike\nMeteorStrike Will now hit 1 extra tick\nMeteorStrike PVE Damage increased by 10%\nMeteorStrike PVP Damage increased by 5%.";
                                Skill1.Icon.Index = 178;
                                Skill2.Icon.Hint = "Lightning\nIncreases damage by 5% per target in line\nMax of 40% PVE and 20% PvP";
                                Skill2.Icon.Index = 232;
                                Skill3.Icon.Hint = "FlameField increases damage by 10% PVE\nFlameField increases damage by 5% PVP\nFlameField adds a chance to deal 20% damage over time";
                                Skill3.Icon.Index = 228;
                                break;
                            case MirClass.Taoist:
                                Skill1.Icon.Hint = "Healing\nIncreases value by 5%";
                                Skill1.Icon.Index = 236;
                                Skill2.Icon.Hint = "MassHealing\nIncrease value by 10%";
                                Skill2.Icon.Index = 230;
                                Skill3.Icon.Hint = "Protective Healing\nHealing an ally has a chance to give them extra defence for 15 seconds";
                                Skill3.Icon.Index = 206;
                                break;
                            case MirClass.Assassin:
                                Skill1.Icon.Hint = "MpEater\nMpEater has a 50% chance to Heal instead of replenishing mana";
                                Skill1.Icon.Index = 62;
                                Skill2.Icon.Hint = "ShadowStep\nYou will be teleported automatically to nearest target back instead of having to aim it";
                                Skill2.Icon.Index = 208;
                                Skill3.Icon.Hint = "FanOfKnives\nIncreases damage by 15% PVE, 10% PVP.";
                                Skill3.Icon.Index = 231;
                                break;
                            case MirClass.Archer:
                                Skill1.Icon.Hint = "Torpedo\nTorpedo will now add a line of IceWall for 6 seconds in the direction cast that Slow enemies";
                                Skill1.Icon.Index = 235;
                                Skill2.Icon.Hint = "DoubleShot\nDamage will increase by 15%";
                                Skill2.Icon.Index = 194;
                                Skill3.Icon.Hint = "NapalmShot\nNapalmShot Will increase PVE damage by 30%";
                                Skill3.Icon.Index = 228;
                                break;
                        }
                        break;
                    }
                case ParagonTalentTreeType.Three:
                    {
                        Skill1.Location = new Point(10, 78);
                        Skill2.Location = new Point(55, 78);
                        switch (MapControl.User.Class)
                        {
                            // Tree Three gives every listed class the same three slots (gold,
                            // experience and drop rate) with identical icon indexes 234, 216 and
                            // 223.
                            case MirClass.Warrior:
                                Skill1.Icon.Hint = "Gold\nIncreases Gold drop by 10%";
                                Skill1.Icon.Index = 234;

                                Skill2.Icon.Hint = "Exp\nIncreases Experience gain by 10%";
                                Skill2.Icon.Index = 216;

                                Skill3.Icon.Hint = "Drop Rate\nIncreases Drop Rate by 10%";
                                Skill3.Icon.Index = 223;
                                break;
                            case MirClass.Wizard:
                            case MirClass.Necromancer:
                                Skill1.Icon.Hint = "Gold\nIncreases Gold drop by 10%";
                                Skill1.Icon.Index = 234;

                                Skill2.Icon.Hint = "Exp\nIncreases Experience gain by 10%";
                                Skill2.Icon.Index = 216;

                                Skill3.Icon.Hint = "Drop Rate\nIncreases Drop Rate by 10%";
                                Skill3.Icon.Index = 223;
                                break;
                            case MirClass.Taoist:
                                Skill1.Icon.Hint = "Gold\nIncreases Gold drop by 10%";
                                Skill1.Icon.Index = 234;

                                Skill2.Icon.Hint = "Exp\nIncreases Experience gain by 10%";
                                Skill2.Icon.Index = 216;

                                Skill3.Icon.Hint = "Drop Rate\nIncreases Drop Rate by 10%";
                                Skill3.Icon.Index = 223;
                                break;
                            case MirClass.Assassin:
                                Skill1.Icon.Hint = "Gold\nIncreases Gold drop by 10%";
                                Skill1.Icon.Index = 234;

                                Skill2.Icon.Hint = "Exp\nIncreases Experience gain by 10%";
                                Skill2.Icon.Index = 216;

                                Skill3.Icon.Hint = "Drop Rate\nIncreases Drop Rate by 10%";
                                Skill3.Icon.Index = 223;
                                break;
                            case MirClass.Archer:
                                Skill1.Icon.Hint = "Gold\nIncreases Gold drop by 10%";
                                Skill1.Icon.Index = 234;

                                Skill2.Icon.Hint = "Exp\nIncreases Experience gain by 10%";
                                Skill2.Icon.Index = 216;

                                Skill3.Icon.Hint = "Drop Rate\nIncreases Drop Rate by 10%";
                                Skill3.Icon.Index = 223;
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Grays all three icons without touching borders, hints or lock overlays, so a yellow
        /// border left by the last Refresh stays on.
        /// </summary>
        public void TurnOffTree()
        {
            Skill1.Icon.ForeColour = Color.Gray;
            Skill2.Icon.ForeColour = Color.Gray;
            Skill3.Icon.ForeColour = Color.Gray;

        }
    }

    /// <summary>
    /// A 100 by 120 slot that takes its icon from Prguse4, where ParagonTalentTreeSlot takes its
    /// icon from MagIcon3, and draws no background image. The lock overlay is the same Prguse4
    /// image 428 the talent slots use.
    /// </summary>
    public class ParagonUltimateTreeSlot : MirImageControl
    {
        public MirImageControl Icon;
        public MirImageControl LockedSlot;

        public ParagonUltimateTreeSlot(int icon)
        {
            // Lime only matters if Border is turned on, and this constructor doesn't turn it on.
            BorderColour = Color.Lime;
            Size = new Size(100, 120);
            DrawImage = false;
            Library = Libraries.Prguse4;
            Icon = new MirImageControl
            {
                Library = Libraries.Prguse4,
                Index = icon,
                Parent = this,
                DrawImage = true,
                Location = new Point(1, -2),
            };

            // The lock overlay is placed one pixel right and three pixels lower than the icon.
            LockedSlot = new MirImageControl
            {
                Library = Libraries.Prguse4,
                Index = 428,
                ForeColour = Color.Gray,
                Parent = this,
                DrawImage = true,
                Location = new Point(2, 1),
            };
        }

    }
}
