/*
 * Builds the clickable list of instances for one category, chosen by the IsGoldEntry, IsPvP or PVE
 * flags, and keeps it in step with the instance finder dialog. Each time the list is shown,
 * DisplayQuests disposes the old rows and creates one InstanceRow per matching instance. It then
 * sets the finder's difficulty controls and selects the first entry in both dialogs. Clicking a
 * row hands its instance to the finder dialog and moves this list's highlight. InstanceRow draws
 * one entry with an icon picked by instance type, a level requirement and the name, and refreshes
 * itself before every draw.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
	public sealed class InstanceListDialog : MirImageControl
	{
        private MirButton _closeButton;

		public bool IsPvP;
		public bool IsPVE;
		public bool IsGoldEntry;
		public MapInstanceItem SelectedMapInstance;
		public InstanceMessage Message;

        public List<InstanceRow> Rows = new List<InstanceRow>();

		private List<MapInstanceItem> Instances = new List<MapInstanceItem>();

		public InstanceListDialog()
		{
			Index = 276;
			Library = Libraries.Prguse3;
			Movable = true;
			Sort = true;

			// Placed horizontally at half the screen width minus 320, 60 pixels from the top.
			Location = new Point(Settings.ScreenWidth / 2 - 300 - 20, 60);

            _closeButton = new MirButton
			{
				Index = 121,
				HoverIndex = 122,
				PressedIndex = 123,
				Library = Libraries.Prguse3,
				Parent = this,
				Location = new Point(342, 19),
				Sound = SoundList.ButtonA
			};

			_closeButton.Click += (sender, e) => Hide();
		}
		
		/// <summary>
		/// Defaults the selection to the first row when none is set, then highlights every row
		/// holding the selected instance and redraws it.
		/// </summary>
		public void UpdateRows()
		{
			if (SelectedMapInstance == null)
			{
				if (Rows.Count == 0 || Rows[0] == null) return;

				SelectedMapInstance = Rows[0].MapInstance;
			}

			for (int i = 0; i < Rows.Count; i++)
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
		/// Rebuilds the list for the current category flags and pushes the first instance to the
		/// finder dialog.
		/// </summary>
		public void DisplayQuests()
		{
			// Old rows are disposed first, so repeated calls do not stack duplicate rows.
			ClearLog();

			var instancefinder = GameScene.Scene.InstanceFinderDialog;

			// IsGoldEntry is checked before IsPvP, and PVE is the fallback when neither is set.
			// Difficulty choices are shown only for the PVE category.
			if (IsGoldEntry)
            {
                Instances = GameScene.MapInstances.Where(o => o.InstanceType == (int)InstanceType.MoneyEntry).OrderBy(o => o.RequiredLevel).ToList();
				instancefinder._difHeroic.Visible = false;
				instancefinder._difInsane.Visible = false;
				instancefinder._difNormal.Visible = false;
			}
			else if (IsPvP)
			{
				Instances = GameScene.MapInstances.Where(o => o.InstanceType == (int)InstanceType.PVPGrid || o.InstanceType == (int)InstanceType.PVPGridTimer || o.InstanceType == (int)InstanceType.PVPLMS).OrderBy(i => i.RequiredLevel).ToList();
				instancefinder._difHeroic.Visible = false;
				instancefinder._difInsane.Visible = false;
				instancefinder._difNormal.Visible = false;
			}
            else
            {
                Instances = GameScene.MapInstances.Where(o => o.InstanceType == (int)InstanceType.PVE || o.InstanceType == (int)InstanceType.TimedPVE || o.InstanceType == (int)InstanceType.SoloArena).OrderBy(o => o.RequiredLevel).ToList();
				instancefinder._difHeroic.Visible = true;
				instancefinder._difInsane.Visible = true;
				instancefinder._difNormal.Visible = true;


			}

			for (int i = 0; i < Instances.Count; i++)
			{
				// One row per instance with no paging. Rows start at y 65 and step 19 pixels, so
				// the third row sits at y 103.
				var row = new InstanceRow
				{
					MapInstance = Instances[i],
					Location = new Point(43, 65 + i * 19),
					Parent = this
				};
				Rows.Add(row);

                // Sends the clicked instance to the finder dialog and shows it. The local
                // highlight changes only when a different instance is picked.
                row.Click += (o, e) =>
                {
                    InstanceRow clickedRow = (InstanceRow)o;

                    GameScene.Scene.InstanceFinderDialog.UpdateSelected(clickedRow.MapInstance);
					GameScene.Scene.InstanceFinderDialog.RefreshInterface();
					GameScene.Scene.InstanceFinderDialog.Show();

					if (row.MapInstance != SelectedMapInstance)
					{
						SelectedMapInstance = row.MapInstance;
						UpdateRows();
					}
                };
            }

			// Auto-selects the first, lowest-level instance. The finder dialog is placed 350
			// pixels right and 5 down from this list.
			if (Instances.Any())
			{
				var map = Instances.FirstOrDefault();
				SelectedMapInstance = map;
				GameScene.Scene.InstanceFinderDialog.UpdateSelected(map);
				GameScene.Scene.InstanceFinderDialog.RefreshInterface();
				GameScene.Scene.InstanceFinderDialog.Location = new Point(Location.X + 350, Location.Y + 5);
				GameScene.Scene.InstanceFinderDialog.Show();
			}

			UpdateRows();
		}
		/// <summary>
		/// Disposes every row control before emptying the list.
		/// </summary>
		public void ClearLog()
		{
			foreach (var row in Rows)
			{
				row.Dispose();
			}
			Rows.Clear();
		}

		/// <summary>
		/// Rebuilds the list only on the hidden-to-visible change.
		/// </summary>
		public void Show()
		{
			if (Visible) return;
			Visible = true;

			DisplayQuests();
		}
		public void Hide()
		{
			if (!Visible) return;
			Visible = false;
		}

		public void Toggle()
		{
			if (!Visible) Show();
			else Hide();
		}

        /// <summary>
        /// Clears the cached instances and disposes the rows after the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

			Instances.Clear();
			ClearLog();
        }
	}

    /// <summary>
    /// One 180 by 17 pixel list entry bound to a MapInstanceItem. It shows a type icon, a level
    /// label, the instance name and a highlight image.
    /// </summary>
    public sealed class InstanceRow : MirControl
	{
		public event EventHandler ExpandedChanged;
		private void OnExpandedChanged()
		{
			ExpandedChanged?.Invoke(this, EventArgs.Empty);
		}

        public event EventHandler SelectedInstanceChanged;
		private void OnSelectedQuestChanged(object ob)
		{
			SelectedInstanceChanged?.Invoke(ob, EventArgs.Empty);
		}

		public MapInstanceItem MapInstance;

		public MirLabel NameLabel;
        public MirLabel RequirementLabel;

		public MirImageControl SelectedImage;
		public MirImageControl IconImage;
		public bool Selected = false;

		public InstanceRow()
		{
			Sound = SoundList.ButtonA;
			Size = new Size(180, 17);

			// Refreshes the row before every draw, so changes to MapInstance or Selected appear
			// without an explicit call.
			BeforeDraw += QuestRow_BeforeDraw;

			SelectedImage = new MirImageControl
			{
				Index = 956,
				Library = Libraries.Prguse,
				Location = new Point(25, 1),
				Parent = this,
				Visible = false
			};
			IconImage = new MirImageControl
			{
				Index = 0,
				Library = Libraries.Prguse,
				Location = new Point(3, 0),
				Parent = this,
				Visible = false,
			};
            RequirementLabel = new MirLabel
            {
                Location = new Point(20, 0),
                Size = new Size(178, 17),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 8F)
            };
            NameLabel = new MirLabel
            {
                Location = new Point(60, 0),
                Size = new Size(140, 17),
                DrawFormat = TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                Font = new Font(Settings.FontName, 8F)
            };

            UpdateInterface();
		}

		private void QuestRow_BeforeDraw(object sender, EventArgs e)
		{
			UpdateInterface();
		}

		/// <summary>
		/// Does nothing until MapInstance is set. The icon is picked by instance type, with 981 for
		/// any type not listed. The highlight image mirrors Selected.
		/// </summary>
		public void UpdateInterface()
		{
			if (MapInstance == null) return;

			if (Visible)
			{ 
				// The icon index changes only while the row is visible. The icon itself is always
				// made visible below.
				switch ((InstanceType)MapInstance.InstanceType)
				{
					case InstanceType.PVE:
						IconImage.Index = 1842;
						break;
					case InstanceType.TimedPVE:
						IconImage.Index = 1846;
						break;
					case InstanceType.PVPArena:
					case InstanceType.PVPLMS:
						IconImage.Index = 1840;
						break;
					default:
						IconImage.Index = 981;
						break;
				}
			}
			IconImage.Visible = true;

			NameLabel.Text = MapInstance.Name;
            // A RequiredLevel of 40 reads "Lv 40". Zero or less leaves the label empty.
            RequirementLabel.Text = MapInstance.RequiredLevel > 0 ? "Lv " + MapInstance.RequiredLevel.ToString() : "";

			SelectedImage.Visible = Selected;
		}

        /// <summary>
        /// Drops the row's references after the base control is disposed. UpdateInterface returns
        /// early once MapInstance is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

			MapInstance = null;

			NameLabel = null;
			RequirementLabel = null;

			SelectedImage = null;
			IconImage = null;
			Selected = false;
        }
    }
}
