/*
 * A movable map dialog that moves between a world map, town or region frames and cave frames of
 * the MiniMap library by changing its image Index and showing only the labels that belong to the
 * current frame. The static Towns, Regions and Caves tables drive label creation, and each label
 * list is built in table order, so entry i of a list always pairs with entry i of its table. Label
 * clicks call ShowTownMap or ShowCaveMap, which record the view mode and back target that
 * OnBackButtonClick later reads. A static layout edit mode, toggled by chat commands, makes labels
 * and cave mob slots draggable and prints their new coordinates to system chat. Opening a cave
 * builds preview slots from CaveGuideData, and they are disposed whenever another view is shown.
 */
using Client.CaveGuide;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirScenes;
using Client.MirSounds;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class BuffSystem : MirImageControl
    {
        /// <summary>
        /// Image index of the world map frame, used at construction and by ShowWorldMap, and echoed
        /// in the dump header.
        /// </summary>
        private const int MainWorldMapIndex = 1401;

        public MirButton CloseButton;

        private MirButton _backButton;
        /// <summary>
        /// The three label lists run parallel to Towns, Regions and Caves, and are read by index
        /// alongside those tables.
        /// </summary>
        private readonly List<MirLabel> _townLabels = new List<MirLabel>();
        private readonly List<MirLabel> _regionLabels = new List<MirLabel>();
        private readonly List<MirLabel> _caveLabels = new List<MirLabel>();
        /// <summary>
        /// Preview slots for the open cave only, rebuilt each time a cave opens and emptied by
        /// ClearCaveMobSlots.
        /// </summary>
        private readonly List<CaveMobPreviewSlot> _caveMobSlots = new List<CaveMobPreviewSlot>();
        /// <summary>
        /// Frame of the last town or region opened; Back from a cave returns to it.
        /// </summary>
        private int _currentTownMapIndex;
        /// <summary>
        /// Where Back goes from a town view; 0 means the world map. Opening the TheArctic region
        /// (1535) from Ashfall stores 1536 here.
        /// </summary>
        private int _townBackMapIndex;
        /// <summary>
        /// Set from the Caves table when a cave opens and cleared when a town opens;
        /// DumpLayoutPositions needs it non-empty to list mobs.
        /// </summary>
        private string _currentCaveName;
        private ViewMode _viewMode = ViewMode.World;

        /// <summary>When true (toggled by /layoutmap in client chat), map labels and mob boxes can be dragged.</summary>
        public static bool LayoutEditModeEnabled { get; private set; }

        /// <summary>
        /// Returns true only for the three exact layout commands, matched case-insensitively after
        /// trimming, so the caller can treat the message as handled. Null, blank or any other text
        /// returns false, and extra inner spaces do not match.
        /// </summary>
        public static bool TryConsumeClientChatCommand(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
                return false;

            var text = message.Trim();

            if (string.Equals(text, "/layoutmap", StringComparison.OrdinalIgnoreCase))
            {
                // The flag is static, so the toggle reaches every instance. The dialog also syncs
                // in its constructor and in Show, so a dialog created later still picks it up.
                LayoutEditModeEnabled = !LayoutEditModeEnabled;
                GameScene.Scene?.BuffSystem?.SyncLayoutEditMode();
                EmitLayoutChat(LayoutEditModeEnabled
                    ? "[MapLayout] ON: drag labels/mob boxes. Right-click cycles stacked mobs. /layoutmap spread separates overlapping mobs. /layoutmap dump when done."
                    : "[MapLayout] OFF.");
                return true;
            }

            if (string.Equals(text, "/layoutmap dump", StringComparison.OrdinalIgnoreCase))
            {
                // Each command does nothing when no scene or dialog exists yet.
                GameScene.Scene?.BuffSystem?.DumpLayoutPositions();
                return true;
            }

            if (string.Equals(text, "/layoutmap spread", StringComparison.OrdinalIgnoreCase))
            {
                GameScene.Scene?.BuffSystem?.SpreadCaveMobSlots();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds every label up front from the static tables. Region and cave labels start hidden;
        /// town labels take their visibility from the view methods.
        /// </summary>
        public BuffSystem()
        {
            Index = MainWorldMapIndex;
            Library = Libraries.MiniMap;
            Movable = true;
            Location = new Point(382, 63);
            Sort = true;
            // The back button's Y is derived from Size.Height, so it is repositioned on every
            // frame change. The handler is attached after the first Index set, so that set does
            // not fire it.
            IndexChanged += (o, e) => UpdateBackButtonLocation();

            // Labels are added in table order, which keeps list and table indices aligned.
            foreach (TownLink town in Towns)
                _townLabels.Add(CreateTownLabel(town));

            foreach (RegionLink region in Regions)
                _regionLabels.Add(CreateRegionLabel(region));

            foreach (CaveLink cave in Caves)
                _caveLabels.Add(CreateCaveLabel(cave));

            // Stays hidden on the world map. The Location given here is replaced by
            // UpdateBackButtonLocation.
            _backButton = new MirButton
            {
                Index = 1683,
                HoverIndex = 1684,
                PressedIndex = 1685,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(66, 480),
                Visible = false,
                Sound = SoundList.ButtonA
            };
            _backButton.Click += (o, e) => OnBackButtonClick();

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(824, 28),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            // Places the back button now that it exists; earlier calls returned at the null guard.
            UpdateBackButtonLocation();

            // The flag may already be on from a toggle made before this dialog was built.
            if (LayoutEditModeEnabled)
                SyncLayoutEditMode();
        }

        /// <summary>
        /// Value given to ParentDragOverflowPixels on editable controls while layout mode is on,
        /// and replaced with 0 when it is off.
        /// </summary>
        private const int LayoutEditParentDragOverflowPixels = 200;

        /// <summary>
        /// Applies the current flag to every label and to the slots that exist now. New slots start
        /// with default settings, so this must run again after slots are created.
        /// </summary>
        private void SyncLayoutEditMode()
        {
            var enabled = LayoutEditModeEnabled;
            foreach (var townLabel in _townLabels)
            {
                townLabel.Movable = enabled;
                townLabel.Border = enabled;
                townLabel.BorderColour = Color.DodgerBlue;
                townLabel.ParentDragOverflowPixels = enabled ? LayoutEditParentDragOverflowPixels : 0;
            }

            foreach (var regionLabel in _regionLabels)
            {
                regionLabel.Movable = enabled;
                regionLabel.Border = enabled;
                regionLabel.BorderColour = Color.DodgerBlue;
                regionLabel.ParentDragOverflowPixels = enabled ? LayoutEditParentDragOverflowPixels : 0;
            }

            foreach (var caveLabel in _caveLabels)
            {
                caveLabel.Movable = enabled;
                caveLabel.Border = enabled;
                caveLabel.BorderColour = Color.DodgerBlue;
                caveLabel.ParentDragOverflowPixels = enabled ? LayoutEditParentDragOverflowPixels : 0;
            }

            foreach (var slot in _caveMobSlots)
            {
                slot.Movable = enabled;
                slot.Border = enabled;
                slot.BorderColour = Color.DodgerBlue;
                slot.ParentDragOverflowPixels = enabled ? LayoutEditParentDragOverflowPixels : 0;
                // The sprite and the name hit area get opposite NotControl values, and the two
                // swap when the mode changes.
                slot.Sprite.NotControl = !enabled;
                slot.NameHitArea.NotControl = enabled;
            }
        }

        /// <summary>
        /// Text is dropped silently when there is no scene or chat dialog.
        /// </summary>
        private static void EmitLayoutChat(string text)
        {
            if (GameScene.Scene?.ChatDialog != null)
                GameScene.Scene.ChatDialog.ReceiveChat(text, ChatType.System);
        }

        /// <summary>
        /// Right-click cycles stacked slots instead of dragging. A left press raises the slot and
        /// records where it started, and a left release reports only if the slot moved.
        /// </summary>
        private void RegisterCaveMobSlotLayout(CaveMobPreviewSlot slot, Action emit)
        {
            var dragStart = Point.Empty;
            slot.MouseDown += (o, e) =>
            {
                if (!LayoutEditModeEnabled)
                    return;
                if (e.Button == MouseButtons.Right)
                {
                    // Cycling happens on mouse down, and the start point is left untouched so no
                    // report follows.
                    CycleOverlappingMobSlots();
                    return;
                }

                slot.BringToFront();
                dragStart = slot.Location;
            };
            slot.MouseUp += (o, e) =>
            {
                if (!LayoutEditModeEnabled || e.Button != MouseButtons.Left)
                    return;
                if (slot.Location != dragStart)
                    emit();
            };
        }

        /// <summary>In layout mode, right-click cycles through visible mob slots under the cursor.</summary>
        private void CycleOverlappingMobSlots()
        {
            // Only visible slots whose screen rectangle contains the cursor count as stacked.
            var mouse = CMain.MPoint;
            var overlapping = new List<CaveMobPreviewSlot>();
            foreach (var candidate in _caveMobSlots)
            {
                if (!candidate.Visible)
                    continue;
                if (candidate.DisplayRectangle.Contains(mouse))
                    overlapping.Add(candidate);
            }

            // With zero or one slot under the cursor there is nothing to cycle.
            if (overlapping.Count <= 1)
                return;

            // The slot with the highest index in Controls is taken as the one on top, since
            // BringToFront raises a control in that order.
            var top = overlapping[0];
            var topChildIndex = Controls.IndexOf(top);
            for (var i = 1; i < overlapping.Count; i++)
            {
                var idx = Controls.IndexOf(overlapping[i]);
                if (idx > topChildIndex)
                {
                    topChildIndex = idx;
                    top = overlapping[i];
                }
            }

            // Raises the slot that follows the top one in list order, wrapping around. With [A, B,
            // C] and B on top, C is raised; the next right-click raises A.
            var topListIndex = overlapping.IndexOf(top);
            var next = overlapping[(topListIndex + 1) % overlapping.Count];
            next.BringToFront();
            EmitLayoutChat($"[MapLayout] Selected mob: {next.MobName} (right-click again to cycle)");
        }

        /// <summary>
        /// Lays every current slot in a column at x 16, starting at y 48 with 76 pixels between
        /// them, so the third slot lands at y 200. It runs only in cave view with at least one
        /// slot, and does not check the layout flag.
        /// </summary>
        public void SpreadCaveMobSlots()
        {
            if (_viewMode != ViewMode.Cave || _caveMobSlots.Count == 0)
            {
                EmitLayoutChat("[MapLayout] Open a cave map first.");
                return;
            }

            var y = 48;
            for (var i = 0; i < _caveMobSlots.Count; i++)
            {
                var slot = _caveMobSlots[i];
                slot.Location = new Point(16, y);
                slot.BringToFront();
                y += 76;
            }

            EmitLayoutChat($"[MapLayout] Spread {_caveMobSlots.Count} mob(s) into a left column — drag each onto the map.");
        }

        /// <summary>
        /// Records the control's location on any mouse-button press and reports on release only if
        /// the location changed. Both handlers ignore input while layout mode is off.
        /// </summary>
        private void RegisterLayoutDragReporter(MirControl control, Action emit)
        {
            var dragStart = Point.Empty;
            control.MouseDown += (o, e) =>
            {
                if (!LayoutEditModeEnabled)
                    return;
                dragStart = control.Location;
            };
            control.MouseUp += (o, e) =>
            {
                if (!LayoutEditModeEnabled)
                    return;
                if (control.Location != dragStart)
                    emit();
            };
        }

        /// <summary>
        /// The cast makes the call resolve to the MirControl overload; without it this method would
        /// call itself.
        /// </summary>
        private void RegisterLayoutDragReporter(MirLabel label, Action emit)
        {
            RegisterLayoutDragReporter((MirControl)label, emit);
        }

        /// <summary>Prints label and mob coordinates into client chat.</summary>
        private void DumpLayoutPositions()
        {
            // Each line uses the same initializer syntax as entries in the Towns, Regions and
            // Caves tables.
            EmitLayoutChat("[MapLayout] DUMP World (frame 1401):");
            for (var i = 0; i < Towns.Length; i++)
            {
                var label = _townLabels[i];
                var town = Towns[i];
                // A newline in a name is printed as the two characters \n, so "Bonjo\nIsland"
                // stays on one chat line and matches its table literal.
                var name = town.Name.Replace("\n", "\\n");
                EmitLayoutChat(
                    $"[MapLayout]   {name} Location = new Point({label.Location.X}, {label.Location.Y}), " +
                    $"HitArea = new Size({label.Size.Width}, {label.Size.Height})");
            }

            EmitLayoutChat("[MapLayout] DUMP Regions by parent map:");
            for (var i = 0; i < Regions.Length; i++)
            {
                var label = _regionLabels[i];
                var region = Regions[i];
                EmitLayoutChat(
                    $"[MapLayout]   Parent {region.ParentMapIndex} {region.Name} Location = " +
                    $"new Point({label.Location.X}, {label.Location.Y})");
            }

            EmitLayoutChat("[MapLayout] DUMP Caves by town:");
            // Groups caves under the town whose MapIndex equals the cave's TownMapIndex. The
            // header is printed once, and only if at least one cave matches.
            for (var t = 0; t < Towns.Length; t++)
            {
                var town = Towns[t];
                var any = false;
                for (var c = 0; c < Caves.Length; c++)
                {
                    if (Caves[c].TownMapIndex != town.MapIndex)
                        continue;
                    if (!any)
                    {
                        EmitLayoutChat($"[MapLayout]   Town {town.Name.Replace("\n", " ")} (frame {town.MapIndex}):");
                        any = true;
                    }

                    var label = _caveLabels[c];
                    EmitLayoutChat(
                        $"[MapLayout]     {Caves[c].Name} Location = new Point({label.Location.X}, {label.Location.Y})");
                }
            }

            // Second pass for caves attached to a region frame. CrystalFrostCavern (1535), for
            // example, is listed under TheArctic.
            for (var r = 0; r < Regions.Length; r++)
            {
                var region = Regions[r];
                var any = false;
                for (var c = 0; c < Caves.Length; c++)
                {
                    if (Caves[c].TownMapIndex != region.RegionMapIndex)
                        continue;
                    if (!any)
                    {
                        EmitLayoutChat($"[MapLayout]   Region {region.Name} (frame {region.RegionMapIndex}):");
                        any = true;
                    }

                    var label = _caveLabels[c];
                    EmitLayoutChat(
                        $"[MapLayout]     {Caves[c].Name} Location = new Point({label.Location.X}, {label.Location.Y})");
                }
            }

            // Mob positions are listed only while a cave name is set and slots exist.
            if (!string.IsNullOrEmpty(_currentCaveName) && _caveMobSlots.Count > 0)
            {
                EmitLayoutChat($"[MapLayout] DUMP Cave mobs ({_currentCaveName}):");
                for (var i = 0; i < _caveMobSlots.Count; i++)
                {
                    var slot = _caveMobSlots[i];
                    EmitLayoutChat(
                        $"[MapLayout]   Cave {_currentCaveName} {slot.MobName} Location = new Point({slot.Location.X}, {slot.Location.Y})");
                }
            }
        }

        /// <summary>
        /// Hover turns the text gold and leaving restores WhiteSmoke. A click opens the town's
        /// frame unless layout mode is on, so releasing a drag does not change the view.
        /// </summary>
        private MirLabel CreateTownLabel(TownLink town)
        {
            var label = new MirLabel
            {
                Parent = this,
                Text = town.Name,
                Location = town.Location,
                Size = town.HitArea,
                Font = new Font("Arial", 7F, FontStyle.Bold),
                ForeColour = Color.WhiteSmoke,
                OutLine = true,
                OutLineColour = Color.Black,
                DrawFormat = TextFormatFlags.VerticalCenter,
            };

            var normal = Color.WhiteSmoke;
            label.MouseEnter += (o, e) => label.ForeColour = Color.Gold;
            label.MouseLeave += (o, e) => label.ForeColour = normal;
            label.Click += (o, e) =>
            {
                if (LayoutEditModeEnabled)
                    return;
                ShowTownMap(town.MapIndex);
            };
            // The name is escaped once here and captured by the report lambda.
            var townName = town.Name.Replace("\n", "\\n");
            RegisterLayoutDragReporter(
                label,
                () => EmitLayoutChat(
                    $"[MapLayout] World {townName} Location = new Point({label.Location.X}, {label.Location.Y}), " +
                    $"HitArea = new Size({label.Size.Width}, {label.Size.Height})"));
            return label;
        }

        /// <summary>
        /// Region labels use a fixed 120x14 area and stay hidden until their parent frame is shown.
        /// </summary>
        private MirLabel CreateRegionLabel(RegionLink region)
        {
            var label = new MirLabel
            {
                Parent = this,
                Text = region.Name,
                Location = region.Location,
                Size = new Size(120, 14),
                Font = new Font("Arial", 7F, FontStyle.Bold),
                ForeColour = Color.WhiteSmoke,
                OutLine = true,
                OutLineColour = Color.Black,
                DrawFormat = TextFormatFlags.VerticalCenter,
                Visible = false,
            };

            var normal = Color.WhiteSmoke;
            label.MouseEnter += (o, e) => label.ForeColour = Color.Gold;
            label.MouseLeave += (o, e) => label.ForeColour = normal;
            label.Click += (o, e) =>
            {
                if (LayoutEditModeEnabled)
                    return;
                // The parent frame is passed as the back target, so Back from a region returns to
                // the map it was opened from.
                ShowTownMap(region.RegionMapIndex, region.ParentMapIndex);
            };
            RegisterLayoutDragReporter(
                label,
                () => EmitLayoutChat(
                    $"[MapLayout] Region parent {region.ParentMapIndex} {region.Name} Location = " +
                    $"new Point({label.Location.X}, {label.Location.Y})"));
            return label;
        }

        /// <summary>
        /// Uses the cave's HitArea when its width is positive, otherwise 120x14; in the table only
        /// BlackDragonDungeon sets one.
        /// </summary>
        private MirLabel CreateCaveLabel(CaveLink cave)
        {
            var label = new MirLabel
            {
                Parent = this,
                Text = cave.Name,
                Location = cave.Location,
                Size = cave.HitArea.Width > 0 ? cave.HitArea : new Size(120, 14),
                Font = new Font("Arial", 7F, FontStyle.Bold),
                ForeColour = Color.WhiteSmoke,
                OutLine = true,
                OutLineColour = Color.Black,
                DrawFormat = TextFormatFlags.VerticalCenter,
                Visible = false,
            };

            var normal = Color.WhiteSmoke;
            label.MouseEnter += (o, e) => label.ForeColour = Color.Gold;
            label.MouseLeave += (o, e) => label.ForeColour = normal;
            label.Click += (o, e) =>
            {
                if (LayoutEditModeEnabled)
                    return;
                // Caves are opened by frame, so both RedValley labels lead to the same frame 1524.
                ShowCaveMap(cave.CaveMapIndex);
            };
            RegisterLayoutDragReporter(
                label,
                () => EmitLayoutChat(
                    $"[MapLayout] Town {cave.TownMapIndex} {cave.Name} Location = " +
                    $"new Point({label.Location.X}, {label.Location.Y})"));
            return label;
        }

        /// <summary>
        /// From a cave, Back reopens the last town with its saved back target. From a town, it
        /// climbs to the saved parent, or to the world map when none is saved. In world view the
        /// button is hidden and nothing happens.
        /// </summary>
        private void OnBackButtonClick()
        {
            switch (_viewMode)
            {
                case ViewMode.Cave:
                    // ShowCaveMap leaves both town fields unchanged, so they still describe the
                    // town the cave was opened from.
                    ShowTownMap(_currentTownMapIndex, _townBackMapIndex);
                    break;
                case ViewMode.Town:
                    if (_townBackMapIndex != 0)
                        ShowTownMap(_townBackMapIndex, GetRegionParentMapIndex(_townBackMapIndex));
                    else
                        ShowWorldMap();
                    break;
            }
        }

        /// <summary>
        /// Shows only town labels, disposes cave slots and clears the back target. _currentCaveName
        /// is not cleared, but the dump also needs slots, and there are none now.
        /// </summary>
        private void ShowWorldMap()
        {
            _viewMode = ViewMode.World;
            Index = MainWorldMapIndex;

            foreach (var label in _townLabels)
                label.Visible = true;

            HideRegionLabels();
            HideCaveLabels();
            ClearCaveMobSlots();

            _townBackMapIndex = 0;
            _backButton.Visible = false;
            UpdateBackButtonLocation();
        }

        /// <summary>
        /// Serves both towns and regions. It clears cave slots and the cave name, and reveals only
        /// the region and cave labels tied to this frame.
        /// </summary>
        private void ShowTownMap(int mapIndex, int backMapIndex = 0)
        {
            _viewMode = ViewMode.Town;
            _currentTownMapIndex = mapIndex;
            _townBackMapIndex = backMapIndex;
            Index = mapIndex;

            foreach (var label in _townLabels)
                label.Visible = false;

            UpdateRegionLabelsForMap(mapIndex);
            UpdateCaveLabelsForTown(mapIndex);
            ClearCaveMobSlots();
            _currentCaveName = null;

            _backButton.Visible = true;
            UpdateBackButtonLocation();
        }

        /// <summary>
        /// Finds the cave name by frame; an unknown frame gives null and so shows no mobs.
        /// </summary>
        private void ShowCaveMap(int caveMapIndex)
        {
            _viewMode = ViewMode.Cave;
            Index = caveMapIndex;
            _currentCaveName = GetCaveNameForMapIndex(caveMapIndex);

            foreach (var label in _townLabels)
                label.Visible = false;

            HideRegionLabels();
            HideCaveLabels();
            UpdateCaveMobPreviews(_currentCaveName);

            _backButton.Visible = true;
            UpdateBackButtonLocation();
        }

        /// <summary>
        /// Returns 0 for a frame that is not a region, which sends the next Back to the world map.
        /// </summary>
        private static int GetRegionParentMapIndex(int mapIndex)
        {
            for (var i = 0; i < Regions.Length; i++)
            {
                if (Regions[i].RegionMapIndex == mapIndex)
                    return Regions[i].ParentMapIndex;
            }

            return 0;
        }

        /// <summary>
        /// Returns the first matching entry's name, or null.
        /// </summary>
        private static string GetCaveNameForMapIndex(int caveMapIndex)
        {
            for (var i = 0; i < Caves.Length; i++)
            {
                if (Caves[i].CaveMapIndex == caveMapIndex)
                    return Caves[i].Name;
            }

            return null;
        }

        /// <summary>
        /// Reloads CaveGuideData before fetching mobs each time a cave opens. Mobs stored at (0, 0)
        /// go to a grid of 10 rows per column from (520, 48), spaced 130 by 76. The grid uses the
        /// mob's index in the full list: i = 13 gives column 1, row 3, so (650, 276).
        /// </summary>
        private void UpdateCaveMobPreviews(string caveName)
        {
            ClearCaveMobSlots();

            if (string.IsNullOrEmpty(caveName))
                return;

            CaveGuideData.Reload();
            var mobs = CaveGuideData.GetMobsForCave(caveName);

            var fallbackY = 48;
            for (var i = 0; i < mobs.Count; i++)
            {
                var mob = mobs[i];
                var slot = new CaveMobPreviewSlot
                {
                    Parent = this,
                    CaveName = caveName,
                    Visible = true,
                    Sort = true
                };
                slot.SetMob(mob);

                var pos = mob.Location;
                if (pos.X == 0 && pos.Y == 0)
                {
                    var col = i / 10;
                    var row = i % 10;
                    pos = new Point(520 + col * 130, fallbackY + row * 76);
                }

                slot.Location = pos;
                RegisterCaveMobSlotLayout(slot, () => EmitLayoutChat(
                    $"[MapLayout] Cave {slot.CaveName} {slot.MobName} Location = " +
                    $"new Point({slot.Location.X}, {slot.Location.Y})"));
                _caveMobSlots.Add(slot);
            }

            // New slots start without edit settings, so they are synced when layout mode is on.
            if (LayoutEditModeEnabled)
                SyncLayoutEditMode();
        }

        /// <summary>
        /// Disposes each slot before emptying the list.
        /// </summary>
        private void ClearCaveMobSlots()
        {
            for (var i = 0; i < _caveMobSlots.Count; i++)
                _caveMobSlots[i].Dispose();

            _caveMobSlots.Clear();
        }

        /// <summary>
        /// In layout mode a label keeps its dragged position instead of being reset from the table,
        /// so edits survive moving between frames.
        /// </summary>
        private void UpdateRegionLabelsForMap(int mapIndex)
        {
            for (var i = 0; i < Regions.Length; i++)
            {
                var label = _regionLabels[i];
                var region = Regions[i];

                if (region.ParentMapIndex == mapIndex)
                {
                    if (!LayoutEditModeEnabled)
                        label.Location = region.Location;
                    label.Visible = true;
                }
                else
                {
                    label.Visible = false;
                }
            }
        }

        /// <summary>
        /// Matches TownMapIndex against any town or region frame; labels for other frames are
        /// hidden.
        /// </summary>
        private void UpdateCaveLabelsForTown(int townMapIndex)
        {
            for (var i = 0; i < Caves.Length; i++)
            {
                var label = _caveLabels[i];
                var cave = Caves[i];

                if (cave.TownMapIndex == townMapIndex)
                {
                    if (!LayoutEditModeEnabled)
                        label.Location = cave.Location;
                    label.Visible = true;
                }
                else
                {
                    label.Visible = false;
                }
            }
        }

        private void HideRegionLabels()
        {
            foreach (var label in _regionLabels)
                label.Visible = false;
        }

        private void HideCaveLabels()
        {
            foreach (var label in _caveLabels)
                label.Visible = false;
        }

        /// <summary>
        /// With a height of 500 and a 20-pixel button, y = max(16, 464) - 10 = 454. On very short
        /// frames the floor gives y = 6. X is fixed at 56.
        /// </summary>
        private void UpdateBackButtonLocation()
        {
            if (_backButton == null)
                return;

            const int x = 56;
            var y = Math.Max(16, Size.Height - _backButton.Size.Height - 16) - 10;
            _backButton.Location = new Point(x, y);
        }

        /// <summary>
        /// Does nothing if already visible; otherwise it always reopens on the world map.
        /// </summary>
        public void Show()
        {
            if (Visible) return;

            ShowWorldMap();
            Visible = true;
            if (LayoutEditModeEnabled)
                SyncLayoutEditMode();
        }

        /// <summary>
        /// Only hides the dialog. Slots and view state remain until the next Show resets to the
        /// world map.
        /// </summary>
        public void Hide()
        {
            if (!Visible) return;

            Visible = false;
        }

        /// <summary>
        /// MapIndex is the frame a town label opens. Location and HitArea set the label's position
        /// and size on the world map.
        /// </summary>
        private static readonly TownLink[] Towns =
        {
            new TownLink { Name = "BorderVillage", Location = new Point(380, 490), HitArea = new Size(88, 14), MapIndex = 1502 },
            new TownLink { Name = "BichonWall", Location = new Point(384, 390), HitArea = new Size(74, 14), MapIndex = 1499 },
            new TownLink { Name = "PrajnaPassage", Location = new Point(230, 390), HitArea = new Size(94, 14), MapIndex = 1501 },
            new TownLink { Name = "PrajnaIsland", Location = new Point(97, 478), HitArea = new Size(72, 14), MapIndex = 1505 },
            new TownLink { Name = "Castle Gi-Ryoong", Location = new Point(160, 280), HitArea = new Size(106, 14), MapIndex = 1503 },
            new TownLink { Name = "WoomyonWoods", Location = new Point(296, 270), HitArea = new Size(94, 14), MapIndex = 1508 },
            new TownLink { Name = "MudWall", Location = new Point(502, 300), HitArea = new Size(52, 14), MapIndex = 1504 },
            new TownLink { Name = "ZumaCity", Location = new Point(612, 230), HitArea = new Size(58, 14), MapIndex = 1509 },
            new TownLink { Name = "SabukWall", Location = new Point(624, 338), HitArea = new Size(62, 14), MapIndex = 1506 },
            new TownLink { Name = "Bonjo\nIsland", Location = new Point(760, 370), HitArea = new Size(48, 28), MapIndex = 1500 },
            new TownLink { Name = "TaoVillage", Location = new Point(238, 170), HitArea = new Size(62, 14), MapIndex = 1507 },
            new TownLink { Name = "TreePass", Location = new Point(157, 130), HitArea = new Size(58, 14), MapIndex = 1510 },
        };

        /// <summary>
        /// TownMapIndex names the town or region frame the label appears on. RedValley appears
        /// twice, at two spots on the TreePass frame, both opening the same cave.
        /// </summary>
        private static readonly CaveLink[] Caves =
        {
            new CaveLink { Name = "OmaCave", Location = new Point(123, 112), TownMapIndex = 1502, CaveMapIndex = 1520 },
            new CaveLink { Name = "NaturalCave", Location = new Point(170, 47), TownMapIndex = 1499, CaveMapIndex = 1519 },
            new CaveLink { Name = "DeadMines", Location = new Point(687, 501), TownMapIndex = 1499, CaveMapIndex = 1513 },
            new CaveLink { Name = "AscendedTemple", Location = new Point(270, 71), TownMapIndex = 1499, CaveMapIndex = 1517 },
            new CaveLink { Name = "S_ValleyMines", Location = new Point(568, 420), TownMapIndex = 1501, CaveMapIndex = 1528 },
            new CaveLink { Name = "PrajnaStoneCave", Location = new Point(149, 270), TownMapIndex = 1505, CaveMapIndex = 1523 },
            new CaveLink { Name = "PrajnaTemple", Location = new Point(249, 168), TownMapIndex = 1505, CaveMapIndex = 1522 },
            new CaveLink { Name = "HellCavern", Location = new Point(145, 359), TownMapIndex = 1505, CaveMapIndex = 1515 },
            new CaveLink { Name = "BlackDragonDungeon", Location = new Point(55, 63), HitArea = new Size(142, 14), TownMapIndex = 1503, CaveMapIndex = 1511 },
            new CaveLink { Name = "OrcCave", Location = new Point(730, 197), TownMapIndex = 1503, CaveMapIndex = 1521 },
            new CaveLink { Name = "LostShip", Location = new Point(536, 191), TownMapIndex = 1537, CaveMapIndex = 1526 },
            new CaveLink { Name = "WoomaTemple", Location = new Point(68, 287), TownMapIndex = 1508, CaveMapIndex = 1529 },
            new CaveLink { Name = "InsectCave", Location = new Point(242, 456), TownMapIndex = 1508, CaveMapIndex = 1516 },
            new CaveLink { Name = "BugCave", Location = new Point(136, 31), TownMapIndex = 1504, CaveMapIndex = 1512 },
            new CaveLink { Name = "StoneTemple", Location = new Point(422, 273), TownMapIndex = 1504, CaveMapIndex = 1527 },
            new CaveLink { Name = "SacredFoxHill", Location = new Point(532, 459), TownMapIndex = 1504, CaveMapIndex = 1514 },
            new CaveLink { Name = "ZumaTemple", Location = new Point(588, 257), TownMapIndex = 1509, CaveMapIndex = 1530 },
            new CaveLink { Name = "MineralMines", Location = new Point(73, 353), TownMapIndex = 1507, CaveMapIndex = 1518 },
            new CaveLink { Name = "RedValley", Location = new Point(59, 52), TownMapIndex = 1510, CaveMapIndex = 1524 },
            new CaveLink { Name = "RedValley", Location = new Point(752, 59), TownMapIndex = 1510, CaveMapIndex = 1524 },
            new CaveLink { Name = "CrystalFrostCavern", Location = new Point(239, 144), TownMapIndex = 1535, CaveMapIndex = 1534 },
            new CaveLink { Name = "VoidTemple", Location = new Point(262, 194), TownMapIndex = 1538, CaveMapIndex = 1539 },
        };

        /// <summary>
        /// ParentMapIndex is the frame where the label appears, and it can itself be a region:
        /// TheArctic's parent 1536 is Ashfall, which hangs off 1501.
        /// </summary>
        private static readonly RegionLink[] Regions =
        {
            new RegionLink { Name = "Ashfall", Location = new Point(467, 79), ParentMapIndex = 1501, RegionMapIndex = 1536 },
            new RegionLink { Name = "TheArctic", Location = new Point(169, 37), ParentMapIndex = 1536, RegionMapIndex = 1535 },
            new RegionLink { Name = "Frozen Pathway", Location = new Point(64, 96), ParentMapIndex = 1536, RegionMapIndex = 1538 },
            new RegionLink { Name = "TheHarbor", Location = new Point(54, 448), ParentMapIndex = 1503, RegionMapIndex = 1537 },
        };

        /// <summary>
        /// Selects which branch OnBackButtonClick and SpreadCaveMobSlots take.
        /// </summary>
        private enum ViewMode
        {
            World,
            Town,
            Cave,
        }

        private struct TownLink
        {
            public string Name;
            public Point Location;
            public Size HitArea;
            public int MapIndex;
        }

        private struct RegionLink
        {
            public string Name;
            public Point Location;
            public int ParentMapIndex;
            public int RegionMapIndex;
        }

        /// <summary>
        /// An unset HitArea is Size.Empty; its zero width makes CreateCaveLabel use the default
        /// size.
        /// </summary>
        private struct CaveLink
        {
            public string Name;
            public Point Location;
            public Size HitArea;
            public int TownMapIndex;
            public int CaveMapIndex;
        }
    }
}
