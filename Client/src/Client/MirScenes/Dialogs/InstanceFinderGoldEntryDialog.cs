/*
 * Shows the gold-entry map instances as a five-row window that scrolls over the full list, keeps
 * one instance selected, shows its details in the message panel, and sends solo, party or cancel
 * queue requests to the server. Scrolling and clicks change StartIndex, SelectedIndex and
 * SelectedMapInstance. RefreshInterface then rebuilds the visible rows from those values.
 * UpdateRows marks the highlighted row and ReDisplayButtons picks which queue button appears.
 * Closing this panel also closes the instance finder dialog.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
	public class InstanceFinderGoldEntryDialog : MirImageControl
    {
        public static MirItemCell SelectedCell;
		public MapInstanceItem SelectedMapInstance;
		private MirLabel _availableInstancesLabel;
		public InstanceMessage Message;
		private readonly MirButton _soloQueueButton;
		private readonly MirButton _partyQueueButton;
		private readonly MirButton _cancelQueueButton;

		/// <summary>
		/// Built again from GameScene.MapInstances on every access, so each read filters and sorts
		/// anew. Newly arrived instances appear on the next refresh without any extra bookkeeping.
		/// </summary>
		public List<MapInstanceItem> Instances => GameScene.MapInstances.Where(o => o.InstanceType == (int)InstanceType.MoneyEntry).OrderBy(i => i.RequiredLevel).ToList();
		public int SelectedIndex = 0;
		public int StartIndex = 0;

        public MirLabel[] OutputLines = new MirLabel[10];

        public InstanceRow[] Rows = new InstanceRow[5];

        private InstanceDifficulty _selectedDifficulity = InstanceDifficulty.Normal;

        public InstanceFinderGoldEntryDialog()
        {
            Index = 51;
            Library = Libraries.PLE;
            Movable = true;
            Sort = true;

            // Placed at the top of the screen, 47 pixels to the right of the NPC dialog's width.
            Location = new Point(GameScene.Scene.NPCDialog.Size.Width + 47, 0);

			#region Instances List Window
			_availableInstancesLabel = new MirLabel
			{
				Font = new Font(Settings.FontName, 8F),
				Parent = this,
				AutoSize = true,
				Location = new Point(30, 15),
				Visible = true,
				Text = "Gold Entry Instances",
			};

			var upArrow = new MirButton
			{
				Index = 294,
				HoverIndex = 295,
				PressedIndex = 296,
				Library = Libraries.Prguse3,
				Parent = this,
				Location = new Point(365, 49),
				Sound = SoundList.ButtonA,
			};
			// Moves the highlight up one slot. When it is already on slot 0, the window scrolls
			// instead by lowering StartIndex. RefreshInterface clamps StartIndex at 0 and selects
			// whatever now sits in the highlighted slot.
			upArrow.Click += (o, e) =>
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

			var downArrow = new MirButton
			{
				Index = 297,
				HoverIndex = 298,
				PressedIndex = 299,
				Library = Libraries.Prguse3,
				Parent = this,
				Location = new Point(365, 98),
				Sound = SoundList.ButtonA,
			};

			// Moves the highlight down until the last slot (4 with five rows), then scrolls by
			// raising StartIndex. RefreshInterface caps it at Instances.Count minus the row count.
			downArrow.Click += (o, e) =>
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

			var upButton = new MirButton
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

			var downButton = new MirButton
			{
				Index = 303,
				HoverIndex = 304,
				Library = Libraries.Prguse3,
				PressedIndex = 305,
				Parent = this,
				Size = new Size(16, 14),
				Location = new Point(366, 355),
				Sound = SoundList.ButtonA,
				Visible = true,
			};

			var sliderButton = new MirButton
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
			// Detail panel for the selected instance, scrolled by the up and down buttons. The
			// slider starts hidden.
			Message = new InstanceMessage(upButton, downButton, sliderButton, 14, false)
			{
				Font = new Font(Settings.FontName, 8F),
                Parent = this,
                Size = new Size(280, 250),
                Location = new Point(30, 155),
                PosMinY = 163,
                PosMaxY = 340,
            };

			_cancelQueueButton = new MirButton
			{
				Index = 31,
				HoverIndex = 31,
				PressedIndex = 30,
				Library = Libraries.PLE,
				Parent = this,
				Location = new Point(280, 400),
				Sound = SoundList.ButtonA,
			};

			// Solo and party buttons share one position. ReDisplayButtons makes at most one of
			// them visible.
			_soloQueueButton = new MirButton
			{
				Index = 50,
				HoverIndex = 50,
				PressedIndex = 49,
				Library = Libraries.PLE,
				Parent = this,
				Location = new Point(30, 400),
				Sound = SoundList.ButtonA,
			};

			// Only sends the cancel request. The button state changes later, when ReDisplayButtons
			// runs again and sees GameScene.User.InQueue.
			_cancelQueueButton.Click += (o, e) =>
			{
				Network.Enqueue(new CancelPlayerQueue { PlayerIndex = GameScene.User.Id });
			};

			_soloQueueButton.Click += (o, e) =>
			{
				// While a QueueCD debuff is active, joining is refused and the remaining time is
				// shown in whole seconds. For example, Expire 12,500 ms after CMain.Time gives
				// 12500 / 1000 = 12 seconds by integer division.
				if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
				{
					var buff = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
					long duration = buff.Expire - CMain.Time;
					GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {duration / 1000} seconds.", OutputMessageType.Error);
				}
				else
				{
					GameScene.Scene.QueueDialog.Show();
					// ReDisplayButtons shows this button only when SelectedMapInstance is set,
					// which this dereference relies on.
					Network.Enqueue(new SoloQueueInstance { MapInstanceIndex = SelectedMapInstance.Index, PlayerIndex = GameScene.User.Id, InstanceDifficulity = (byte)_selectedDifficulity});
					Hide();
				}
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
				Visible = false,
			};

			_partyQueueButton.Click += (o, e) =>
			{
				if (GameScene.Scene.Debuffs.Any(h => h.Type == BuffType.QueueCD))
				{
					var buff = GameScene.Scene.Debuffs.FirstOrDefault(h => h.Type == BuffType.QueueCD);
					long duration = buff.Expire - CMain.Time;
					GameScene.Scene.OutputMessage($"You cannot use the instance finder queue system for another {duration/1000} seconds.", OutputMessageType.Error);
				}
				else
				{
					GameScene.Scene.QueueDialog.Show();
					Hide();
					// The request matches the solo one but uses a GroupQueueInstance packet. The
					// panel is hidden before sending.
					Network.Enqueue(new GroupQueueInstance { MapInstanceIndex = SelectedMapInstance.Index, PlayerIndex = GameScene.User.Id, InstanceDifficulity = (byte)_selectedDifficulity});
				}
			};

			var closeButton = new MirButton
			{
				Index = 121,
				HoverIndex = 122,
				PressedIndex = 123,
				Library = Libraries.Prguse3,
				Parent = this,
				Location = new Point(379, 9),
				Sound = SoundList.ButtonA
			};

			closeButton.Click += (sender, e) => Hide();

            #endregion
		}

		/// <summary>
		/// Refreshes only on the hidden-to-visible change, so repeated Show calls do not rebuild
		/// the rows.
		/// </summary>
		public void Show()
		{
			if (Visible) return;
			Visible = true;

			RefreshInterface();
		}
		/// <summary>
		/// Also hides the instance finder dialog, so both panels close together.
		/// </summary>
		public void Hide()
		{
			if (!Visible) return;
			Visible = false;

			GameScene.Scene.InstanceFinderDialog.Hide();
		}

		/// <summary>
		/// Returns the row slot (0 to 4) that holds SelectedMapInstance. It returns 0 when nothing
		/// is selected or the instance is not on screen.
		/// </summary>
		public int FindSelectedIndex()
		{
			var selectedIndex = 0;
			if (SelectedMapInstance != null)
			{
				for (var i = 0; i < Rows.Length; i++)
				{
					if (Rows[i] == null) continue;
					if (SelectedMapInstance != Rows[i].MapInstance) continue;
					selectedIndex = i;
				}
			}

			return selectedIndex;
		}

		/// <summary>
		/// Clamps StartIndex to 0..Count-Rows.Length. The upper bound is applied first so that a
		/// negative max (fewer than five instances) still ends at 0. For example, 8 instances give
		/// max 3, so StartIndex 5 becomes 3.
		/// </summary>
		public void RefreshInterface()
		{
			int max = Instances.Count - Rows.Length;

			if (StartIndex > max)
				StartIndex = max;
			if (StartIndex < 0)
				StartIndex = 0;

			for (var i = 0; i < Rows.Length; i++)
			{
				// With fewer instances than slots, the remaining slots are cleared.
				if (i >= Instances.Count)
				{
					Rows[i]?.Dispose();
					Rows[i] = null;
					if (SelectedIndex == i) SelectedMapInstance = null;
					continue;
				}

				// The old row is disposed before being replaced, so rebuilding does not stack
				// controls.
				Rows[i]?.Dispose();
				Rows[i] = new InstanceRow
				{
					MapInstance = Instances[i + StartIndex],
					Location = new Point(23, 50 + i * 19),
					Parent = this
				};

				// Clicking the row that is already selected does nothing. Any other row becomes
				// the selection, and the details, highlights and buttons update.
				Rows[i].Click += (o, e) =>
				{
					InstanceRow row = (InstanceRow)o;

					if (row.MapInstance == SelectedMapInstance) return;

					SelectedMapInstance = row.MapInstance;
					SelectedIndex = FindSelectedIndex();
					Message.UpdateText(SelectedMapInstance);
					UpdateRows();
                    ReDisplayButtons();
				};


				// The selection follows the slot, not the instance. If SelectedIndex is 0 and
				// StartIndex drops from 2 to 1, slot 0 now shows sorted entry 1, and that entry
				// becomes selected.
				if (SelectedMapInstance != null)
				{
					if (SelectedIndex == i)
					{
						SelectedMapInstance = Rows[i].MapInstance;
						Message.UpdateText(SelectedMapInstance);
						Message.UpdateText(SelectedMapInstance);
					}
				}
			}

			UpdateRows();
            ReDisplayButtons();
		}

		/// <summary>
		/// When nothing is selected, defaults to the first visible row and loads its details. It
		/// returns early only if no row exists yet. It then highlights matching rows and redraws
		/// each one.
		/// </summary>
		public void UpdateRows()
		{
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
		/// Solo and party start hidden and stay hidden without a selection. With a selection, being
		/// in a queue shows only Cancel. Otherwise a group of more than one member shows Party and
		/// anyone else gets Solo.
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
