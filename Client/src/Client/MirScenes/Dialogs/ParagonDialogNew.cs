/*
 * Builds and drives a client-side paragon window. In it the player spends points from four
 * per-tree pools on sixteen attributes, picks one of three talent trees with three tiers each, and
 * flags two ultimate abilities. Every accepted edit changes the ParagonInfo object passed to Show,
 * sets ChangeHappend and calls RefreshInterface, which redraws counts, positions, hints, the
 * toggle and the ultimate slots from that object and from MapControl.User. Edits are not sent as
 * they happen: Hide sends a single SaveParagon packet with the whole state, and only when
 * ChangeHappend is set. Turning the system on or off is sent at once. Point, tree, ultimate and
 * reset clicks are refused with a warning outside a safe zone; the on/off toggle is not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirGraphics;
using ClientPackets;
using Font = System.Drawing.Font;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Paragon window drawn on a background image. Its whole editable state lives in the
    /// ParagonInfo field, and nothing reaches the server until Hide or a toggle click.
    /// </summary>
    public class ParagonDialogNew : MirImageControl
    {
        public MirButton Reset, ToggleParagon, ResetParagonBtn, Save;
        public MirButton Core, Offence, Defence, Utility, CloseButton;
        public MirButton Attribute1Add, Attribute1Remove, Attribute2Add, Attribute2Remove;
        public MirButton Attribute3Add, Attribute3Remove, Attribute4Add, Attribute4Remove;
        public ParagonState State;

        public MirLabel CoreUnspentPoints, OffenseUnspentPoints, DefenseUnspentPoints, UtilityUnspentPoints;
        public MirLabel SelectedTreeTotalSpent, ParagonLevel;
        public MirLabel Attribute1State, Attribute2State, Attribute3State, Attribute4State;
        public MirLabel Attribute1AddedValue, Attribute2AddedValue, Attribute3AddedValue, Attribute4AddedValue;

        /// <summary>
        /// One slot per attribute, four per tree. Each slot's SpentPoints label is rewritten and
        /// repositioned on every refresh, and its Icon hint shows the derived bonus.
        /// </summary>
        public ParagonSlot CoreASpeed, CoreCritChance, CoreCritDmg, CoreLuck;
        public ParagonSlot OffenseADamage, OffenseHealthPoints, OffensePhysicalDef, OffenseMagicalDef;
        public ParagonSlot DefenseHealthRate, DefensePhyiscalDefRate, DefenseMagicalDefRate, DefenseHealthRecoveryRate;
        public ParagonSlot UtilityPoisAttack, UtilitySlowAttack, UtilityMagicResistance, UtilityPoisonResistance;

        #region New Controls
        /// <summary>
        /// Two ultimate slots. Their click handlers only set flags on ParagonInfo, and every
        /// RefreshInterface call hides both icons behind a locked overlay.
        /// </summary>
        public ParagonUltimateTreeSlot Ultimate1;
        public ParagonUltimateTreeSlot Ultimate2;
        /// <summary>
        /// The three talent trees share the dialog's ParagonInfo. Only one of them is the selected
        /// tree at a time, stored in ParagonInfo.SelectedParagonTalentTree.
        /// </summary>
        public ParagonTalentTree Tree1, Tree2, Tree3;
        #endregion New Controls


        /// <summary>
        /// Creates every child control and wires its click handler. RefreshInterface and all
        /// handlers read ParagonInfo's members, and ParagonInfo is assigned only in Show, so Show
        /// must run before any refresh or click.
        /// </summary>
        public ParagonDialogNew()
        {
            Index = 430;
            Library = Libraries.Prguse4;
            Movable = true;
            Sort = false;
            Location = Center;


            #region New Control Setup
            Ultimate1 = new ParagonUltimateTreeSlot(613) { Parent = this, Location = new Point(160, 150) };
            Ultimate1.Icon.Click += (o, e) =>
            {
                // The safe-zone test comes before the tier test, so outside a safe zone the
                // warning appears even when the click would otherwise have done nothing.
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                // An ultimate can be flagged only once tier 3 of the current tree is selected.
                // Which tree is selected is not checked here.
                if (!ParagonInfo.SelectedTalentTierSpell3)
                    return;

                // Only sets the flag. In this dialog the only way to clear it is to switch trees
                // through a Yes answer; ResetParagon leaves it untouched.
                ParagonInfo.UltimateSelected = true;
                ChangeHappend = true;
                RefreshInterface();
            };

            // Same gate as the first ultimate, but this one sets Ultimate2Selected. The two flags
            // are independent, so both can be set at once.
            Ultimate2 = new ParagonUltimateTreeSlot(615) { Parent = this, Location = new Point(100, 100), Size = new Size(50, 50) };
            Ultimate2.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell3)
                    return;

                ParagonInfo.Ultimate2Selected = true;
                ChangeHappend = true;
                RefreshInterface();
            };
            CoreASpeed = new ParagonSlot(570) { Parent = this, Location = new Point(367, 121) };
            CoreASpeed.Icon.Click += (o, e) =>
            {
                // Unlike the other attribute slots, this handler tests the event type before the
                // safe zone. A click that does not carry MouseEventArgs therefore produces no
                // warning here. The cast is needed so the handler can tell left from right
                // buttons.
                if (e is MouseEventArgs mouse)
                {
                    if (!MapControl.User.InSafeZone)
                    {
                        InSafeSzoneError();
                        return;
                    }

                    CoreASpeedPointOnClick(mouse);
                }
            };


            #region Tree Setup
            // Each tree gets its TreeType, which the skill handlers compare with
            // ParagonInfo.SelectedParagonTalentTree to decide between prompting and selecting.
            Tree1 = new ParagonTalentTree() { Parent = this, Location = new Point(41, 227), TreeType = ParagonTalentTreeType.One };
            Tree2 = new ParagonTalentTree() { Parent = this, Location = new Point(136, 227), TreeType = ParagonTalentTreeType.Two };
            Tree3 = new ParagonTalentTree() { Parent = this, Location = new Point(232, 227), TreeType = ParagonTalentTreeType.Three };


            #region Tree 1
            // Each of the nine skill handlers follows one pattern: safe-zone check, then a prompt
            // if the clicked tree is not the selected one, then selecting the clicked tier if
            // ParagonLevel meets that tier's requirement.
            Tree1.Skill1.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                // Clicking a tier in a tree that is not selected never selects that tier. It only
                // offers to switch, and the return ends this click, so choosing the tier takes a
                // second click after Yes.
                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.One)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree1.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    // Switching trees clears all three tier flags and both ultimate flags, so
                    // choices made in the previous tree do not carry into the new one. Attribute
                    // points and pools are left untouched.
                    select.YesButton.Click += (a, b) =>
                    {
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.One;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        ChangeHappend = true;
                        RefreshInterface();
                    };
                    // The tree change runs only from the Yes handler. Nothing is attached to No,
                    // so declining changes no state.
                    select.Show();
                    return;
                }

                // The level test reads "not less than", so the tier unlocks when ParagonLevel
                // equals the requirement: with requirement 20, level 20 selects the tier and level
                // 19 does nothing. An already selected tier is ignored, and clicking it again
                // never unselects it.
                if (!ParagonInfo.SelectedTalentTierSpell1 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell1Req))
                {
                    ParagonInfo.SelectedTalentTierSpell1 = true;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            };
            // Tier 2 uses ParagonTreeSpell2Req. Nothing here requires tier 1 to be selected first;
            // each tier is gated only by its own level requirement.
            Tree1.Skill2.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.One)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree1.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.One;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell2 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell2Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell2 = true;
                    RefreshInterface();
                }
            };
            // Tier 3 is the flag both ultimate handlers check before they will set their own
            // flags.
            Tree1.Skill3.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.One)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree1.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.One;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell3 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell3Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell3 = true;
                    RefreshInterface();
                }
            };
            #endregion Tree 1

            #region Tree 2
            // Same three handlers as tree 1, keyed to ParagonTalentTreeType.Two. The order of
            // assignments inside each Yes handler varies, but it has no effect, because
            // RefreshInterface runs only after all of them.
            Tree2.Skill1.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Two)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree2.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Two;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        ChangeHappend = true;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell1 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell1Req))
                {
                    ParagonInfo.SelectedTalentTierSpell1 = true;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            };
            // Tier 2 of tree 2. The prompt shows Tree2's name, and confirming it resets every tier
            // and ultimate flag before anything is redrawn.
            Tree2.Skill2.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Two)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree2.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Two;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ChangeHappend = true;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell2 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell2Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell2 = true;
                    RefreshInterface();
                }
            };
            // Tier 3 of tree 2. In this Yes handler the tree is assigned last, which ends in the
            // same state as assigning it first.
            Tree2.Skill3.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Two)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree2.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Two;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell3 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell3Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell3 = true;
                    RefreshInterface();
                }
            };
            #endregion Tree 2

            #region Tree 3
            // Same three handlers, keyed to ParagonTalentTreeType.Three. Selecting this tree
            // discards the tier choices of whichever tree was selected before.
            Tree3.Skill1.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Three)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree3.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Three;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell1 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell1Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell1 = true;
                    RefreshInterface();
                }
            };
            // Tier 2 of tree 3, gated by ParagonTreeSpell2Req, like the same tier in the other
            // trees.
            Tree3.Skill2.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Three)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree3.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Three;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell2 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell2Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell2 = true;
                    RefreshInterface();
                }
            };
            // Tier 3 of tree 3. Once it is selected, the ultimate handlers accept clicks
            // regardless of which tree it belongs to.
            Tree3.Skill3.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (ParagonInfo.SelectedParagonTalentTree != ParagonTalentTreeType.Three)
                {
                    var select = new MirMessageBox($"Do you wish to select {Tree3.GetTreeName()}?", MirMessageBoxButtons.YesNo, true);
                    select.YesButton.Click += (a, b) =>
                    {
                        ChangeHappend = true;
                        ParagonInfo.SelectedParagonTalentTree = ParagonTalentTreeType.Three;
                        ParagonInfo.SelectedTalentTierSpell1 = false;
                        ParagonInfo.SelectedTalentTierSpell2 = false;
                        ParagonInfo.SelectedTalentTierSpell3 = false;
                        ParagonInfo.UltimateSelected = false;
                        ParagonInfo.Ultimate2Selected = false;
                        RefreshInterface();
                    };
                    select.Show();
                    return;
                }

                if (!ParagonInfo.SelectedTalentTierSpell3 && !(MapControl.User.ParagonLevel < MapControl.User.ParagonMaxAttributes.ParagonTreeSpell3Req))
                {
                    ChangeHappend = true;
                    ParagonInfo.SelectedTalentTierSpell3 = true;
                    RefreshInterface();
                }
            };
            #endregion Tree 3

            // From here on, every slot tests the safe zone first and then casts to MouseEventArgs,
            // so a non-mouse click still produces the warning outside a safe zone.
            CoreCritChance = new ParagonSlot(564) { Parent = this, Location = new Point(400, 120) };
            CoreCritChance.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    CoreCritChanceOnClick(mouse);
            };

            CoreCritDmg = new ParagonSlot(578) { Parent = this, Location = new Point(433, 120) };
            CoreCritDmg.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    CoreCritDamageOnClick(mouse);
            };
            CoreLuck = new ParagonSlot(590) { Parent = this, Location = new Point(466, 120) };
            CoreLuck.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    CoreLuckOnClick(mouse);
            };


            // The four slots in this row all spend OffenseAvailablePoints, including health and
            // both flat defences.
            OffenseADamage = new ParagonSlot(576) { Parent = this, Location = new Point(367, 203) };
            OffenseADamage.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    OffenseADamageOnClick(mouse);
            };
            OffenseHealthPoints = new ParagonSlot(582) { Parent = this, Location = new Point(400, 202) };
            OffenseHealthPoints.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    OffenseHealthPointsOnClick(mouse);
            };
            OffensePhysicalDef = new ParagonSlot(572) { Parent = this, Location = new Point(433, 202) };
            OffensePhysicalDef.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    OffensePhysicalDefOnClick(mouse);
            };
            OffenseMagicalDef = new ParagonSlot(574) { Parent = this, Location = new Point(466, 202) };
            OffenseMagicalDef.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    OffenseMagicalDefOnClick(mouse);
            };

            // The four slots in this row spend DefenseAvailablePoints; all of them are percentage
            // rates in their hints.
            DefenseHealthRate = new ParagonSlot(584) { Parent = this, Location = new Point(367, 288) };
            DefenseHealthRate.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    DefenseHealthRateOnClick(mouse);
            };
            DefensePhyiscalDefRate = new ParagonSlot(566) { Parent = this, Location = new Point(400, 287) };
            DefensePhyiscalDefRate.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    DefensePhyiscalDefRateOnClick(mouse);
            };
            DefenseMagicalDefRate = new ParagonSlot(562) { Parent = this, Location = new Point(433, 287) };
            DefenseMagicalDefRate.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    DefenseMagicalDefRateOnClick(mouse);
            };
            DefenseHealthRecoveryRate = new ParagonSlot(580) { Parent = this, Location = new Point(466, 287) };
            DefenseHealthRecoveryRate.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    DefenseHealthRecoveryRateOnClick(mouse);
            };

            // The four slots in this row spend UtilityAvailablePoints.
            UtilityPoisAttack = new ParagonSlot(592) { Parent = this, Location = new Point(367, 371) };
            UtilityPoisAttack.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    UtilityPoisAttackOnClick(mouse);
            };
            UtilitySlowAttack = new ParagonSlot(586) { Parent = this, Location = new Point(400, 370) };
            UtilitySlowAttack.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    UtilitySlowAttackOnClick(mouse);
            };
            UtilityMagicResistance = new ParagonSlot(568) { Parent = this, Location = new Point(433, 370) };
            UtilityMagicResistance.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    UtilityMagicResistanceOnClick(mouse);
            };
            UtilityPoisonResistance = new ParagonSlot(588) { Parent = this, Location = new Point(466, 370) };
            UtilityPoisonResistance.Icon.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                if (e is MouseEventArgs mouse)
                    UtilityPoisonResistanceOnClick(mouse);
            };
            #endregion Tree Setup
            #endregion New Control Setup




            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(501, 18),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA
            };
            // Closing goes through Hide, which is where pending changes are sent to the server.
            CloseButton.Click += (o, e) => Hide();

            // The pool counters start as "0" and are overwritten from ParagonInfo on the first
            // refresh after Show.
            CoreUnspentPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 7F, FontStyle.Bold),
                Location = new Point(448, 91),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter
            };

            OffenseUnspentPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 7F, FontStyle.Bold),
                Location = new Point(456, 176),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter
            };
            DefenseUnspentPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 7F, FontStyle.Bold),
                Location = new Point(456, 258),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter
            };
            UtilityUnspentPoints = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Text = "0",
                Font = new Font(Settings.FontName, 7F, FontStyle.Bold),
                Location = new Point(456, 343),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter
            };

            // RefreshInterface switches Index between 4, shown with the "enabled" hint, and 5,
            // shown with the "disabled" or level-requirement hint. PressedIndex stays 5.
            ToggleParagon = new MirButton
            {
                Index = 5,
                PressedIndex = 5,
                Library = Libraries.Prguse4,
                Parent = this,
                Movable = false,
                Location = new Point(313, 86),
                Sound = SoundList.ButtonA
            };
            // ToggleEnabled is the state last copied from the user in RefreshInterface. Both Turn
            // methods check the level cap again themselves, so below the cap a click changes
            // nothing and sends nothing.
            ToggleParagon.Click += (o, e) => { if (ToggleEnabled) TurnParagonOff(); else TurnParagonOn(); };



            ResetParagonBtn = new MirButton
            {
                Index = 2416,
                PressedIndex = 2418,
                Library = Libraries.NewUI,
                Parent = this,
                HoverIndex = 2417,
                Location = new Point(481, 85),
                Sound = SoundList.ButtonA
            };
            // A reset is refused outside a safe zone. ResetParagon already ends with its own
            // refresh, so the second RefreshInterface redraws the same state again.
            ResetParagonBtn.Click += (o, e) =>
            {
                if (!MapControl.User.InSafeZone)
                {
                    InSafeSzoneError();
                    return;
                }

                ResetParagon();
                RefreshInterface();
            };
        }
        /// <summary>
        /// Writes the safe-zone warning to the game's message output as a warning; it changes no
        /// paragon state.
        /// </summary>
        public void InSafeSzoneError()
        {
            GameScene.Scene.OutputMessage("Can't use paragon outside SZ.", OutputMessageType.Warning);
        }
        /// <summary>
        /// A left click spends one Core point on attack speed, a right click refunds one. For
        /// example, with a pool of 3, AttackSpeed 9 and a cap of 10, a left click gives pool 2 and
        /// value 10; a further left click is refused because 10 &lt; 10 is false.
        /// </summary>
        private void CoreASpeedPointOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Both conditions must hold. The cap is read from
                // MapControl.User.ParagonMaxAttributes on every click, so a changed cap applies
                // from the next click.
                if (ParagonInfo.CoreAvailablePoints > 0 && ParagonInfo.AttackSpeed < MapControl.User.ParagonMaxAttributes.MaxAttackSpeedPoints)
                {
                    // The pool goes down and the value goes up together, so the Core pool plus the
                    // four Core values stays constant through spending and refunding.
                    ParagonInfo.CoreAvailablePoints--;
                    ParagonInfo.AttackSpeed++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A refund happens only while the value is above zero, so values never go
                // negative. ChangeHappend is set only on a real refund, yet the refresh runs
                // either way, so right-clicking an empty slot just redraws.
                if (ParagonInfo.AttackSpeed > 0)
                {
                    ParagonInfo.CoreAvailablePoints++;
                    ParagonInfo.AttackSpeed--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Spends or refunds one Core point on crit chance, capped by MaxCritChancePoints. The hint
        /// shows each point as a quarter percent.
        /// </summary>
        private void CoreCritChanceOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.CoreAvailablePoints > 0 &&
                    ParagonInfo.CritChance < MapControl.User.ParagonMaxAttributes.MaxCritChancePoints)
                {
                    ParagonInfo.CoreAvailablePoints--;
                    ParagonInfo.CritChance++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.CritChance > 0)
                {
                    ParagonInfo.CoreAvailablePoints++;
                    ParagonInfo.CritChance--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Crit damage follows the same rule: a left click spends, a right click refunds. It uses
        /// the Core pool and is capped by MaxCritDamagePoints.
        /// </summary>
        private void CoreCritDamageOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.CoreAvailablePoints > 0 && ParagonInfo.CritDamage < MapControl.User.ParagonMaxAttributes.MaxCritDamagePoints)
                {
                    ParagonInfo.CoreAvailablePoints--;
                    ParagonInfo.CritDamage++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.CritDamage > 0)
                {
                    ParagonInfo.CoreAvailablePoints++;
                    ParagonInfo.CritDamage--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Luck shares the Core pool with the other three core slots, so a point placed here is
        /// unavailable to them until it is refunded.
        /// </summary>
        private void CoreLuckOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.CoreAvailablePoints > 0 && ParagonInfo.Luck < MapControl.User.ParagonMaxAttributes.MaxLuckPoints)
                {
                    ParagonInfo.CoreAvailablePoints--;
                    ParagonInfo.Luck++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.Luck > 0)
                {
                    ParagonInfo.CoreAvailablePoints++;
                    ParagonInfo.Luck--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }


        /// <summary>
        /// First of the four slots that draw on OffenseAvailablePoints. A point moves only between
        /// this pool and the value; points never move between pools.
        /// </summary>
        private void OffenseADamageOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.OffenseAvailablePoints > 0 &&
                    ParagonInfo.AttackDamage < MapControl.User.ParagonMaxAttributes.MaxAttackDamagePoints)
                {
                    ParagonInfo.OffenseAvailablePoints--;
                    ParagonInfo.AttackDamage++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.AttackDamage > 0)
                {
                    ParagonInfo.OffenseAvailablePoints++;
                    ParagonInfo.AttackDamage--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Health points draw from the Offense pool and are capped by MaxHealthPointsPoints. Each
        /// point shows as ten health in the hint.
        /// </summary>
        private void OffenseHealthPointsOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.OffenseAvailablePoints > 0 &&
                    ParagonInfo.HealthPoints < MapControl.User.ParagonMaxAttributes.MaxHealthPointsPoints)
                {
                    ParagonInfo.OffenseAvailablePoints--;
                    ParagonInfo.HealthPoints++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.HealthPoints > 0)
                {
                    ParagonInfo.OffenseAvailablePoints++;
                    ParagonInfo.HealthPoints--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Physical defence draws on the Offense pool and is capped by MaxPhysicalDefensePoints.
        /// </summary>
        private void OffensePhysicalDefOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.OffenseAvailablePoints > 0 &&
                    ParagonInfo.PhysicalDefense < MapControl.User.ParagonMaxAttributes.MaxPhysicalDefensePoints)
                {
                    ParagonInfo.OffenseAvailablePoints--;
                    ParagonInfo.PhysicalDefense++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.PhysicalDefense > 0)
                {
                    ParagonInfo.OffenseAvailablePoints++;
                    ParagonInfo.PhysicalDefense--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Magical defence uses the Offense pool and is capped by MaxMagicalDefensePoints. A middle
        /// or other button matches neither branch and does nothing, not even a redraw.
        /// </summary>
        private void OffenseMagicalDefOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.OffenseAvailablePoints > 0 && ParagonInfo.MagicalDefense < MapControl.User.ParagonMaxAttributes.MaxMagicalDefensePoints)
                {
                    ParagonInfo.OffenseAvailablePoints--;
                    ParagonInfo.MagicalDefense++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.MagicalDefense > 0)
                {
                    ParagonInfo.OffenseAvailablePoints++;
                    ParagonInfo.MagicalDefense--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }

        /// <summary>
        /// First of the four slots on DefenseAvailablePoints, capped by
        /// MaxHealthIncreaseRatePoints.
        /// </summary>
        private void DefenseHealthRateOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.DefenseAvailablePoints > 0 &&
                    ParagonInfo.HealthIncreaseRate < MapControl.User.ParagonMaxAttributes.MaxHealthIncreaseRatePoints)
                {
                    ParagonInfo.DefenseAvailablePoints--;
                    ParagonInfo.HealthIncreaseRate++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.HealthIncreaseRate > 0)
                {
                    ParagonInfo.DefenseAvailablePoints++;
                    ParagonInfo.HealthIncreaseRate--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Physical defence rate, on the Defense pool and capped by MaxPhysicalDefRatePoints. Its
        /// hint converts points at half a percent each.
        /// </summary>
        private void DefensePhyiscalDefRateOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.DefenseAvailablePoints > 0 &&
                    ParagonInfo.PhysicalDefRate < MapControl.User.ParagonMaxAttributes.MaxPhysicalDefRatePoints)
                {
                    ParagonInfo.DefenseAvailablePoints--;
                    ParagonInfo.PhysicalDefRate++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.PhysicalDefRate > 0)
                {
                    ParagonInfo.DefenseAvailablePoints++;
                    ParagonInfo.PhysicalDefRate--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Magical defence rate, on the Defense pool and capped by MaxMagicalDefRatePoints.
        /// </summary>
        private void DefenseMagicalDefRateOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.DefenseAvailablePoints > 0 &&
                    ParagonInfo.MagicalDefRate < MapControl.User.ParagonMaxAttributes.MaxMagicalDefRatePoints)
                {
                    ParagonInfo.DefenseAvailablePoints--;
                    ParagonInfo.MagicalDefRate++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.MagicalDefRate > 0)
                {
                    ParagonInfo.DefenseAvailablePoints++;
                    ParagonInfo.MagicalDefRate--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Health recovery rate, on the Defense pool and capped by MaxHealthRecoveryRatePoints. Its
        /// hint treats each point as a full percent.
        /// </summary>
        private void DefenseHealthRecoveryRateOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.DefenseAvailablePoints > 0 &&
                    ParagonInfo.HealthRecoveryRate < MapControl.User.ParagonMaxAttributes.MaxHealthRecoveryRatePoints)
                {
                    ParagonInfo.DefenseAvailablePoints--;
                    ParagonInfo.HealthRecoveryRate++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.HealthRecoveryRate > 0)
                {
                    ParagonInfo.DefenseAvailablePoints++;
                    ParagonInfo.HealthRecoveryRate--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }


        /// <summary>
        /// First of the four slots on UtilityAvailablePoints, capped by MaxPoisonAttackPoints.
        /// </summary>
        private void UtilityPoisAttackOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.UtilityAvailablePoints > 0 &&
                    ParagonInfo.PoisonAttack < MapControl.User.ParagonMaxAttributes.MaxPoisonAttackPoints)
                {
                    ParagonInfo.UtilityAvailablePoints--;
                    ParagonInfo.PoisonAttack++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.PoisonAttack > 0)
                {
                    ParagonInfo.UtilityAvailablePoints++;
                    ParagonInfo.PoisonAttack--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Slow attack, on the Utility pool and capped by MaxSlowAttackPoints.
        /// </summary>
        private void UtilitySlowAttackOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.UtilityAvailablePoints > 0 &&
                    ParagonInfo.SlowAttack < MapControl.User.ParagonMaxAttributes.MaxSlowAttackPoints)
                {
                    ParagonInfo.UtilityAvailablePoints--;
                    ParagonInfo.SlowAttack++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.SlowAttack > 0)
                {
                    ParagonInfo.UtilityAvailablePoints++;
                    ParagonInfo.SlowAttack--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Magic resistance, on the Utility pool and capped by MaxMagicalResistancePoints.
        /// </summary>
        private void UtilityMagicResistanceOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.UtilityAvailablePoints > 0 && ParagonInfo.MagicalResistance < MapControl.User.ParagonMaxAttributes.MaxMagicalResistancePoints)
                {
                    ParagonInfo.UtilityAvailablePoints--;
                    ParagonInfo.MagicalResistance++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.MagicalResistance > 0)
                {
                    ParagonInfo.UtilityAvailablePoints++;
                    ParagonInfo.MagicalResistance--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Poison resistance, on the Utility pool. Its cap is read from
        /// ParagonMaxAttributes.PoisonResistancePoints, and RefreshInterface uses the same field in
        /// the hint.
        /// </summary>
        private void UtilityPoisonResistanceOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParagonInfo.UtilityAvailablePoints > 0 && ParagonInfo.PoisonResistance < MapControl.User.ParagonMaxAttributes.PoisonResistancePoints)
                {
                    ParagonInfo.UtilityAvailablePoints--;
                    ParagonInfo.PoisonResistance++;
                    ChangeHappend = true;
                    RefreshInterface();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ParagonInfo.PoisonResistance > 0)
                {
                    ParagonInfo.UtilityAvailablePoints++;
                    ParagonInfo.PoisonResistance--;
                    ChangeHappend = true;
                }
                RefreshInterface();
            }
        }
        /// <summary>
        /// Only a character whose Level is at least ParagonLevelCap may switch the system on. The
        /// flag on MapControl.User is set and the window redrawn before EnableParagonSystem is
        /// queued, so the display changes without waiting for a reply. If the system is already
        /// enabled, nothing is sent.
        /// </summary>
        private void TurnParagonOn()
        {
            if (!(MapControl.User.Level < MapControl.User.ParagonLevelCap))
            {
                if (!MapControl.User.ParagonSystemEnabled)
                {
                    MapControl.User.ParagonSystemEnabled = true;
                    RefreshInterface();
                    Network.Enqueue(new EnableParagonSystem());
                }
            }
        }
        /// <summary>
        /// The mirror image of TurnParagonOn, with the same level gate. DisableParagonSystem is
        /// queued only when the flag was actually on.
        /// </summary>
        private void TurnParagonOff()
        {
            if (!(MapControl.User.Level < MapControl.User.ParagonLevelCap))
            {
                if (MapControl.User.ParagonSystemEnabled)
                {
                    MapControl.User.ParagonSystemEnabled = false;
                    RefreshInterface();
                    Network.Enqueue(new DisableParagonSystem());
                }
            }
        }
        /// <summary>
        /// Points the dialog and all three trees at the same ParagonInfo instance, so edits made
        /// through any of them are seen by the others and by SaveParagon.
        /// </summary>
        public void Show(ParagonInfo info)
        {
            ParagonInfo = info;

            #region New Control Setup

            #region Tree Setup
            Tree1.ParagonInfo = info;
            Tree2.ParagonInfo = info;
            Tree3.ParagonInfo = info;
            #endregion //Tree Setup

            #endregion New Control Setup

            // The refresh happens only when the window goes from hidden to visible. Calling Show
            // with a new info while the window is open swaps the object without redrawing until
            // the next edit.
            if (!Visible)
            {
                Visible = true;
                RefreshInterface();
            }
        }
        /// <summary>
        /// Set by every accepted edit and by a reset. Hide reads it to decide whether to send
        /// SaveParagon and clears it afterwards.
        /// </summary>
        public bool ChangeHappend = false;
        /// <summary>
        /// Copy of MapControl.User.ParagonSystemEnabled, updated only while the user is at or above
        /// ParagonLevelCap. It decides which way the toggle click goes.
        /// </summary>
        public bool ToggleEnabled = false;

        /// <summary>
        /// Places a spent-points label horizontally from the length of its text and keeps its Y,
        /// using X = length + offset. Lengths 2, 3 and 4 give X values of 3, 1 and 0. Every other
        /// length, including a single digit, uses offset 5, so "7" lands at X 6.
        /// </summary>
        private void SpentPointsNewLocation(string txt, MirControl label)
        {
            var newOffset = 0;
            switch (txt.Length)
            {
                case 2:
                    newOffset = 1;
                    break;
                case 3:
                    newOffset = -2;
                    break;
                case 4:
                    newOffset = -4;
                    break;
                default:
                    newOffset = 5;
                    break;
            }

            // The X is an absolute position inside the label's parent, not a shift from the old X,
            // so repeated calls with the same text always give the same position.
            label.Location = new Point(txt.Length + newOffset, label.Location.Y);
        }
        /// <summary>
        /// Turns a number into an image index by adding 68; for example, 3 gives 71.
        /// </summary>
        public int GetNumberImg(int no)
        {
            return 68 + no;
        }
        /// <summary>
        /// The state being edited. Show assigns it and shares it with the trees; every handler and
        /// RefreshInterface reads it directly.
        /// </summary>
        public ParagonInfo ParagonInfo;
        /// <summary>
        /// Redraws everything from ParagonInfo and MapControl.User: trees first, then each slot's
        /// count, position and hint, the four pools, the reset button, the toggle and the
        /// ultimates. It changes no ParagonInfo value and sends nothing, so extra calls only
        /// redraw.
        /// </summary>
        public void RefreshInterface()
        {
            #region New Control Refresh
            // The trees redraw from the ParagonInfo reference they received in Show.
            Tree1.Refresh();
            Tree2.Refresh();
            Tree3.Refresh();
            #endregion New Control Refresh


            // Each slot's text is set before SpentPointsNewLocation is called, because the
            // position is computed from that text's length.
            CoreASpeed.SpentPoints.Text = String.Format("{0}", ParagonInfo.AttackSpeed);
            SpentPointsNewLocation(CoreASpeed.SpentPoints.Text, CoreASpeed.SpentPoints);
            // The hints show a derived bonus rather than the point count. Attack speed is points
            // divided by 4 as a decimal, so 6 points read "+1.5" and 8 read "+2".
            var attackSpeed = String.Format("+{0}", ParagonInfo.AttackSpeed / (decimal)4);
            CoreASpeed.Icon.Hint =
                string.Format("AttackSpeed\nIncreases attack speed by {0}\n\nMax Points {1}/{2}", attackSpeed,
                    ParagonInfo.AttackSpeed, MapControl.User.ParagonMaxAttributes.MaxAttackSpeedPoints);

            CoreCritChance.SpentPoints.Text = String.Format("{0}", ParagonInfo.CritChance);
            SpentPointsNewLocation(CoreCritChance.SpentPoints.Text, CoreCritChance.SpentPoints);
            // Crit chance and crit damage also write their cap into MaxPoints. Both hints show
            // points divided by 4 as a percentage.
            CoreCritChance.MaxPoints.Text = String.Format("{0}", MapControl.User.ParagonMaxAttributes.MaxCritChancePoints);
            var critChance = String.Format("+{0}", ParagonInfo.CritChance / (decimal)4);
            CoreCritChance.Icon.Hint =
                string.Format("Critical Chance\nIncreases critical chance by {0}%\n\nMax Points {1}/{2}", critChance,
                    ParagonInfo.CritChance, MapControl.User.ParagonMaxAttributes.MaxCritChancePoints);

            CoreCritDmg.SpentPoints.Text = String.Format("{0}", ParagonInfo.CritDamage);
            SpentPointsNewLocation(CoreCritDmg.SpentPoints.Text, CoreCritDmg.SpentPoints);
            CoreCritDmg.MaxPoints.Text = String.Format("{0}", MapControl.User.ParagonMaxAttributes.MaxCritDamagePoints);
            var critDmg = String.Format("+{0}", ParagonInfo.CritDamage / (decimal)4);
            CoreCritDmg.Icon.Hint =
                string.Format("Critical Damage\nIncreases critical damage by {0}%\n\nMax Points {1}/{2}", critDmg,
                    ParagonInfo.CritDamage, MapControl.User.ParagonMaxAttributes.MaxCritDamagePoints);

            CoreLuck.SpentPoints.Text = String.Format("{0}", ParagonInfo.Luck);
            CoreLuck.MaxPoints.Text = String.Format("{0}", MapControl.User.ParagonMaxAttributes.MaxLuckPoints);
            SpentPointsNewLocation(CoreLuck.SpentPoints.Text, CoreLuck.SpentPoints);
            // Luck is points divided by 10, formatted with "0.##", so 5 points read "+0.5", 10
            // read "+1", and at most two decimals appear.
            var luck = String.Format("+{0}", (ParagonInfo.Luck / (decimal)10).ToString("0.##"));
            CoreLuck.Icon.Hint =
                string.Format("Luck\nIncreases luck by {0}%\n\nMax Points {1}/{2}", luck, ParagonInfo.Luck,
                    MapControl.User.ParagonMaxAttributes.MaxLuckPoints);



            // The four pool counters come straight from ParagonInfo's available-point fields, so
            // they reflect unsaved spending immediately.
            CoreUnspentPoints.Text = ParagonInfo.CoreAvailablePoints.ToString();
            OffenseUnspentPoints.Text = ParagonInfo.OffenseAvailablePoints.ToString();
            DefenseUnspentPoints.Text = ParagonInfo.DefenseAvailablePoints.ToString();
            UtilityUnspentPoints.Text = ParagonInfo.UtilityAvailablePoints.ToString();

            // Only {0} appears in this format, so the cap passed as the second argument does not
            // appear in the text.
            OffenseADamage.SpentPoints.Text =
                String.Format("{0}", ParagonInfo.AttackDamage, MapControl.User.ParagonMaxAttributes.MaxAttackDamagePoints);
            var aDamage = String.Format("+{0}", ParagonInfo.AttackDamage);
            OffenseADamage.Icon.Hint =
                string.Format("Attack Damage\nIncreases attack damage by {0}\n\nMax Points {1}/{2}", aDamage,
                    ParagonInfo.AttackDamage, MapControl.User.ParagonMaxAttributes.MaxAttackDamagePoints);
            SpentPointsNewLocation(OffenseADamage.SpentPoints.Text, OffenseADamage.SpentPoints);

            OffenseHealthPoints.SpentPoints.Text = String.Format("{0}", ParagonInfo.HealthPoints);
            // The health points hint counts ten per point, so 7 points read "+70".
            var hp = String.Format("+{0}", ParagonInfo.HealthPoints * 10);
            OffenseHealthPoints.Icon.Hint =
                string.Format("Health Points\nIncreases health by {0}\n\nMax Points {1}/{2}", hp, ParagonInfo.HealthPoints,
                    MapControl.User.ParagonMaxAttributes.MaxHealthPointsPoints);
            SpentPointsNewLocation(OffenseHealthPoints.SpentPoints.Text, OffenseHealthPoints.SpentPoints);

            OffensePhysicalDef.SpentPoints.Text = String.Format("{0}", ParagonInfo.PhysicalDefense);
            // Both flat defences show the point count itself as the bonus, so 4 points read "+4".
            var pDef = String.Format("+{0}", ParagonInfo.PhysicalDefense);
            OffensePhysicalDef.Icon.Hint =
                string.Format("Physical Defence\nIncreases AC by {0}\n\nMax Points {1}/{2}", pDef,
                    ParagonInfo.PhysicalDefense, MapControl.User.ParagonMaxAttributes.MaxPhysicalDefensePoints);
            SpentPointsNewLocation(OffensePhysicalDef.SpentPoints.Text, OffensePhysicalDef.SpentPoints);

            OffenseMagicalDef.SpentPoints.Text = String.Format("{0}", ParagonInfo.MagicalDefense);
            var mDef = String.Format("+{0}", ParagonInfo.MagicalDefense);
            OffenseMagicalDef.Icon.Hint =
                string.Format("Magical Defence\nIncreases AMC by {0}\n\nMax Points {1}/{2}", mDef,
                    ParagonInfo.MagicalDefense, MapControl.User.ParagonMaxAttributes.MaxMagicalDefensePoints);
            SpentPointsNewLocation(OffenseMagicalDef.SpentPoints.Text, OffenseMagicalDef.SpentPoints);

            DefenseHealthRate.SpentPoints.Text = String.Format("{0}", ParagonInfo.HealthIncreaseRate);
            // Health increase rate is points divided by 4 as a percent; the bracket applies that
            // percent to MaxHP and rounds. For example, 10 points with MaxHP 2000 give "+ 2.5%
            // (50)". Math.Round on a decimal rounds halves to even by default, so 0.5 shows 0 and
            // 1.5 shows 2.
            var hpI = String.Format("+ {0}% ({1})", ParagonInfo.HealthIncreaseRate / (decimal)4,
                Math.Round((decimal)ParagonInfo.HealthIncreaseRate / (decimal)4 / 100 * MapControl.User.MaxHP));
            DefenseHealthRate.Icon.Hint =
                string.Format("Health Increase Rate\nIncreases Health by {0}\n\nMax Points {1}/{2}", hpI,
                    ParagonInfo.HealthIncreaseRate, MapControl.User.ParagonMaxAttributes.MaxHealthIncreaseRatePoints);
            SpentPointsNewLocation(DefenseHealthRate.SpentPoints.Text, DefenseHealthRate.SpentPoints);

            DefensePhyiscalDefRate.SpentPoints.Text = String.Format("{0}", ParagonInfo.PhysicalDefRate);
            // The defence rates use points divided by 2. For example, 7 points with MaxAC 50 give
            // 3.5% and 1.75, shown as "+ 3.5% (2)".
            var pDefRate = String.Format("+ {0}% ({1})", ParagonInfo.PhysicalDefRate / (decimal)2,
                Math.Round(ParagonInfo.PhysicalDefRate / (decimal)2 / 100 * MapControl.User.MaxAC));
            DefensePhyiscalDefRate.Icon.Hint =
                string.Format("Phyiscal Defence Rate\nIncreases AC by {0}\n\nMax Points {1}/{2}", pDefRate,
                    ParagonInfo.PhysicalDefRate, MapControl.User.ParagonMaxAttributes.MaxPhysicalDefRatePoints);
            SpentPointsNewLocation(DefensePhyiscalDefRate.SpentPoints.Text, DefensePhyiscalDefRate.SpentPoints);

            DefenseMagicalDefRate.SpentPoints.Text = String.Format("{0}", ParagonInfo.MagicalDefRate);
            // Magical defence rate uses the same division by 2, applied to MaxMAC.
            var mDefRate = String.Format("+ {0}% ({1})", ParagonInfo.MagicalDefRate / (decimal)2,
                Math.Round(ParagonInfo.MagicalDefRate / (decimal)2 / 100 * MapControl.User.MaxMAC));
            DefenseMagicalDefRate.Icon.Hint =
                string.Format("Magical Defence Rate\nIncreases AMC by {0}\n\nMax Points {1}/{2}", mDefRate,
                    ParagonInfo.MagicalDefRate, MapControl.User.ParagonMaxAttributes.MaxMagicalDefRatePoints);
            SpentPointsNewLocation(DefenseMagicalDefRate.SpentPoints.Text, DefenseMagicalDefRate.SpentPoints);

            DefenseHealthRecoveryRate.SpentPoints.Text = String.Format("{0}", ParagonInfo.HealthRecoveryRate);
            // Health recovery uses the raw point count as the percentage, so 20 points with
            // HealthRecovery 30 show "+ 20% (6)".
            var healthRecoveryRate = String.Format("+ {0}% ({1})", (decimal)ParagonInfo.HealthRecoveryRate,
                Math.Round(ParagonInfo.HealthRecoveryRate / (decimal)100 * MapControl.User.HealthRecovery));
            DefenseHealthRecoveryRate.Icon.Hint =
                string.Format("Health Recovery Rate\nIncreases Health Recovery Rate by {0}\n\nMax Points {1}/{2}", healthRecoveryRate,
                    ParagonInfo.HealthRecoveryRate, MapControl.User.ParagonMaxAttributes.MaxHealthRecoveryRatePoints);
            SpentPointsNewLocation(DefenseHealthRecoveryRate.SpentPoints.Text, DefenseHealthRecoveryRate.SpentPoints);

            UtilityPoisAttack.SpentPoints.Text = String.Format("{0}", ParagonInfo.PoisonAttack);
            // Poison attack and slow attack both show points divided by 4, so 3 points read "+
            // 0.75".
            var pdmg = String.Format("+ {0}", ParagonInfo.PoisonAttack / (decimal)4);
            UtilityPoisAttack.Icon.Hint =
                string.Format("Poison Attack\nIncreases Poison Attack by {0}\n\nMax Points {1}/{2}", pdmg,
                    ParagonInfo.PoisonAttack, MapControl.User.ParagonMaxAttributes.MaxPoisonAttackPoints);
            SpentPointsNewLocation(UtilityPoisAttack.SpentPoints.Text, UtilityPoisAttack.SpentPoints);

            UtilitySlowAttack.SpentPoints.Text = String.Format("{0}", ParagonInfo.SlowAttack);
            var sdmg = String.Format("+ {0}", ParagonInfo.SlowAttack / (decimal)4);
            UtilitySlowAttack.Icon.Hint =
                string.Format("Slow Attack\nIncreases slow attack by {0}\n\nMax Points {1}/{2}", sdmg, ParagonInfo.SlowAttack,
                    MapControl.User.ParagonMaxAttributes.MaxSlowAttackPoints);
            SpentPointsNewLocation(UtilitySlowAttack.SpentPoints.Text, UtilitySlowAttack.SpentPoints);

            UtilityMagicResistance.SpentPoints.Text = String.Format("{0}", ParagonInfo.MagicalResistance);
            // Both resistances show points divided by 2, so 3 points read "+ 1.5".
            var mr = String.Format("+ {0}", ParagonInfo.MagicalResistance / (decimal)2);
            UtilityMagicResistance.Icon.Hint =
                string.Format("Magic Resistance\nIncreases Magic resistance by {0}\n\nMax Points {1}/{2}", mr,
                    ParagonInfo.MagicalResistance, MapControl.User.ParagonMaxAttributes.MaxMagicalResistancePoints);
            SpentPointsNewLocation(UtilityMagicResistance.SpentPoints.Text, UtilityMagicResistance.SpentPoints);

            UtilityPoisonResistance.SpentPoints.Text = String.Format("{0}", ParagonInfo.PoisonResistance);
            var pr = String.Format("+ {0}", ParagonInfo.PoisonResistance / (decimal)2);
            UtilityPoisonResistance.Icon.Hint =
                string.Format("Poison Resistance\nIncreases Poison resistance by {0}\n\nMax Points {1}/{2}", pr,
                    ParagonInfo.PoisonResistance, MapControl.User.ParagonMaxAttributes.PoisonResistancePoints);
            SpentPointsNewLocation(UtilityPoisonResistance.SpentPoints.Text, UtilityPoisonResistance.SpentPoints);

            // The reset button's visibility is updated only while the system is enabled; otherwise
            // it keeps whatever value it last had.
            if (MapControl.User.ParagonSystemEnabled)
            {
                // The condition reduces to: visible when any of the four TotalSpent values is
                // above zero. These totals are read from MapControl.User.Paragon, not from the
                // ParagonInfo field.
                if (!(MapControl.User.Paragon.OffenseTotalSpent <= 0 && MapControl.User.Paragon.CoreTotalSpent <= 0 &&
                    MapControl.User.Paragon.DefenseTotalSpent <= 0) || MapControl.User.Paragon.UtilityTotalSpent > 0)
                {
                    ResetParagonBtn.Visible = true;
                }
                else
                    ResetParagonBtn.Visible = false;
            }

            // At or above the cap, the toggle follows the user's flag. Below it, the toggle always
            // shows index 5 with the required level in its hint, and ToggleEnabled keeps its
            // previous value.
            if (!(MapControl.User.Level < MapControl.User.ParagonLevelCap))
            {
                ToggleEnabled = MapControl.User.ParagonSystemEnabled;
                if (MapControl.User.ParagonSystemEnabled)
                {
                    ToggleParagon.Index = 4;
                    ToggleParagon.Hint = "Paragon is enabled\nClick to turn off";
                }
                else
                {
                    ToggleParagon.Index = 5;
                    ToggleParagon.Hint = "Paragon is disabled\nClick to turn on";
                }
            }
            else
            {
                ToggleParagon.Index = 5;
                ToggleParagon.Hint = $"Reach Level {MapControl.User.ParagonLevelCap} to be able to enable the system.";
            }

            #region New Control Refresh

            #region Ult Refresh

            // On every refresh, both ultimate slots go back to hidden icons behind a locked slot
            // hinted "Currently disabled.", whatever flags their click handlers have set.
            Ultimate1.Icon.Visible = false;
            Ultimate1.LockedSlot.Visible = true;
            Ultimate1.LockedSlot.Hint = "Currently disabled.";

            Ultimate2.Icon.Visible = false;
            Ultimate2.LockedSlot.Visible = true;
            Ultimate2.LockedSlot.Hint = "Currently disabled.";

            // The icon hints are chosen by class. Wizard and Necromancer share one pair, and a
            // class not listed keeps whatever hints were set before.
            switch (MapControl.User.Class)
            {
                case MirClass.Warrior:
                    Ultimate1.Icon.Hint = "Warrior Ultimate\nCreates a defensive barrier shield for you and your party";
                    Ultimate2.Icon.Hint = "FarCry\nTaunts monsters for 7 seconds\nDealing 50% of the damage as initial damage and exploding in 4 seconds dealing 110% of your dc";

                    break;
                case MirClass.Wizard:
                case MirClass.Necromancer:
                    Ultimate1.Icon.Hint = "Wizard Ultimate\nShields you from any type of damage, but cannot attack or use any spell";
                    Ultimate2.Icon.Hint = "SummonDemon\nSummons a powerful minion that deals damage and explodes on death.\nApplies bleed effects on normal attacks.";
                    break;
                case MirClass.Taoist:
                    Ultimate1.Icon.Hint = "Taoist Ultimate\nHealing Rain, Heals and Increase healing effectiveness";
                    Ultimate2.Icon.Hint = "SkeletonArmy\nPushes back enemies dealing damage and applying a stronger version of your green poison, slow and has a chance to apply freeze";
                    break;
                case MirClass.Assassin:
                    Ultimate1.Icon.Hint = "Assassin Trap\nPlaces a trap infront of the assassin that deals 120% of the damage\nApplies paralysis to monsters for 15 seconds";
                    Ultimate2.Icon.Hint = "Assassin Ultimate\nVanish and completely go invisble and spawns 4 clones, when they die you re-appear.";
                    break;
                case MirClass.Archer:
                    Ultimate1.Icon.Hint = "Click Here to unlock the Ultimate % bar.";
                    Ultimate2.Icon.Hint = "Archer Ultimate\nSummons a powerful DragonDemon that deals damage, AOE Damage and explodes on death.\nApplies burning effects on normal attacks.";
                    break;
            }

            #endregion Ult Refresh

            #endregion New Control Refresh
        }
        /// <summary>
        /// Zeros all sixteen attributes and rebuilds the four pools from ParagonLevel, handing out
        /// points round-robin in the order Core, Offense, Defense, Utility. For example,
        /// ParagonLevel 6 gives Core 2, Offense 2, Defense 1, Utility 1; ParagonLevel 0 leaves
        /// every pool at 0.
        /// </summary>
        private void ResetParagon()
        {
            // Empty is only the starting state. After the first point the cycle runs Core,
            // Offense, Defense, Utility and back to Core, so Empty is never reached again.
            var CurrentTree = ParagonTree.Empty;
            ParagonInfo.AttackDamage = 0;
            ParagonInfo.AttackSpeed = 0;
            ParagonInfo.CritChance = 0;
            ParagonInfo.CritDamage = 0;
            ParagonInfo.HealthIncreaseRate = 0;
            ParagonInfo.HealthPoints = 0;
            ParagonInfo.HealthRecoveryRate = 0;
            ParagonInfo.Luck = 0;
            ParagonInfo.MagicalDefense = 0;
            ParagonInfo.MagicalDefRate = 0;
            ParagonInfo.MagicalResistance = 0;
            ParagonInfo.PhysicalDefense = 0;
            ParagonInfo.PhysicalDefRate = 0;
            ParagonInfo.PoisonAttack = 0;
            ParagonInfo.PoisonResistance = 0;
            ParagonInfo.SlowAttack = 0;


            // The pools are cleared before redistribution so refunds are not added on top of the
            // old balances. Tree, tier and ultimate selections are left as they were.
            ParagonInfo.CoreAvailablePoints = 0;
            ParagonInfo.DefenseAvailablePoints = 0;
            ParagonInfo.OffenseAvailablePoints = 0;
            ParagonInfo.UtilityAvailablePoints = 0;

            for (var i = 0; i < MapControl.User.ParagonLevel; i++)
            {
                switch (CurrentTree)
                {
                    case ParagonTree.Empty:
                        CurrentTree = ParagonTree.Core;
                        ParagonInfo.CoreAvailablePoints += 1;
                        break;
                    case ParagonTree.Core:
                        CurrentTree = ParagonTree.Offense;
                        ParagonInfo.OffenseAvailablePoints++;
                        break;
                    case ParagonTree.Offense:
                        CurrentTree = ParagonTree.Defense;
                        ParagonInfo.DefenseAvailablePoints++;
                        break;
                    case ParagonTree.Defense:
                        CurrentTree = ParagonTree.Utility;
                        ParagonInfo.UtilityAvailablePoints++;
                        break;
                    case ParagonTree.Utility:
                        CurrentTree = ParagonTree.Core;
                        ParagonInfo.CoreAvailablePoints += 1;
                        break;
                }
            }
            // The reset stays local until Hide sends it through SaveParagon.
            ChangeHappend = true;
            RefreshInterface();
        }
        /// <summary>
        /// Sends pending edits once, then clears the flag so a later Hide without new edits sends
        /// nothing, then hides the window.
        /// </summary>
        public void Hide()
        {
            if (ChangeHappend)
            {
                SaveParagon();
                ChangeHappend = false;
            }
            Visible = false;
        }
        /// <summary>
        /// Queues one SaveParagon packet carrying the whole state: sixteen attribute values, four
        /// pools, three tier flags, the selected tree and both ultimate flags. Every field is sent
        /// each time, so the packet carries the full current state rather than only the changes.
        /// </summary>
        private void SaveParagon()
        {
            var info = ParagonInfo;
            // SelectedTree is sent as a byte cast of the enum, so the tree values must fit in a
            // byte to arrive unchanged.
            Network.Enqueue(new SaveParagon
            {
                AttackDamage = info.AttackDamage,
                AttackSpeed = info.AttackSpeed,
                CritChance = info.CritChance,
                CritDamage = info.CritDamage,
                HealthIncreaseRate = info.HealthIncreaseRate,
                HealthPoints = info.HealthPoints,
                HealthRecoveryRate = info.HealthRecoveryRate,
                Luck = info.Luck,
                MagicalDefense = info.MagicalDefense,
                MagicalDefRate = info.MagicalDefRate,
                MagicalResistance = info.MagicalResistance,
                PhysicalDefense = info.PhysicalDefense,
                PhysicalDefRate = info.PhysicalDefRate,
                PoisonAttack = info.PoisonAttack,
                PoisonResistance = info.PoisonResistance,
                SlowAttack = info.SlowAttack,
                CoreAvailablePoints = info.CoreAvailablePoints,
                DefenseAvailablePoints = info.DefenseAvailablePoints,
                OffenseAvailablePoints = info.OffenseAvailablePoints,
                UtilityAvailablePoints = info.UtilityAvailablePoints,
                SelectedTierSpell1 = info.SelectedTalentTierSpell1,
                SelectedTierSpell2 = info.SelectedTalentTierSpell2,
                SelectedTierSpell3 = info.SelectedTalentTierSpell3,
                SelectedTree = (byte)info.SelectedParagonTalentTree,
                SelectedUlti = info.UltimateSelected,
                SelectedUlti2 = info.Ultimate2Selected
            });
            // The user's stats are recalculated on the client right after the packet is queued,
            // without waiting for any reply.
            MapControl.User.RefreshStats();
        }
    }
}
