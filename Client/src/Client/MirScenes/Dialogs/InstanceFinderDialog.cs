/*
 * Dungeon finder window for map instances of types 1, 2 and 7, ordered by required level. Three
 * difficulty buttons swap sprite indices and record the chosen difficulty. The selected
 * MapInstanceItem drives both the InstanceMessage text (through UpdateSelected) and which queue
 * button ReDisplayButtons shows. The solo and party buttons check for a QueueCD debuff, open the
 * queue dialog and send a queue packet with the instance index, user id and difficulty. The cancel
 * button sends a cancel packet. Show calls RefreshInterface, which here only resets the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using C = ClientPackets;
using S = ServerPackets;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public class InstanceFinderDialog : MirImageControl
    {
        public static MirItemCell SelectedCell;

        public MapInstanceItem SelectedMapInstance;

        MirLabel _availableInstancesLabel;

        public InstanceMessage Message;

        readonly MirButton _soloQueueButton, _partyQueueButton, _cancelQueueButton;

        public MirButton _difNormal, _difHeroic, _difInsane;

        /// <summary>
        /// Rebuilt from GameScene.MapInstances on every read, so each access returns a new list
        /// built from the current data.
        /// </summary>
        public List<MapInstanceItem> Instances
        {
            get
            {
                return GameScene.MapInstances.Where(o => o.InstanceType == 1 || o.InstanceType == 2 || o.InstanceType == 7).OrderBy(o => o.RequiredLevel).ToList();
            }
        }
        public int SelectedIndex = 0;
        public int StartIndex = 0;

        public MirLabel[] OutputLines = new MirLabel[10];
        /// <summary>
        /// Five row slots, where null means empty; FindSelectedIndex and UpdateRows skip null
        /// entries.
        /// </summary>
        public InstanceRow[] Rows = new InstanceRow[5];

        /// <summary>
        /// Starts at Normal, which matches the initial sprite indices given to the three difficulty
        /// buttons below.
        /// </summary>
        private InstanceDifficulty _selectedDifficulity = InstanceDifficulty.Normal;

        public InstanceFinderDialog()
        {
            Index = 52;
            Library = Libraries.PLE;

            Movable = true;
            Sort = true;

            // Places the dialog at the top of the screen, 47 pixels right of the NPC dialog's
            // width, so GameScene.Scene.NPCDialog must exist before this constructor runs.
            Location = new Point(GameScene.Scene.NPCDialog.Size.Width + 47, 0);

            _availableInstancesLabel = new MirLabel
            {
                Font = new Font(Settings.FontName, 8F),
                Parent = this,
                AutoSize = true,
                Location = new Point(30, 15),
                Visible = false,
                Text = "Dungeon Finder",
            };

            // The scroll and back buttons are created hidden and are only handed to Message.
            MirButton upButton = new MirButton
            {
                Index = 300,
                HoverIndex = 301,
                PressedIndex = 302,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(16, 14),
                Location = new Point(440, 30),
                Sound = SoundList.ButtonA,
                Visible = false
            };

            MirButton downButton = new MirButton
            {
                Index = 303,
                HoverIndex = 304,
                Library = Libraries.Prguse3,
                PressedIndex = 305,
                Parent = this,
                Size = new Size(16, 14),
                Location = new Point(440, 320),
                Sound = SoundList.ButtonA,
                Visible = false
            };

            MirButton backButton = new MirButton
            {
                Index = 306,
                HoverIndex = 307,
                PressedIndex = 307,
                Library = Libraries.Prguse3,
                Location = new Point(450, 350),
                Parent = this,
                Movable = true,
                Sound = SoundList.None,
                Visible = false,
            };

            Message = new InstanceMessage(upButton, downButton, backButton, 14, false)
            {
                Font = new Font(Settings.FontName, 8F),
                Parent = this,
                Size = new Size(280, 250),
                Location = new Point(25, 30),
                PosMinY = 163,
                PosMaxY = 340,
            };

            _difNormal = new MirButton
            {
                Index = 44,
                HoverIndex = 44,
                PressedIndex = 44,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(140, 350),
                Sound = SoundList.ButtonA
            };
            _difHeroic = new MirButton
            {
                Index = 40,
                HoverIndex = 40,
                PressedIndex = 40,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(220, 350),
                Sound = SoundList.ButtonA
            };
            _difInsane = new MirButton
            {
                Index = 43,
                HoverIndex = 43,
                PressedIndex = 43,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(300, 350),
                Sound = SoundList.ButtonA
            };

            // Each difficulty button has one sprite index while chosen and another otherwise:
            // Normal 44 or 46, Heroic 38 or 40, Insane 41 or 43. Each click sets all three buttons
            // so exactly one shows its chosen image. Index, HoverIndex and PressedIndex are set
            // together so hovering or pressing does not change the image.
            _difNormal.Click += (o, e) =>
            {
                _difInsane.Index = 43;
                _difInsane.HoverIndex = 43;
                _difInsane.PressedIndex = 43;
                _difHeroic.Index = 40;
                _difHeroic.HoverIndex = 40;
                _difHeroic.PressedIndex = 40;
                _difNormal.Index = 44;
                _difNormal.HoverIndex = 44;
                _difNormal.PressedIndex = 44;
                _selectedDifficulity = InstanceDifficulty.Normal;
            };

            _difHeroic.Click += (o, e) =>
            {
                _difNormal.Index = 46;
                _difNormal.HoverIndex = 46;
                _difNormal.PressedIndex = 46;
                _difInsane.Index = 43;
                _difInsane.HoverIndex = 43;
                _difInsane.PressedIndex = 43;
                _difHeroic.Index = 38;
                _difHeroic.HoverIndex = 38;
                _difHeroic.PressedIndex = 38;
                _selectedDifficulity = InstanceDifficulty.Heroic;
            };

            _difInsane.Click += (o, e) =>
            {
                _difHeroic.Index = 40;
                _difHeroic.HoverIndex = 40;
                _difHeroic.PressedIndex = 40;
                _difNormal.Index = 46;
                _difNormal.HoverIndex = 46;
                _difNormal.PressedIndex = 46;
                _difInsane.Index = 41;
                _difInsane.HoverIndex = 41;
                _difInsane.PressedIndex = 41;
                _selectedDifficulity = InstanceDifficulty.Insane;
            };

            // Cancel, solo and party share the point (20, 350); ReDisplayButtons decides which of
            // them shows.
            _cancelQueueButton = new MirButton
            {
                Index = 31,
                HoverIndex = 31,
                PressedIndex = 30,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(20, 350),
                Sound = SoundList.ButtonA
            };
            _soloQueueButton = new MirButton
            {
                Index = 50,
                HoverIndex = 50,
                PressedIndex = 49,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(20, 350),
                Sound = SoundList.ButtonA
            };

            _cancelQueueButton.Click += (sender, e) =>
            {
                Network.Enqueue(new C.CancelPlayerQueue
                {
                    PlayerIndex = GameScene.User.Id,
                });
            };

            _soloQueueButton.Click += (sender, e) =>
            {
                // A QueueCD debuff blocks queueing. The message divides Expire minus CMain.Time by
                // 1000 to report the remaining seconds. FirstOrDefault cannot return null here
                // because Any has just found a match.
                if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
                {
                    Buff cd = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
                    GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {(cd.Expire - CMain.Time) / 1000} seconds.", OutputMessageType.Error);
                    return;
                }

                GameScene.Scene.QueueDialog.Show();

                // SelectedMapInstance is dereferenced here; ReDisplayButtons only makes this
                // button visible while a selection exists.
                Network.Enqueue(new C.SoloQueueInstance
                {
                    MapInstanceIndex = SelectedMapInstance.Index,
                    PlayerIndex = GameScene.User.Id,
                    InstanceDifficulity = (byte)_selectedDifficulity,
                });

                // After the packet is queued, both the instance list dialog and this dialog close.
                GameScene.Scene.InstanceListDialog.Hide();
                Hide();
            };

            _partyQueueButton = new MirButton
            {
                Index = 37,
                HoverIndex = 37,
                PressedIndex = 35,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(20, 350),
                Sound = SoundList.ButtonA,
                Visible = false
            };

            // Same cooldown check and packet fields as the solo button, but it sends
            // GroupQueueInstance and closes the dialogs before the packet is queued.
            _partyQueueButton.Click += (sender, e) =>
            {
                if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
                {
                    Buff cd = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
                    GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {(cd.Expire - CMain.Time) / 1000} seconds.", OutputMessageType.Error);
                    return;
                }

                GameScene.Scene.QueueDialog.Show();
                GameScene.Scene.InstanceListDialog.Hide();
                Hide();

                Network.Enqueue(new C.GroupQueueInstance
                {
                    MapInstanceIndex = SelectedMapInstance.Index,
                    PlayerIndex = GameScene.User.Id,
                    InstanceDifficulity = (byte)_selectedDifficulity,
                });
            };

            MirButton closeButton = new MirButton
            {
                Index = 121,
                HoverIndex = 122,
                PressedIndex = 123,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(435, 6),
                Sound = SoundList.ButtonA
            };
            closeButton.Click += (o, e) => Hide();
        }

        public void Show()
        {
            // Opening an already visible dialog does nothing, so the buttons are only reset when
            // the dialog actually opens.
            if (Visible) return;

            Visible = true;
            RefreshInterface();

        }

        public void Hide()
        {
            if (!Visible)
                return;

            Visible = false;
            // Also hides the scene's InstanceFinderDialog; if that is this same object, Visible is
            // already false and the nested call returns at once.
            GameScene.Scene.InstanceFinderDialog.Hide();
        }

        /// <summary>
        /// Returns the Rows slot whose MapInstance is the selection, or 0 when nothing is selected
        /// or no row matches. The loop never breaks, so if two slots matched, the later one would
        /// be returned.
        /// </summary>
        public int FindSelectedIndex()
        {
            int index = 0;
            if (SelectedMapInstance != null)
            {
                for (int i = 0; i < Rows.Length; i++)
                {
                    if (Rows[i] == null) continue;
                    if (SelectedMapInstance != Rows[i].MapInstance) continue;

                    index = i;
                }
            }
            return index;
        }

        public void RefreshInterface()
        {
            ReDisplayButtons();
        }

        /// <summary>
        /// Sets the selection and its description only; row highlights and queue buttons change
        /// when UpdateRows and ReDisplayButtons run.
        /// </summary>
        public void UpdateSelected(MapInstanceItem item)
        {
            SelectedMapInstance = item;
            Message.UpdateText(SelectedMapInstance);
        }

        /// <summary>
        /// Clears every row's highlight, marks the row whose MapInstance equals the selection, and
        /// has each non-null row redraw its state.
        /// </summary>
        public void UpdateRows()
        {
            for (int i = 0; i < Rows.Length; i++)
            {
                if (Rows[i] == null) continue;
                Rows[i].Selected = false;
                if (Rows[i].MapInstance == SelectedMapInstance)
                {
                    Rows[i].Selected = true;
                }

                Rows[i].UpdateInterface();
            }
        }

        /// <summary>
        /// Solo and party are hidden first. With a selection, exactly one of the three buttons ends
        /// up visible. Cancel shows while the user is in a queue; otherwise party shows when the
        /// group list has more than one member, and solo when it has one or none. Without a
        /// selection, the cancel button keeps its previous state.
        /// </summary>
        public void ReDisplayButtons()
        {
            _soloQueueButton.Visible = false;
            _partyQueueButton.Visible = false;
            if (SelectedMapInstance != null)
            {
                if (GameScene.User.InQueue)
                {
                    _cancelQueueButton.Enabled = true;
                    _cancelQueueButton.Visible = true;
                    _soloQueueButton.Visible = false;
                    _partyQueueButton.Visible = false;
                }
                else
                {
                    _cancelQueueButton.Enabled = false;
                    _cancelQueueButton.Visible = false;
                    if (GroupDialog.GroupList.Count > 1)
                    {
                        _partyQueueButton.Visible = true;
                        _soloQueueButton.Visible = false;
                    }
                    else
                    {
                        _soloQueueButton.Visible = true;
                        _partyQueueButton.Visible = false;
                    }
                }
            }
        }
    }
}
