/*
 * Lets the player spend paragon points across four trees (Core, Offence, Defence, Utility). Each
 * tree has four attribute rows, and the dialog edits a private working copy of ParagonInfo. Show
 * copies the given info into a fresh ParagonInfo by matching public field names. Each Add/Remove
 * click moves one point between the current tree's available pool and one attribute, sets
 * ChangeHappend and calls RefreshInterface, which rewrites the labels and shows or hides buttons
 * against the caps in MapControl.User.ParagonMaxAttributes. Save enqueues the whole working copy
 * to the server, copies it into MapControl.User.Paragon and recomputes the user's stats; Reset
 * rebuilds the four pools from the paragon level in rotation.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// A movable window whose background image is chosen by the selected tree. A single set of
    /// eight +/- buttons and eight labels is reused for all four trees, and State decides which
    /// ParagonInfo fields they edit and display.
    /// </summary>
    public class ParagonDialog : MirImageControl
    {
        /// <summary>
        /// Core, Offence, Defence and Utility are the tree tabs; the AttributeNAdd/Remove pairs are
        /// shared rows whose target field changes with State. Reset, Save and ToggleParagon act on
        /// the whole dialog.
        /// </summary>
        public MirButton Reset, ToggleParagon, Save, Core, Offence, Defence, Utility, CloseButton, Attribute1Add, Attribute1Remove, Attribute2Add, Attribute2Remove, Attribute3Add, Attribute3Remove, Attribute4Add, Attribute4Remove;
        /// <summary>
        /// Selected tree. It is read by every Attribute*AddPoint/RemovePoint switch and by
        /// RefreshInterface, and it sets the background through Update (Index = 18 + State).
        /// </summary>
        public ParagonState State;
        /// <summary>
        /// The four *UnspentPoints labels show each tree's available pool. AttributeNState shows
        /// "spent/max" for the selected tree, and AttributeNAddedValue shows the resulting bonus
        /// computed in RefreshInterface.
        /// </summary>
        public MirLabel CoreUnspentPoints, OffenseUnspentPoints, DefenseUnspentPoints, UtilityUnspentPoints, SelectedTreeTotalSpent, ParagonLevel, Attribute1State, Attribute1AddedValue, Attribute2State, Attribute2AddedValue, Attribute3State, Attribute3AddedValue, Attribute4State, Attribute4AddedValue;
        /// <summary>
        /// Working copy that every button edits. It is initialised here so RefreshInterface can run
        /// before Show, and Show replaces it with a new instance filled from the supplied info.
        /// </summary>
        public ParagonInfo ParagonInfo = new ParagonInfo();
        /// <summary>
        /// Set by every add, remove or reset click, even one that moved no point, and cleared only
        /// by SaveParagon. RefreshInterface shows the Save button exactly while it is true.
        /// </summary>
        public bool ChangeHappend = false;

        public ParagonDialog()
        {
            // State has not been assigned yet at this point, so this background index uses the
            // enum's default value; changeState recomputes it through Update whenever the tab
            // changes.
            Index = 18 + (int)State;
            Library = Libraries.PLE;

            Movable = true;
            Sort = false;
            Location = Center;
            // Core is the tab selected when the dialog is first built; the attribute rows refer to
            // Core fields until changeState is called.
            State = ParagonState.Core;
            Visible = true;

            // Tab buttons start on their unselected images (Core 0, Offence 2, Defence 1, Utility
            // 3). RefreshInterface swaps the selected tab to 4, 6, 5 or 7 and puts the others
            // back.
            Core = new MirButton
            {
                Index = 0,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(70, 93),
                Sound = SoundList.ButtonA
            };
            // Each tab click goes through changeState, which updates State, the background and
            // every label in that order.
            Core.Click += (o, e) => changeState(ParagonState.Core);
            Offence = new MirButton
            {
                Index = 2,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(210, 93),
                Sound = SoundList.ButtonA
            };
            // Switches the shared rows to the Offence fields (AttackDamage, HealthPoints,
            // PhysicalDefense, MagicalDefense).
            Offence.Click += (o, e) => changeState(ParagonState.Offence);
            Defence = new MirButton
            {
                Index = 1,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(348, 93),
                Sound = SoundList.ButtonA
            };
            // Switches the shared rows to the Defence fields (HealthIncreaseRate, PhysicalDefRate,
            // MagicalDefRate, HealthRecoveryRate).
            Defence.Click += (o, e) => changeState(ParagonState.Defence);
            Utility = new MirButton
            {
                Index = 3,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(485, 93),
                Sound = SoundList.ButtonA
            };
            // Switches the shared rows to the Utility fields (PoisonAttack, SlowAttack,
            // MagicalResistance, PoisonResistance).
            Utility.Click += (o, e) => changeState(ParagonState.Utility);

            // Uses images from a different library (Prguse2) than the rest of the dialog, with
            // separate hover and pressed frames.
            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(575, 25),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            // Only hides the window: unsaved point changes stay in ParagonInfo and are not sent,
            // and the next Show call replaces them with a fresh copy.
            CloseButton.Click += (o, e) => Hide();

            // Core pool counter. The "0" is a placeholder that RefreshInterface overwrites with
            // CoreAvailablePoints; the other three counters work the same way for their own pools.
            CoreUnspentPoints = new MirLabel
            {
                Text = "0",
                Parent = this,
                Size = new Size(65, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(78, 145),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            OffenseUnspentPoints = new MirLabel
            {
                Text = "0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(216, 145),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            DefenseUnspentPoints = new MirLabel
            {
                Text = "0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(357, 145),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            UtilityUnspentPoints = new MirLabel
            {
                Text = "0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(498, 145),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Attribute 1
            Attribute1AddedValue = new MirLabel
            {
                Text = "+x",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(300, 230),
                ForeColour = Color.Khaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Row 1 "spent/max" label. The "0/0" text is replaced as soon as RefreshInterface runs
            // with ParagonMaxAttributes available.
            Attribute1State = new MirLabel
            {
                Text = "0/0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(470, 210),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // The Add buttons share images 15 (normal and hover) and 17 (pressed); the Remove
            // buttons use 14 and 16. Visibility is managed only by RefreshInterface.
            Attribute1Add = new MirButton
            {
                Index = 15,
                HoverIndex = 15,
                PressedIndex = 17,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(530, 235),
                Sound = SoundList.ButtonA
            };
            // Row 1 maps to AttackSpeed, AttackDamage, HealthIncreaseRate or PoisonAttack
            // depending on State.
            Attribute1Add.Click += (o, e) => Attribute1AddPoint();
            Attribute1Remove = new MirButton
            {
                Index = 14,
                HoverIndex = 14,
                PressedIndex = 16,
                Library = Libraries.PLE,
                Parent = this,
                Sound = SoundList.ButtonA,
                Location = new Point(450, 235)
            };
            // Returns one point from the row 1 field to the selected tree's pool; it does nothing
            // when that field is already 0.
            Attribute1Remove.Click += (o, e) => Attribute1RemovePoint();

            // Attribute 2
            Attribute2State = new MirLabel
            {
                Text = "+x",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(470, 270),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Row 2 bonus label. It sizes itself to the text so formats like "+ 1.5% (15)" fit.
            Attribute2AddedValue = new MirLabel
            {
                Text = "+x",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(300, 290),
                ForeColour = Color.Khaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            Attribute2Add = new MirButton
            {
                Index = 15,
                HoverIndex = 15,
                PressedIndex = 17,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(530, 295),
                Sound = SoundList.ButtonA
            };
            // Row 2 maps to CritChance, HealthPoints, PhysicalDefRate or SlowAttack depending on
            // State.
            Attribute2Add.Click += (o, e) => Attribute2AddPoint();
            Attribute2Remove = new MirButton
            {
                Index = 14,
                HoverIndex = 14,
                PressedIndex = 16,
                Library = Libraries.PLE,
                Parent = this,
                Sound = SoundList.ButtonA,
                Location = new Point(450, 295)
            };
            // Row 2 counterpart of Attribute1Remove, guarded by the same greater-than-zero check
            // inside the handler.
            Attribute2Remove.Click += (o, e) => Attribute2RemovePoint();

            // Attribute 3
            Attribute3State = new MirLabel
            {
                Text = "0/0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(470, 335),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            Attribute3AddedValue = new MirLabel
            {
                Text = "+x",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(300, 355),
                ForeColour = Color.Khaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            Attribute3Add = new MirButton
            {
                Index = 15,
                HoverIndex = 15,
                PressedIndex = 17,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(530, 360),
                Sound = SoundList.ButtonA
            };
            // Row 3 maps to CritDamage, PhysicalDefense, MagicalDefRate or MagicalResistance
            // depending on State.
            Attribute3Add.Click += (o, e) => Attribute3AddPoint();
            Attribute3Remove = new MirButton
            {
                Index = 14,
                HoverIndex = 14,
                PressedIndex = 16,
                Library = Libraries.PLE,
                Parent = this,
                Sound = SoundList.ButtonA,
                Location = new Point(450, 360)
            };
            // Row 3 removal returns the point to whichever pool matches the current State.
            Attribute3Remove.Click += (o, e) => Attribute3RemovePoint();

            // Attribute 4

            Attribute4AddedValue = new MirLabel
            {
                Text = "+x",
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(300, 415),
                ForeColour = Color.Khaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };
            Attribute4State = new MirLabel
            {
                Text = "0/0",
                Parent = this,
                Size = new Size(60, 60),
                Font = new Font(Settings.FontName, 11F, FontStyle.Bold),
                Location = new Point(470, 395),
                ForeColour = Color.White,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            Attribute4Add = new MirButton
            {
                Index = 15,
                HoverIndex = 15,
                PressedIndex = 17,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(530, 420),
                Sound = SoundList.ButtonA
            };
            // Row 4 maps to Luck, MagicalDefense, HealthRecoveryRate or PoisonResistance depending
            // on State.
            Attribute4Add.Click += (o, e) => Attribute4AddPoint();
            Attribute4Remove = new MirButton
            {
                Index = 14,
                HoverIndex = 14,
                PressedIndex = 16,
                Library = Libraries.PLE,
                Parent = this,
                Sound = SoundList.ButtonA,
                Location = new Point(450, 420)
            };
            // Row 4 removal follows the same rule as the other rows: the field must be above 0.
            Attribute4Remove.Click += (o, e) => Attribute4RemovePoint();

            //Table Total Points Spent
            SelectedTreeTotalSpent = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 10, FontStyle.Regular),
                Location = new Point(230, 470),
                ForeColour = Color.DarkKhaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Shows "Paragon Lv.N" taken from MapControl.User.ParagonLevel, the same value
            // ResetParagon uses to rebuild the pools.
            ParagonLevel = new MirLabel
            {
                Parent = this,
                AutoSize = true,
                Font = new Font(Settings.FontName, 10, FontStyle.Regular),
                Location = new Point(240, 490),
                ForeColour = Color.DarkKhaki,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            };

            // Index and PressedIndex are both 5, so the button image does not change when clicked.
            ToggleParagon = new MirButton
            {
                Index = 5,
                PressedIndex = 5,
                Library = Libraries.Prguse4,
                Parent = this,
                Location = new Point(525, 480),
                Sound = SoundList.ButtonA
            };
            // The choice between on and off is made from the user's current flag; both paths do
            // nothing below ParagonLevelCap.
            ToggleParagon.Click += (o, e) =>
            {
                if (MapControl.User.ParagonSystemEnabled)
                    TurnParagonOff();
                else
                    TurnParagonOn();
            };

            // Clears all spent points locally; nothing reaches the server until Save.
            // RefreshInterface hides it while every tree's total spent is 0.
            Reset = new MirButton { Index = 2416, HoverIndex = 2417, PressedIndex = 2418, Library = Libraries.NewUI, Parent = this, Location = new Point(385, 480), Sound = SoundList.ButtonA, Hint = "Reset" };
            Reset.Click += (o, e) => ResetParagon();
            // A plain text button with no image library. RefreshInterface and SaveParagon hide it
            // whenever there is nothing unsaved.
            Save = new MirButton { Parent = this, Location = new Point(445, 480), Size = new Size(60, 20), Text = "Save", CenterText = true, Sound = SoundList.ButtonA };
            Save.Click += (o, e) => SaveParagon();
        }

        /// <summary>
        /// Zeroes all sixteen attributes and all four pools, then hands out one point per paragon
        /// level in the fixed order Core, Offense, Defense, Utility. Example: ParagonLevel 6 gives
        /// Core 2, Offense 2, Defense 1, Utility 1; level 0 leaves every pool at 0. The result
        /// lives only in ParagonInfo until SaveParagon sends it.
        /// </summary>
        private void ResetParagon()
        {
            // Remembers which tree got the previous point. Starting at Empty makes the first point
            // go to Core.
            ParagonTree lastParagonTree = ParagonTree.Empty;

            // The pools are cleared along with the attributes so the loop below rebuilds them from
            // scratch instead of adding onto the old counts.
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
            ParagonInfo.CoreAvailablePoints = 0;
            ParagonInfo.DefenseAvailablePoints = 0;
            ParagonInfo.OffenseAvailablePoints = 0;
            ParagonInfo.UtilityAvailablePoints = 0;

            // One iteration per paragon level, so the sum of the four pools afterwards equals
            // ParagonLevel.
            for (var i = 0; i < MapControl.User.ParagonLevel; i++)
            {
                switch (lastParagonTree)
                {
                    // Reached only on the first iteration, because Utility wraps back to Core
                    // rather than to Empty.
                    case ParagonTree.Empty:
                        lastParagonTree = ParagonTree.Core;
                        ParagonInfo.CoreAvailablePoints += 1;
                        break;
                    case ParagonTree.Core:
                        lastParagonTree = ParagonTree.Offense;
                        ParagonInfo.OffenseAvailablePoints++;
                        break;
                    case ParagonTree.Offense:
                        lastParagonTree = ParagonTree.Defense;
                        ParagonInfo.DefenseAvailablePoints++;
                        break;
                    case ParagonTree.Defense:
                        lastParagonTree = ParagonTree.Utility;
                        ParagonInfo.UtilityAvailablePoints++;
                        break;
                    // Closes the rotation: the fifth point goes to Core again, as do the ninth,
                    // thirteenth and so on.
                    case ParagonTree.Utility:
                        lastParagonTree = ParagonTree.Core;
                        ParagonInfo.CoreAvailablePoints += 1;
                        break;
                }
            }

            // Marks the reset as unsaved so RefreshInterface shows the Save button.
            ChangeHappend = true;
            RefreshInterface();
        }

        /// <summary>
        /// Enables the paragon system only for users at or above ParagonLevelCap. The local flag is
        /// set and the interface refreshed before the request is enqueued, so the client does not
        /// wait for the server's answer.
        /// </summary>
        private void TurnParagonOn()
        {
            // Below the cap the click is ignored silently, with no message and no packet.
            if (MapControl.User.Level < MapControl.User.ParagonLevelCap)
                return;

            // Sends the packet only when the flag actually changes, so repeated clicks do not
            // queue duplicate requests.
            if (!MapControl.User.ParagonSystemEnabled)
            {
                MapControl.User.ParagonSystemEnabled = true;
                RefreshInterface();
                Network.Enqueue(new C.EnableParagonSystem());
            }
        }

        /// <summary>
        /// Mirror of TurnParagonOn: the same level gate, then the flag is cleared locally and a
        /// disable request is queued.
        /// </summary>
        private void TurnParagonOff()
        {
            if (MapControl.User.Level < MapControl.User.ParagonLevelCap)
                return;

            // Skips the packet when the system is already off.
            if (MapControl.User.ParagonSystemEnabled)
            {
                MapControl.User.ParagonSystemEnabled = false;
                RefreshInterface();
                Network.Enqueue(new C.DisableParagonSystem());
            }
        }

        /// <summary>
        /// Sends every attribute and all four pools in one packet, clears the unsaved state, then
        /// copies the working values into MapControl.User.Paragon so RefreshStats recomputes from
        /// what was just sent.
        /// </summary>
        private void SaveParagon()
        {
            // Short alias used only to keep the packet initialiser compact; pi and ParagonInfo are
            // the same object.
            var pi = ParagonInfo;

            // All twenty values travel together, so the server receives the pools and the spent
            // points as a matching set, including any reset done in this session.
            Network.Enqueue(new C.SaveParagon
            { 
                AttackDamage = pi.AttackDamage,
                AttackSpeed = pi.AttackSpeed,
                CritChance = pi.CritChance,
                CritDamage = pi.CritDamage,
                HealthIncreaseRate = pi.HealthIncreaseRate,
                HealthPoints = pi.HealthPoints,
                HealthRecoveryRate = pi.HealthRecoveryRate,
                Luck = pi.Luck,
                MagicalDefense = pi.MagicalDefense,
                MagicalDefRate = pi.MagicalDefRate,
                MagicalResistance = pi.MagicalResistance,
                PhysicalDefense = pi.PhysicalDefense,
                PhysicalDefRate = pi.PhysicalDefRate,
                PoisonAttack = pi.PoisonAttack,
                PoisonResistance = pi.PoisonResistance,
                SlowAttack = pi.SlowAttack,
                CoreAvailablePoints = pi.CoreAvailablePoints,
                DefenseAvailablePoints = pi.DefenseAvailablePoints,
                OffenseAvailablePoints = pi.OffenseAvailablePoints,
                UtilityAvailablePoints = pi.UtilityAvailablePoints
            });

            ChangeHappend = false;
            // Hidden directly rather than through RefreshInterface, so the other labels and
            // buttons are not redrawn here.
            Save.Visible = false;

            // Field-by-field copy by name: User.Paragon keeps its own instance. Fields the two
            // types do not share, or whose types do not match, are left unchanged by PropertyMap.
            PropertyMap(ParagonInfo, MapControl.User.Paragon);
            MapControl.User.RefreshStats();
        }

        /// <summary>
        /// Spends one point from the selected tree's pool on its row 1 field: Core→AttackSpeed,
        /// Offence→AttackDamage, Defence→HealthIncreaseRate, Utility→PoisonAttack. The
        /// per-attribute maximum is not checked here; RefreshInterface hides the Add button once
        /// the field reaches its cap.
        /// </summary>
        public void Attribute1AddPoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    // With an empty pool nothing moves, but ChangeHappend has already been set
                    // above.
                    if (ParagonInfo.CoreAvailablePoints > 0)
                    {
                        // Decrementing the pool and incrementing the field together keeps the pool
                        // plus that tree's four fields constant under add and remove.
                        ParagonInfo.CoreAvailablePoints--;
                        ParagonInfo.AttackSpeed++;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.OffenseAvailablePoints > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints--;
                        ParagonInfo.AttackDamage++;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.DefenseAvailablePoints > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints--;
                        ParagonInfo.HealthIncreaseRate++;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.UtilityAvailablePoints > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints--;
                        ParagonInfo.PoisonAttack++;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Undoes one Attribute1AddPoint for the selected tree. It requires the field to be above
        /// 0, so neither the field nor the pool goes negative through these buttons.
        /// </summary>
        public void Attribute1RemovePoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.AttackSpeed > 0)
                    {
                        // The point goes back to the pool of the tree the field belongs to in this
                        // switch, which keeps the per-tree totals consistent.
                        ParagonInfo.CoreAvailablePoints++;
                        ParagonInfo.AttackSpeed--;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.AttackDamage > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints++;
                        ParagonInfo.AttackDamage--;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.HealthIncreaseRate > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints++;
                        ParagonInfo.HealthIncreaseRate--;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.PoisonAttack > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints++;
                        ParagonInfo.PoisonAttack--;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 2 spend: Core→CritChance, Offence→HealthPoints, Defence→PhysicalDefRate,
        /// Utility→SlowAttack. It needs a non-empty pool and, like row 1, leaves the cap check to
        /// RefreshInterface.
        /// </summary>
        public void Attribute2AddPoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.CoreAvailablePoints > 0)
                    {
                        ParagonInfo.CoreAvailablePoints--;
                        ParagonInfo.CritChance++;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.OffenseAvailablePoints > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints--;
                        ParagonInfo.HealthPoints++;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.DefenseAvailablePoints > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints--;
                        ParagonInfo.PhysicalDefRate++;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.UtilityAvailablePoints > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints--;
                        ParagonInfo.SlowAttack++;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 2 refund for the same four fields as Attribute2AddPoint, each guarded by a
        /// greater-than-zero check.
        /// </summary>
        public void Attribute2RemovePoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.CritChance > 0)
                    {
                        ParagonInfo.CoreAvailablePoints++;
                        ParagonInfo.CritChance--;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.HealthPoints > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints++;
                        ParagonInfo.HealthPoints--;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.PhysicalDefRate > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints++;
                        ParagonInfo.PhysicalDefRate--;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.SlowAttack > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints++;
                        ParagonInfo.SlowAttack--;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 3 spend: Core→CritDamage, Offence→PhysicalDefense, Defence→MagicalDefRate,
        /// Utility→MagicalResistance.
        /// </summary>
        public void Attribute3AddPoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.CoreAvailablePoints > 0)
                    {
                        ParagonInfo.CoreAvailablePoints--;
                        ParagonInfo.CritDamage++;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.OffenseAvailablePoints > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints--;
                        ParagonInfo.PhysicalDefense++;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.DefenseAvailablePoints > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints--;
                        ParagonInfo.MagicalDefRate++;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.UtilityAvailablePoints > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints--;
                        ParagonInfo.MagicalResistance++;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 3 refund; each case increments the same pool that Attribute3AddPoint decremented for
        /// that State.
        /// </summary>
        public void Attribute3RemovePoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.CritDamage > 0)
                    {
                        ParagonInfo.CoreAvailablePoints++;
                        ParagonInfo.CritDamage--;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.PhysicalDefense > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints++;
                        ParagonInfo.PhysicalDefense--;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.MagicalDefRate > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints++;
                        ParagonInfo.MagicalDefRate--;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.MagicalResistance > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints++;
                        ParagonInfo.MagicalResistance--;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 4 spend: Core→Luck, Offence→MagicalDefense, Defence→HealthRecoveryRate,
        /// Utility→PoisonResistance.
        /// </summary>
        public void Attribute4AddPoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.CoreAvailablePoints > 0)
                    {
                        ParagonInfo.CoreAvailablePoints--;
                        ParagonInfo.Luck++;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.OffenseAvailablePoints > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints--;
                        ParagonInfo.MagicalDefense++;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.DefenseAvailablePoints > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints--;
                        ParagonInfo.HealthRecoveryRate++;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.UtilityAvailablePoints > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints--;
                        ParagonInfo.PoisonResistance++;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Row 4 refund, the last of the eight handlers; each one ends with RefreshInterface so
        /// button visibility follows the new counts.
        /// </summary>
        public void Attribute4RemovePoint()
        {
            ChangeHappend = true;
            switch (State)
            {
                case ParagonState.Core:
                    if (ParagonInfo.Luck > 0)
                    {
                        ParagonInfo.CoreAvailablePoints++;
                        ParagonInfo.Luck--;
                    }
                    break;
                case ParagonState.Offence:
                    if (ParagonInfo.MagicalDefense > 0)
                    {
                        ParagonInfo.OffenseAvailablePoints++;
                        ParagonInfo.MagicalDefense--;
                    }
                    break;
                case ParagonState.Defence:
                    if (ParagonInfo.HealthRecoveryRate > 0)
                    {
                        ParagonInfo.DefenseAvailablePoints++;
                        ParagonInfo.HealthRecoveryRate--;
                    }
                    break;
                case ParagonState.Utility:
                    if (ParagonInfo.PoisonResistance > 0)
                    {
                        ParagonInfo.UtilityAvailablePoints++;
                        ParagonInfo.PoisonResistance--;
                    }
                    break;
            }
            RefreshInterface();
        }

        /// <summary>
        /// Rewrites the entire dialog from ParagonInfo, State and MapControl.User: Reset and Save
        /// visibility, the four pool counters and the level label, then the selected tree's tab
        /// images, row texts and +/- visibility. It is called after every change, so its output
        /// depends only on current values, never on the previous display.
        /// </summary>
        public void RefreshInterface()
        {
            // With no user loaded nothing is updated, so the labels keep whatever they showed
            // before.
            if (MapControl.User != null)
            {
                // Reset appears as soon as any tree has points spent, whatever the unsaved state.
                if (ParagonInfo.CoreTotalSpent == 0 && ParagonInfo.DefenseTotalSpent == 0 && ParagonInfo.OffenseTotalSpent == 0 && ParagonInfo.UtilityTotalSpent == 0)
                    Reset.Visible = false;
                else
                    Reset.Visible = true;

                if (ChangeHappend)
                    Save.Visible = true;
                else
                    Save.Visible = false;

                CoreUnspentPoints.Text = ParagonInfo.CoreAvailablePoints.ToString();
                OffenseUnspentPoints.Text = ParagonInfo.OffenseAvailablePoints.ToString();
                DefenseUnspentPoints.Text = ParagonInfo.DefenseAvailablePoints.ToString();
                UtilityUnspentPoints.Text = ParagonInfo.UtilityAvailablePoints.ToString();
                ParagonLevel.Text = "Paragon Lv." + MapControl.User.ParagonLevel.ToString();

                // Without the cap data the tab highlight, row texts and row buttons are left as
                // they were; only the counters and the level label above are refreshed.
                if (MapControl.User.ParagonMaxAttributes != null)
                {
                    switch (State)
                    {
                        case ParagonState.Core:
                            SelectedTreeTotalSpent.Text = "Core Total Points: " + ParagonInfo.CoreTotalSpent.ToString();
                            // Highlights Core (image 4) and resets the other tabs to their
                            // unselected images; each case sets all four so a previously selected
                            // tab is cleared.
                            Core.Index = 4;
                            Offence.Index = 2;
                            Defence.Index = 1;
                            Utility.Index = 3;
                            // The pool check runs first and the cap checks after it, so a cap can
                            // hide one Add button but never bring back one the empty pool hid.
                            if (ParagonInfo.CoreAvailablePoints == 0)
                            {
                                Attribute1Add.Visible = false;
                                Attribute2Add.Visible = false;
                                Attribute3Add.Visible = false;
                                Attribute4Add.Visible = false;
                            }
                            else
                            {
                                Attribute1Add.Visible = true;
                                Attribute2Add.Visible = true;
                                Attribute3Add.Visible = true;
                                Attribute4Add.Visible = true;
                            }
                            if (ParagonInfo.AttackSpeed >= MapControl.User.ParagonMaxAttributes.MaxAttackSpeedPoints)
                                Attribute1Add.Visible = false;
                            if (ParagonInfo.CritChance >= MapControl.User.ParagonMaxAttributes.MaxCritChancePoints)
                                Attribute2Add.Visible = false;
                            if (ParagonInfo.CritDamage >= MapControl.User.ParagonMaxAttributes.MaxCritDamagePoints)
                                Attribute3Add.Visible = false;
                            if (ParagonInfo.Luck >= MapControl.User.ParagonMaxAttributes.MaxLuckPoints)
                                Attribute4Add.Visible = false;

                            // Remove is visible exactly when the matching RemovePoint guard would
                            // let a point move.
                            if (ParagonInfo.AttackSpeed == 0)
                                Attribute1Remove.Visible = false;
                            else
                                Attribute1Remove.Visible = true;
                            if (ParagonInfo.CritChance == 0)
                                Attribute2Remove.Visible = false;
                            else
                                Attribute2Remove.Visible = true;
                            if (ParagonInfo.CritDamage == 0)
                                Attribute3Remove.Visible = false;
                            else
                                Attribute3Remove.Visible = true;
                            if (ParagonInfo.Luck == 0)
                                Attribute4Remove.Visible = false;
                            else
                                Attribute4Remove.Visible = true;

                            Attribute1State.Text = string.Format("{0}/{1}", ParagonInfo.AttackSpeed, MapControl.User.ParagonMaxAttributes.MaxAttackSpeedPoints);
                            // Decimal division keeps fractions: 3 AttackSpeed points show "+ 1.5".
                            // Rows 2 and 3 also halve, while Luck is divided by 4, so 3 points
                            // show "+ 0.75".
                            Attribute1AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.AttackSpeed / 2);
                            Attribute2State.Text = string.Format("{0}/{1}", ParagonInfo.CritChance, MapControl.User.ParagonMaxAttributes.MaxCritChancePoints);
                            Attribute2AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.CritChance / 2);
                            Attribute3State.Text = string.Format("{0}/{1}", ParagonInfo.CritDamage, MapControl.User.ParagonMaxAttributes.MaxCritDamagePoints);
                            Attribute3AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.CritDamage / 2);
                            Attribute4State.Text = string.Format("{0}/{1}", ParagonInfo.Luck, MapControl.User.ParagonMaxAttributes.MaxLuckPoints);
                            Attribute4AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.Luck / 4);
                            break;
                        case ParagonState.Offence:
                            SelectedTreeTotalSpent.Text = "Offense Total Points: " + ParagonInfo.OffenseTotalSpent.ToString();
                            Core.Index = 0;
                            // Offence highlighted with image 6; Core goes back to 0.
                            Offence.Index = 6;
                            Defence.Index = 1;
                            Utility.Index = 3;
                            if (ParagonInfo.OffenseAvailablePoints == 0)
                            {
                                Attribute1Add.Visible = false;
                                Attribute2Add.Visible = false;
                                Attribute3Add.Visible = false;
                                Attribute4Add.Visible = false;
                            }
                            else
                            {
                                Attribute1Add.Visible = true;
                                Attribute2Add.Visible = true;
                                Attribute3Add.Visible = true;
                                Attribute4Add.Visible = true;
                            }

                            Attribute1State.Text = string.Format("{0}/{1}", ParagonInfo.AttackDamage, MapControl.User.ParagonMaxAttributes.MaxAttackDamagePoints);
                            // Offence bonuses are one per point, except HealthPoints which is
                            // multiplied by 10: 4 points show "+ 40".
                            Attribute1AddedValue.Text = string.Format("+ {0}", ParagonInfo.AttackDamage);
                            Attribute2State.Text = string.Format("{0}/{1}", ParagonInfo.HealthPoints, MapControl.User.ParagonMaxAttributes.MaxHealthPointsPoints);
                            Attribute2AddedValue.Text = string.Format("+ {0}", ParagonInfo.HealthPoints * 10);
                            Attribute3State.Text = string.Format("{0}/{1}", ParagonInfo.PhysicalDefense, MapControl.User.ParagonMaxAttributes.MaxPhysicalDefensePoints);
                            Attribute3AddedValue.Text = string.Format("+ {0}", ParagonInfo.PhysicalDefense);
                            Attribute4State.Text = string.Format("{0}/{1}", ParagonInfo.MagicalDefense, MapControl.User.ParagonMaxAttributes.MaxMagicalDefensePoints);
                            Attribute4AddedValue.Text = string.Format("+ {0}", ParagonInfo.MagicalDefense);

                            // Each Add button disappears once its field reaches the
                            // server-supplied maximum, even if the pool still has points.
                            if (ParagonInfo.AttackDamage >= MapControl.User.ParagonMaxAttributes.MaxAttackDamagePoints)
                                Attribute1Add.Visible = false;
                            if (ParagonInfo.HealthPoints >= MapControl.User.ParagonMaxAttributes.MaxHealthPointsPoints)
                                Attribute2Add.Visible = false;
                            if (ParagonInfo.PhysicalDefense >= MapControl.User.ParagonMaxAttributes.MaxPhysicalDefensePoints)
                                Attribute3Add.Visible = false;
                            if (ParagonInfo.MagicalDefense >= MapControl.User.ParagonMaxAttributes.MaxMagicalDefensePoints)
                                Attribute4Add.Visible = false;

                            if (ParagonInfo.AttackDamage == 0)
                                Attribute1Remove.Visible = false;
                            else
                                Attribute1Remove.Visible = true;
                            if (ParagonInfo.HealthPoints == 0)
                                Attribute2Remove.Visible = false;
                            else
                                Attribute2Remove.Visible = true;
                            if (ParagonInfo.PhysicalDefense == 0)
                                Attribute3Remove.Visible = false;
                            else
                                Attribute3Remove.Visible = true;
                            if (ParagonInfo.MagicalDefense == 0)
                                Attribute4Remove.Visible = false;
                            else
                                Attribute4Remove.Visible = true;
                            break;
                        case ParagonState.Defence:
                            SelectedTreeTotalSpent.Text = "Defense Total Points: " + ParagonInfo.DefenseTotalSpent.ToString();
                            Core.Index = 0;
                            Offence.Index = 2;
                            // Defence highlighted with image 5.
                            Defence.Index = 5;
                            Utility.Index = 3;
                            if (ParagonInfo.DefenseAvailablePoints == 0)
                            {
                                Attribute1Add.Visible = false;
                                Attribute2Add.Visible = false;
                                Attribute3Add.Visible = false;
                                Attribute4Add.Visible = false;
                            }
                            else
                            {
                                Attribute1Add.Visible = true;
                                Attribute2Add.Visible = true;
                                Attribute3Add.Visible = true;
                                Attribute4Add.Visible = true;
                            }

                            Attribute1State.Text = string.Format("{0}/{1}", ParagonInfo.HealthIncreaseRate, MapControl.User.ParagonMaxAttributes.MaxHealthIncreaseRatePoints);
                            // Row 1 shows a quarter percent per point plus its estimate against
                            // MaxHP. Example: 6 points with MaxHP 1000 gives 1.5% and 1.5/100*1000
                            // = 15, so "+ 1.5% (15)". Math.Round on a decimal rounds halves to
                            // even, so 12.5 shows 12.
                            Attribute1AddedValue.Text = string.Format("+ {0}% ({1})", (decimal)ParagonInfo.HealthIncreaseRate / 4, Math.Round((decimal)ParagonInfo.HealthIncreaseRate / 4 / 100 * MapControl.User.MaxHP));
                            Attribute2State.Text = string.Format("{0}/{1}", ParagonInfo.PhysicalDefRate, MapControl.User.ParagonMaxAttributes.MaxPhysicalDefRatePoints);
                            // One percent per point of MaxAC: 5 points with MaxAC 50 gives 2.50,
                            // which rounds to even and shows "+ 5% (2)". Rows 3 and 4 do the same
                            // against MaxMAC and HealthRecovery.
                            Attribute2AddedValue.Text = string.Format("+ {0}% ({1})", ParagonInfo.PhysicalDefRate, Math.Round((decimal)ParagonInfo.PhysicalDefRate / 100 * MapControl.User.MaxAC));
                            Attribute3State.Text = string.Format("{0}/{1}", ParagonInfo.MagicalDefRate, MapControl.User.ParagonMaxAttributes.MaxMagicalDefRatePoints);
                            Attribute3AddedValue.Text = string.Format("+ {0}% ({1})", ParagonInfo.MagicalDefRate, Math.Round((decimal)ParagonInfo.MagicalDefRate / 100 * MapControl.User.MaxMAC));
                            Attribute4State.Text = string.Format("{0}/{1}", ParagonInfo.HealthRecoveryRate, MapControl.User.ParagonMaxAttributes.MaxHealthRecoveryRatePoints);
                            Attribute4AddedValue.Text = string.Format("+ {0}% ({1})", ParagonInfo.HealthRecoveryRate, Math.Round((decimal)ParagonInfo.HealthRecoveryRate / 100 * MapControl.User.HealthRecovery));

                            if (ParagonInfo.HealthIncreaseRate >= MapControl.User.ParagonMaxAttributes.MaxHealthIncreaseRatePoints)
                                Attribute1Add.Visible = false;
                            if (ParagonInfo.PhysicalDefRate >= MapControl.User.ParagonMaxAttributes.MaxPhysicalDefRatePoints)
                                Attribute2Add.Visible = false;
                            if (ParagonInfo.MagicalDefRate >= MapControl.User.ParagonMaxAttributes.MaxMagicalDefRatePoints)
                                Attribute3Add.Visible = false;
                            if (ParagonInfo.HealthRecoveryRate >= MapControl.User.ParagonMaxAttributes.MaxHealthRecoveryRatePoints)
                                Attribute4Add.Visible = false;

                            if (ParagonInfo.HealthIncreaseRate == 0)
                                Attribute1Remove.Visible = false;
                            else
                                Attribute1Remove.Visible = true;
                            if (ParagonInfo.PhysicalDefRate == 0)
                                Attribute2Remove.Visible = false;
                            else
                                Attribute2Remove.Visible = true;
                            if (ParagonInfo.MagicalDefRate == 0)
                                Attribute3Remove.Visible = false;
                            else
                                Attribute3Remove.Visible = true;
                            if (ParagonInfo.HealthRecoveryRate == 0)
                                Attribute4Remove.Visible = false;
                            else
                                Attribute4Remove.Visible = true;
                            break;
                        case ParagonState.Utility:
                            SelectedTreeTotalSpent.Text = "Utility Total Points: " + ParagonInfo.UtilityTotalSpent.ToString();
                            Core.Index = 0;
                            Offence.Index = 2;
                            Defence.Index = 1;
                            // Utility highlighted with image 7.
                            Utility.Index = 7;
                            if (ParagonInfo.UtilityAvailablePoints == 0)
                            {
                                Attribute1Add.Visible = false;
                                Attribute2Add.Visible = false;
                                Attribute3Add.Visible = false;
                                Attribute4Add.Visible = false;
                            }
                            else
                            {
                                Attribute1Add.Visible = true;
                                Attribute2Add.Visible = true;
                                Attribute3Add.Visible = true;
                                Attribute4Add.Visible = true;
                            }

                            Attribute1State.Text = string.Format("{0}/{1}", ParagonInfo.PoisonAttack, MapControl.User.ParagonMaxAttributes.MaxPoisonAttackPoints);
                            // Utility bonuses: PoisonAttack and SlowAttack divide by 4,
                            // MagicalResistance and PoisonResistance by 2, all as decimals, so 2
                            // PoisonAttack points show "+ 0.5".
                            Attribute1AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.PoisonAttack / 4);
                            Attribute2State.Text = string.Format("{0}/{1}", ParagonInfo.SlowAttack, MapControl.User.ParagonMaxAttributes.MaxSlowAttackPoints);
                            Attribute2AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.SlowAttack / 4);
                            Attribute3State.Text = string.Format("{0}/{1}", ParagonInfo.MagicalResistance, MapControl.User.ParagonMaxAttributes.MaxMagicalResistancePoints);
                            Attribute3AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.MagicalResistance / 2);
                            // The row 4 cap comes from PoisonResistancePoints, the member used
                            // both here and in the visibility check below.
                            Attribute4State.Text = string.Format("{0}/{1}", ParagonInfo.PoisonResistance, MapControl.User.ParagonMaxAttributes.PoisonResistancePoints);
                            Attribute4AddedValue.Text = string.Format("+ {0}", (decimal)ParagonInfo.PoisonResistance / 2);

                            if (ParagonInfo.PoisonAttack >= MapControl.User.ParagonMaxAttributes.MaxPoisonAttackPoints)
                                Attribute1Add.Visible = false;
                            if (ParagonInfo.SlowAttack >= MapControl.User.ParagonMaxAttributes.MaxSlowAttackPoints)
                                Attribute2Add.Visible = false;
                            if (ParagonInfo.MagicalResistance >= MapControl.User.ParagonMaxAttributes.MaxMagicalResistancePoints)
                                Attribute3Add.Visible = false;
                            if (ParagonInfo.PoisonResistance >= MapControl.User.ParagonMaxAttributes.PoisonResistancePoints)
                                Attribute4Add.Visible = false;

                            if (ParagonInfo.PoisonAttack == 0)
                                Attribute1Remove.Visible = false;
                            else
                                Attribute1Remove.Visible = true;
                            if (ParagonInfo.SlowAttack == 0)
                                Attribute2Remove.Visible = false;
                            else
                                Attribute2Remove.Visible = true;
                            if (ParagonInfo.MagicalResistance == 0)
                                Attribute3Remove.Visible = false;
                            else
                                Attribute3Remove.Visible = true;
                            if (ParagonInfo.PoisonResistance == 0)
                                Attribute4Remove.Visible = false;
                            else
                                Attribute4Remove.Visible = true;
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Only hides the window; the working copy, State and ChangeHappend are left as they are.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }
        /// <summary>
        /// Fills a brand-new ParagonInfo from info, so edits in the dialog never change the
        /// caller's object until SaveParagon copies them out. The dialog is made visible before the
        /// refresh, and the tab that was last selected stays selected.
        /// </summary>
        public void Show(ParagonInfo info)
        {
            ParagonInfo = new ParagonInfo();
            PropertyMap(info, ParagonInfo);
            Visible = true;
            RefreshInterface();
        }

        /// <summary>
        /// The parameter has the same name as the field, hence this.State. The background is
        /// updated before RefreshInterface so the tab images and rows change together.
        /// </summary>
        public void changeState(ParagonState State)
        {
            this.State = State;
            Update();
            RefreshInterface();
        }

        /// <summary>
        /// Backgrounds sit at image 18 plus the State value, so each tree has its own consecutive
        /// image in the PLE library.
        /// </summary>
        public void Update()
        {
            Index = 18 + (int)State;
        }

        /// <summary>
        /// Copies public fields, not properties, from source to destination wherever a field with
        /// the same name exists. Fields that exist only on one side, or whose value the destination
        /// field cannot accept, are left as they are. The new() constraints are not used inside the
        /// method.
        /// </summary>
        private void PropertyMap<S, D>(S source, D destination) where S : class, new() where D : class, new()
        {
            // Uses the runtime type of each object rather than S and D, so fields declared on a
            // derived type are included.
            var sourceProperties = source.GetType()
                .GetFields().ToList();
            var destinationProperties = destination.GetType()
                .GetFields().ToList();

            foreach (var sourceProperty in sourceProperties)
            {
                // Matches by exact, case-sensitive name through a linear search, which is enough
                // for the few fields involved.
                var destinationProperty = destinationProperties.Find(item => item.Name == sourceProperty.Name);
                if (destinationProperty == null)
                {
                    //destination object does not have a property matched.
                    continue;
                }
                // SetValue throws ArgumentException when the source value cannot be assigned to
                // the destination field's type; catching it skips only that field, and the loop
                // continues with the rest.
                try
                {
                    //Direct assign property if same datatype else just skip it or write a custom IF
                    destinationProperty.SetValue(destination, sourceProperty.GetValue(source));
                }
                catch (ArgumentException)
                {
                    //I have skipped the non matching property types. Used only when properties been added/removed in any object.                        
                }
            }
        }

    }
}
