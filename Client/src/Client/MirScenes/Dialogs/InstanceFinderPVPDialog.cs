/*
 * PvP instance finder for map instances of types 3, 4 and 5, ordered by required level and shown
 * five at a time in InstanceRow slots. RefreshInterface clamps the scroll offset StartIndex,
 * disposes and rebuilds the rows, and ties the selection to the slot number SelectedIndex. The
 * page up and down buttons move the selection by changing either SelectedIndex or StartIndex. Row
 * clicks, UpdateRows and ReDisplayButtons keep the selection, the InstanceMessage text, the row
 * highlights and the visible queue button in step. The queue buttons check for a QueueCD debuff,
 * open the queue dialog and send solo, group or cancel packets.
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
    public class InstanceFinderPVPDialog : MirImageControl
    {
        public static MirItemCell SelectedCell;

        public MapInstanceItem SelectedMapInstance;

        MirLabel _availableInstancesLabel;

        public InstanceMessage Message;

        readonly MirButton _soloQueueButton, _partyQueueButton, _cancelQueueButton;

        readonly MirButton _difNormal, _difHeroic, _difInsane;

        public List<MapInstanceItem> Instances
        {
            get
            {
                // Rebuilt on each read, so RefreshInterface filters the list again for the count
                // and for every row it fills.
                return GameScene.MapInstances.Where(o => o.InstanceType == 3 || o.InstanceType == 4 || o.InstanceType == 5).OrderBy(i => i.RequiredLevel).ToList();
            }
        }
        /// <summary>
        /// SelectedIndex is the slot (0 to 4) holding the selection; StartIndex is the position in
        /// Instances shown in slot 0.
        /// </summary>
        public int SelectedIndex = 0;
        public int StartIndex = 0;

        public MirLabel[] OutputLines = new MirLabel[10];
        public InstanceRow[] Rows = new InstanceRow[5];

        private InstanceDifficulty _selectedDifficulity = InstanceDifficulty.Normal;


        public InstanceFinderPVPDialog()
        {
            Index = 51;
            Library = Libraries.PLE;

            Movable = true;
            Sort = true;

            Location = new Point(GameScene.Scene.NPCDialog.Size.Width + 47, 0);

            _availableInstancesLabel = new MirLabel
            {
                Font = new Font(Settings.FontName, 8F),
                Parent = this,
                AutoSize = true,
                Location = new Point(30, 15),
                Visible = true,
                Text = "PvP Instance Finder",
            };
            MirButton pageUpButton = new MirButton
            {
                Index = 294,
                HoverIndex = 295,
                PressedIndex = 296,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(365, 49),
                Sound = SoundList.ButtonA
            };
            // With a selection, SelectedIndex is first resynced from the rows. The selection then
            // moves up one slot, or from the top slot the list scrolls back one. StartIndex may
            // reach -1 here; RefreshInterface clamps it to 0, and the instance now in the selected
            // slot becomes the selection.
            pageUpButton.Click += (o, e) =>
            {
                if (SelectedMapInstance != null)
                {
                    SelectedIndex = FindSelectedIndex();

                    if (SelectedIndex > 0)
                        SelectedIndex--;
                    else
                        StartIndex--;
                }
                RefreshInterface();
            };
            MirButton pageDownButton = new MirButton
            {
                Index = 297,
                HoverIndex = 298,
                PressedIndex = 299,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(365, 98),
                Sound = SoundList.ButtonA
            };
            // Mirror of page up: move down a slot, or from the last slot (4) scroll forward one.
            // RefreshInterface clamps StartIndex to Instances.Count minus 5. With 8 instances and
            // StartIndex already 3, it stays 3 and the selection stays on the last instance.
            pageDownButton.Click += (o, e) =>
            {
                if (SelectedMapInstance != null)
                {
                    SelectedIndex = FindSelectedIndex();

                    if (SelectedIndex < Rows.Length - 1)
                        SelectedIndex++;
                    else
                        StartIndex++;
                }

                RefreshInterface();
            };

            MirButton upButton = new MirButton
            {
                Index = 300,
                HoverIndex = 301,
                PressedIndex = 302,
                Library = Libraries.Prguse3,
                Parent = this,
                Size = new Size(16, 14),
                Location = new Point(366, 151),
                Sound = SoundList.ButtonA,
                Visible = true
            };

            MirButton downButton = new MirButton
            {
                Index = 303,
                HoverIndex = 304,
                Library = Libraries.Prguse3,
                PressedIndex = 305,
                Parent = this,
                Size = new Size(16, 14),
                Location = new Point(366, 355),
                Sound = SoundList.ButtonA,
                Visible = true
            };

            MirButton backButton = new MirButton
            {
                Index = 306,
                HoverIndex = 307,
                PressedIndex = 307,
                Library = Libraries.Prguse3,
                Location = new Point(366, 500),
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
                Location = new Point(30, 155),
                PosMinY = 163,
                PosMaxY = 340,
            };

            // Cancel sits at (280, 400) while solo and party share (30, 400); ReDisplayButtons
            // decides which of them shows.
            _cancelQueueButton = new MirButton
            {
                Index = 31,
                HoverIndex = 31,
                PressedIndex = 30,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(280, 400),
                Sound = SoundList.ButtonA
            };
            _soloQueueButton = new MirButton
            {
                Index = 50,
                HoverIndex = 50,
                PressedIndex = 49,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(30, 400),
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
                // A QueueCD debuff blocks queueing. Expire minus CMain.Time is divided by 1000 to
                // report the remaining seconds, and FirstOrDefault returns the debuff that Any
                // just matched.
                if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
                {
                    Buff cd = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
                    GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {(cd.Expire - CMain.Time) / 1000} seconds.", OutputMessageType.Error);
                    return;
                }

                GameScene.Scene.QueueDialog.Show();

                // SelectedMapInstance must be set, and ReDisplayButtons only shows this button
                // when it is; the packet is queued before this dialog hides.
                Network.Enqueue(new C.SoloQueueInstance
                {
                    MapInstanceIndex = SelectedMapInstance.Index,
                    PlayerIndex = GameScene.User.Id,
                    InstanceDifficulity = (byte)_selectedDifficulity,
                });
                Hide();
            };

            _partyQueueButton = new MirButton
            {
                Index = 37,
                HoverIndex = 37,
                PressedIndex = 35,
                Library = Libraries.PLE,
                Parent = this,
                Location = new Point(30, 400),
                Sound = SoundList.ButtonA,
                Visible = false
            };

            // Like the solo button, but it sends GroupQueueInstance and hides the dialog before
            // the packet is queued.
            _partyQueueButton.Click += (sender, e) =>
            {
                if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
                {
                    Buff cd = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
                    GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {(cd.Expire - CMain.Time) / 1000} seconds.", OutputMessageType.Error);
                    return;
                }

                GameScene.Scene.QueueDialog.Show();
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
                Location = new Point(379, 9),
                Sound = SoundList.ButtonA
            };
            closeButton.Click += (o, e) => Hide();
        }

        public void Show()
        {
            if (Visible) return;

            Visible = true;
            RefreshInterface();

        }

        public void Hide()
        {
            if (!Visible)
                return;

            Visible = false;
            // Closing this dialog also hides the scene's InstanceFinderDialog.
            GameScene.Scene.InstanceFinderDialog.Hide();
        }

        /// <summary>
        /// Returns the Rows slot whose MapInstance is the selection, or 0 when nothing is selected
        /// or no row matches; the last matching slot is kept because the loop never breaks.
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
            // maxRows is the largest StartIndex that still fills all five slots; with 8 instances
            // it is 3. With fewer than 5 instances it is negative, and the next check lifts
            // StartIndex to 0. Either way, Instances[i + StartIndex] stays in range for every slot
            // that gets a row.
            int maxRows = Instances.Count - Rows.Length;

            if (StartIndex > maxRows)
                StartIndex = maxRows;
            if (StartIndex < 0)
                StartIndex = 0;

            for (int i = 0; i < Rows.Length; i++)
            {
                // Slots past the end of the list lose their row. If the selection was tracked in
                // such a slot, it is dropped and UpdateRows later falls back to slot 0. With 3
                // instances and SelectedIndex 3, for example, slot 3 clears the selection.
                if (i >= Instances.Count)
                {
                    Rows[i]?.Dispose();
                    Rows[i] = null;
                    if (SelectedIndex == i) SelectedMapInstance = null;
                    continue;
                }
                
                // Every existing row is disposed and replaced, so each refresh attaches a new
                // click handler to a new row.
                Rows[i]?.Dispose();

                // Slot i shows Instances[i + StartIndex], 19 pixels below the previous slot; slot
                // 2 sits at y 103.
                Rows[i] = new InstanceRow
                {
                    MapInstance = Instances[i + StartIndex],
                    Location = new Point(43, 65 + (i * 19)),
                    Parent = this
                };

                // A click on the already selected row is ignored. Otherwise the selection, its
                // slot, the description, the highlights and the buttons are all updated.
                Rows[i].Click += (o, e) =>
                {
                    InstanceRow r = (InstanceRow)o;

                    if (r.MapInstance == SelectedMapInstance) return;

                    SelectedMapInstance = r.MapInstance;
                    SelectedIndex = FindSelectedIndex();
                    Message.UpdateText(SelectedMapInstance);
                    UpdateRows();
                    ReDisplayButtons();
                };

                // With a selection, the row now in slot SelectedIndex becomes the selection, which
                // is how scrolling carries the selection along. After StartIndex goes from 0 to 1
                // with SelectedIndex 4, the selection becomes Instances[5].
                if (SelectedMapInstance is null) continue;

                if (SelectedIndex != i) continue;

                SelectedMapInstance = Rows[i].MapInstance;
                Message.UpdateText(SelectedMapInstance);
                Message.UpdateText(SelectedMapInstance);
            }

            // Runs after the loop so that highlights and the default selection see the complete
            // new set of rows.
            UpdateRows();
            ReDisplayButtons();
        }

        public void UpdateRows()
        {
            // With nothing selected, the first row becomes the selection; with no rows at all
            // there is nothing to highlight and the method returns.
            if (SelectedMapInstance == null)
            {
                if (Rows[0] == null) return;
                SelectedMapInstance = Rows[0].MapInstance;
                Message.UpdateText(SelectedMapInstance);
            }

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
        /// Solo and party are hidden first. With a selection, exactly one of cancel, party or solo
        /// shows, chosen by queue state and by whether the group list has more than one member.
        /// Without a selection, cancel keeps its previous state.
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
