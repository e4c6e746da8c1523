/*
 * Builds the trade-profession crafting UI as a child covering a shell image: a scrollable recipe
 * column, material slots filled from belt, bag and profession-bag cells, an output preview, a tier
 * line and a progress bar, plus an autocraft loop. The server's recipe list enters through
 * ApplyServerList, which restores the selection and redraws rows and slots. Each craft result
 * enters through ApplyCraftResult. A manual craft sends the selected recipe and the material
 * unique IDs in slot order. Autocraft moves through Idle, Filling, BarWait and ServerWait,
 * advanced by external calls to TickAutocraft, with at most one static ActiveAutocraftPanel.
 * Instances share a static per-profession registry and a static layout edit mode toggled from
 * chat.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MirGraphics = Client.MirGraphics;
using ServerPackets;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// The panel sits at the shell's origin with the shell's size, so every child location below is
    /// in shell coordinates.
    /// </summary>
    public sealed class TradeProfessionCraftingPanel : MirControl
    {
        /// <summary>
        /// Dev: type <c>/layoutcraft</c> in game chat to toggle movable hosts and layout reporting for trade-profession crafting art.
        /// </summary>
        public static bool LayoutEditModeEnabled { get; private set; }

        /// <summary>
        /// Each host is shifted left by its gutter and insets its cells by the same amount. The
        /// cells therefore land on the layout X while the host keeps a strip to grab in edit mode.
        /// Example: RecipeColumnX 100 puts the host at 86 and the cell at local 14, which is
        /// absolute 100.
        /// </summary>
        public const int RecipeHostDragGutter = 14;
        public const int MaterialHostDragGutter = 14;
        public const int ProgressBarHostDragGutter = 14;
        /// <summary>
        /// The output host is padded on all four sides, so the preview cell sits at (8,8) inside it
        /// and lands exactly on OutputPreviewX/OutputPreviewY.
        /// </summary>
        public const int OutputHostPad = 8;
        /// <summary>
        /// Gap (px) between the right edge of the fill-materials button and the left edge of the progress bar.
        /// </summary>
        public const int FillMatsButtonGapLeftOfProgressBar = 8;
        /// <summary>
        /// While layout edit mode is on, drags may move this control mostly outside the parent so the blue outline can mimic a larger local art size.
        /// </summary>
        public const int LayoutEditParentDragOverflowPixels = 600;

        /// <summary>
        /// Fixed for the panel's lifetime; it keys the registry entry, the packets sent and the
        /// compact-layout choice.
        /// </summary>
        private readonly TradeProfessionType _profession;
        /// <summary>
        /// Supplies every per-profession coordinate, slot count and row pitch used below. It is
        /// read once in the constructor and never replaced.
        /// </summary>
        private readonly TradeProfessionCraftingLayout _layout;
        /// <summary>
        /// Shell buttons may be null; their click hooks are only attached when present, and the
        /// channel bar is not laid out without _shellCraft.
        /// </summary>
        private readonly MirButton _shellCraft;
        private readonly MirButton _up;
        private readonly MirButton _down;
        private readonly MirControl _recipeColumnHost;
        private readonly MirControl _materialRowHost;
        private readonly MirControl _progressBarHost;
        private readonly MirControl _outputHost;
        private readonly MirItemCell _outputPreview;
        /// <summary>
        /// One cell per layout material slot. UpdateSelectionUi shows only as many as the selected
        /// recipe lists. Each filled cell links back to its inventory source through OldCell and
        /// keeps that source locked.
        /// </summary>
        private readonly MirItemCell[] _materialCells;
        /// <summary>
        /// One cell per visible recipe row; row i shows _recipes[_scrollIndex + i].
        /// </summary>
        private readonly MirItemCell[] _recipeCells;
        private readonly MirLabel _description;
        private readonly MirLabel _detailDescription;
        private readonly MirLabel _tierLabel;
        private MirImageControl _progressBack;
        private MirControl _progressFill;
        private readonly MirLabel _progressPercentLabel;
        private readonly MirButton _fillMatsTestButton;
        /// <summary>
        /// Clickable area for the autocraft toggle; the icon inside it does not take input, so
        /// clicks land here.
        /// </summary>
        private readonly MirControl _autocraftHit;
        private readonly MirButton _autocraftIcon;
        private readonly MirControl _autocraftChannelHost;
        private readonly MirImageControl _autocraftChannelTrack;
        private readonly MirControl _autocraftChannelFill;
        private readonly MirLabel _autocraftChannelLabel;
        /// <summary>
        /// Caps both the computed maximum run count and the amount box range.
        /// </summary>
        private const int MaxAutocraftCount = 9999;
        private const int AutocraftChannelTrackWidth = 260;
        private const int AutocraftChannelBarHeight = 22;
        /// <summary>
        /// The gold fill grows from the left of the channel host up to this width, narrower than
        /// the 260 px track. The percent label is centered over this width, not over the track.
        /// </summary>
        private const int AutocraftChannelFillMaxWidth = 148;
        private const int AutocraftButtonLeftGap = 22;
        /// <summary>Title library index of the autocraft button (hover / pressed follow at +1 / +2).</summary>
        private const int AutocraftButtonNormalIndex = 180;
        private const int AutocraftButtonCancelIndex = 183;
        /// <summary>
        /// Negative moves the channel % up in the gold bar.
        /// </summary>
        private const int AutocraftChannelPercentVerticalNudge = -2;
        /// <summary>Positive moves the channel % right (added to horizontal centering in the gold window).</summary>
        private const int AutocraftChannelPercentHorizontalNudge = 10;
        /// <summary>Vertical space between the craft button and the channel HUD above it.</summary>
        private const int AutocraftChannelAboveCraftButton = 300;
        /// <summary>Horizontal nudge of the channel HUD relative to the craft button's center.</summary>
        private const int AutocraftChannelOffsetRight = 62;
        /// <summary>
        /// Static registry with one panel per profession byte. Constructing a panel overwrites its
        /// entry, and disposal removes the entry only when it still points at that same panel.
        /// </summary>
        private static readonly Dictionary<byte, TradeProfessionCraftingPanel> ByProfessionByte = new Dictionary<byte, TradeProfessionCraftingPanel>();

        /// <summary>
        /// Returns null when no panel is registered for the byte.
        /// </summary>
        public static TradeProfessionCraftingPanel For(byte professionByte)
        {
            ByProfessionByte.TryGetValue(professionByte, out TradeProfessionCraftingPanel panel);
            return panel;
        }

        /// <summary>
        /// Returns true only when the message is the layout toggle command, so other chat text
        /// passes through. The toggle flips the static flag and applies it to every live registered
        /// panel. On turning it off, only the fill button snaps back to its computed spot; dragged
        /// hosts keep their positions.
        /// </summary>
        public static bool TryConsumeClientChatCommand(string message)
        {
            if (string.IsNullOrWhiteSpace(message)) return false;
            if (!string.Equals(message.Trim(), "/layoutcraft", StringComparison.OrdinalIgnoreCase)) return false;

            LayoutEditModeEnabled = !LayoutEditModeEnabled;
            // Walks a snapshot copy of the registry values.
            foreach (TradeProfessionCraftingPanel panel in ByProfessionByte.Values.ToArray())
            {
                // Disposed or null entries are skipped rather than removed.
                if (panel == null || panel.IsDisposed) continue;
                panel.SyncLayoutEditMode();
                if (!LayoutEditModeEnabled)
                    panel.LayoutFillMatsButton();
            }

            // The mode still toggles when no chat dialog exists; only the notice is skipped.
            if (GameScene.Scene?.ChatDialog != null)
            {
                GameScene.Scene.ChatDialog.ReceiveChat(LayoutEditModeEnabled
                    ? "[TradeCraftLayout] ON: drag blue-bordered groups (recipe column, materials, output, tier label, tier EXP bar, fill button). Drag can extend past the dialog edge to measure. Chat prints coords for TradeProfessionCraftingLayout.For. Type /layoutcraft again to turn OFF."
                    : "[TradeCraftLayout] OFF.", ChatType.System, false);
            }
            return true;
        }

        /// <summary>
        /// Bring trade-craft overlays above recipe/bag chrome so taps reach <see cref="_shellCraft"/> and
        /// <see cref="_up"/>/<see cref="_down"/> (scroll), which sit on the same <c>TradeCrf1</c> shell.
        /// </summary>
        public static void BringShellChromeToFront(MirButton craftButton, MirButton scrollBarButton, MirButton upButton, MirButton downButton, MirButton closeButton, MirButton refineButton = null)
        {
            craftButton?.BringToFront();
            scrollBarButton?.BringToFront();
            upButton?.BringToFront();
            downButton?.BringToFront();
            closeButton?.BringToFront();
            refineButton?.BringToFront();
        }
        /// <summary>
        /// Always sorted by Recipe.UniqueIndex, and replaced wholesale by ApplyServerList.
        /// </summary>
        private List<TradeProfessionRecipeInfo> _recipes = new List<TradeProfessionRecipeInfo>();
        /// <summary>
        /// Index of the recipe shown in row 0. Scroll and RestoreRecipeSelection keep it within 0
        /// to max(0, recipe count - VisibleRecipeSlots).
        /// </summary>
        private int _scrollIndex;
        /// <summary>
        /// Points into _recipes. After a new server list, RestoreRecipeSelection finds it again by
        /// UniqueIndex because the list objects are new.
        /// </summary>
        private TradeProfessionRecipeInfo _selected;
        /// <summary>
        /// Idle means no run. Filling waits for the refill delay and then fills slots. BarWait
        /// shows the channel bar for the bar duration. ServerWait has sent the craft packet and
        /// waits for ApplyCraftResult.
        /// </summary>
        private enum AutocraftPhase
        {
            Idle,
            Filling,
            BarWait,
            ServerWait
        }

        /// <summary>Match native channel-bar cadence (~1s) before each automated craft request.</summary>
        private const int AutocraftBarDurationMs = 1000;

        /// <summary>
        /// At most one panel runs autocraft at a time: StartAutocraft cancels whichever panel was
        /// running before it sets this.
        /// </summary>
        public static TradeProfessionCraftingPanel ActiveAutocraftPanel { get; private set; }

        /// <summary>
        /// Decremented once per craft result during autocraft; reaching zero finishes the run.
        /// </summary>
        private int _autocraftRemaining;
        /// <summary>
        /// The recipe chosen at start. The loop stops when _selected no longer matches it, and each
        /// packet sends this index.
        /// </summary>
        private int _autocraftRecipeUniqueIndex;
        /// <summary>
        /// CMain.Time after which the next fill may start; 0 means no wait.
        /// </summary>
        private long _autocraftRefillAfter;
        /// <summary>
        /// CMain.Time at which the bar completes; 0 means no bar is shown.
        /// </summary>
        private long _autocraftBarEndTime;
        private int _autocraftBarDurationMs;
        /// <summary>
        /// Player position at start; any drift from it counts as movement and stops the run.
        /// </summary>
        private Point _autocraftAnchorLocation;
        /// <summary>
        /// A cancel requested while a craft is in flight is stored here. Only the first reason is
        /// kept, and the run ends once the in-flight craft resolves.
        /// </summary>
        private string _autocraftPendingCancelReason;
        private TradeProfessionCraftingPanel.AutocraftPhase _autocraftPhase = TradeProfessionCraftingPanel.AutocraftPhase.Idle;
        /// <summary>
        /// Delay after a result before the next fill, which also gives the inventory time to
        /// reflect the consumed materials.
        /// </summary>
        private const int AutocraftRefillDelayMs = 250;
        private const int OutputPreviewSlot = 15;
        /// <summary>Vertical stack used for <see cref="_detailDescription"/> before <see cref="TradeProfessionCraftingLayout.DetailDescriptionVerticalOffset"/>.</summary>
        private const int DetailBoxHeightAboveProgress = 172;
        /// <summary>
        /// Local client crafting knob: raises/lowers <see cref="_detailDescription"/> without moving the StaticPng progress widget (see
        /// <see cref="TradeProfessionCraftingLayout.DetailDescriptionVerticalOffset"/>).
        /// </summary>
        private const int DetailBoxVerticalOffset = 28;
        /// <summary>
        /// The Compact constants below are used instead of or in addition to the normal ones when
        /// UsesCompactDetailLayout is true.
        /// </summary>
        private const int DetailBoxVerticalOffsetCompactExtra = 18;
        /// <summary>
        /// Horizontal nudge for <see cref="_detailDescription"/> toward the left of the <see cref="TradeCraft"/> dialog (gap between the
        /// detail box’s left edge and the progress-bar art’s left edge).
        /// </summary>
        private const int DetailBoxHorizontalOffset = 48;
        private const int DetailBoxHorizontalOffsetCompact = 8;
        private const int DetailBoxExtraWidthCompact = 52;
        private const int DetailBoxExtraHeightCompact = 28;
        private const int DetailBoxBottomGap = 12;
        /// <summary>
        /// Added to the progress host's Y and to the fill button's Y so the two stay on the same
        /// row.
        /// </summary>
        private const int ProgressRowVerticalNudge = 6;
        /// <summary>
        /// For these three professions the detail box is wider and taller and shifted, and
        /// materials are listed two per line.
        /// </summary>
        private bool UsesCompactDetailLayout()
        {
            switch (_profession)
            {
                case TradeProfessionType.SoulbindCrafting:
                case TradeProfessionType.ReforgeCrafting:
                case TradeProfessionType.ShardCrafting:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The children are built in a fixed order: hosts first, then their cells, labels, the
        /// progress widgets, the fill and autocraft buttons, and finally event hooks, drag
        /// reporters and z-order. Later layout helpers read sizes set earlier, for example
        /// LayoutFillMatsButton reads the button's final size.
        /// </summary>
        public TradeProfessionCraftingPanel(TradeProfessionType profession, MirImageControl shell, MirButton shellCraftButton, MirButton upButton, MirButton downButton)
        {
            // Registers before anything else. A previous panel for the same profession is
            // replaced, and its own disposal will not remove this newer entry.
            ByProfessionByte[(byte)profession] = this;
            _profession = profession;
            _layout = TradeProfessionCraftingLayout.For(profession);
            _shellCraft = shellCraftButton;
            _up = upButton;
            _down = downButton;

            Parent = shell;
            Location = Point.Empty; // Frees up a lot of confusing (Location = child + Parent.Location), or drags that are hard to use because means the position of the dialog when you "Show()" it.
            // The panel covers the whole shell. IsMouseOver below counts only visible children, so
            // the empty area does not swallow clicks.
            Size = shell.Size;

            // Width covers the 50 px cell lead, the description gap, the 240 px description label
            // and 24 px of slack. Example: a gap of 10 gives 324.
            int recipeWide     = 50 + _layout.DescriptionGapAfterRecipeCell + 240 + 24;
            // Example: 5 visible slots at a pitch of 40 give 5 * 40 + 36 = 236.
            int recipeTall     = _layout.VisibleRecipeSlots * _layout.RecipeRowPitch + 36;
            _recipeColumnHost = new MirControl
            {
                Parent = this,
                Location = new Point(_layout.RecipeColumnX - RecipeHostDragGutter, _layout.RecipeRowBaseY),
                Size = new Size(recipeWide, recipeTall),
                Border = false,
                BorderColour = Color.DodgerBlue,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };

            _outputHost = new MirControl
            {
                Parent = this,
                Location = new Point(_layout.OutputPreviewX - OutputHostPad, _layout.OutputPreviewY - OutputHostPad),
                Size = new Size(40 + OutputHostPad * 2, 36 + OutputHostPad * 2),
                Border = false,
                BorderColour = Color.DodgerBlue,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };
            _outputPreview = new MirItemCell
            {
                Parent = _outputHost,
                Location = new Point(OutputHostPad, OutputHostPad),
                Size = new Size(36, 32),
                Border = true,
                BorderColour = Color.Goldenrod,
                GridType = MirGridType.TradeProfessionPreview,
                ItemSlot = OutputPreviewSlot,
                Library = Libraries.Items,
                Enabled = false
            };

            // Example: 4 slots with step 40 give 14 + 3 * 40 + 36 + 20 = 190 px, enough for the
            // gutter, the last cell's 36 px width and slack.
            int materialRowWide = MaterialHostDragGutter + (_layout.MaterialSlotCount - 1) * _layout.MaterialSlotStepX + 36 + 20;
            _materialRowHost = new MirControl
            {
                Parent = this,
                Location = new Point(_layout.MaterialRowX - MaterialHostDragGutter, _layout.MaterialRowY),
                Size = new Size(materialRowWide, 40),
                Border = false,
                BorderColour = Color.DodgerBlue,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };

            // All slots are created; UpdateSelectionUi and SyncMaterialSlotRequirements hide the
            // ones the recipe does not need.
            _materialCells = new MirItemCell[_layout.MaterialSlotCount];
            for (int i = 0; i < _layout.MaterialSlotCount; i++)
            {
                _materialCells[i] = new MirItemCell
                {
                    Parent = _materialRowHost,
                    Location = new Point(MaterialHostDragGutter + i * _layout.MaterialSlotStepX, 0),
                    Size = new Size(36, 32),
                    ItemSlot = i,
                    GridType = MirGridType.TradeProfessionCrafting,
                    Library = Libraries.Items,
                    Border =  true,
                    BorderColour = Color.Lime,
                };
                // A for-loop variable is shared across iterations, so the handler captures this
                // per-iteration copy; capturing i would make every handler see the final value.
                int slotIndex = i;
                _materialCells[i].ItemCraftAssign += (o, e) =>
                {
                };
                // Clicking a filled slot returns its material. The source cell is unlocked and the
                // slot emptied, unless the click-clear suppression flag is set (it is reset once)
                // or a cell is currently selected in the scene.
                _materialCells[i].Click += (o, e) =>
                {
                    if (_materialCells[slotIndex].SuppressNextTradeMatSlotClickClear)
                    {
                        _materialCells[slotIndex].SuppressNextTradeMatSlotClickClear = false;
                        return;
                    }
                    if (GameScene.SelectedCell != null) return;
                    if (_materialCells[slotIndex].OldCell != null)
                    {
                        _materialCells[slotIndex].OldCell.Locked = false;
                        _materialCells[slotIndex].OldCell = null;
                        _materialCells[slotIndex].Item = null;
                    }
                };
            }

            _recipeCells = new MirItemCell[_layout.VisibleRecipeSlots];
            // Cells stack down the host at RecipeRowPitch; row 0 is at the host's top, which is
            // RecipeRowBaseY.
            for (int i = 0; i < _layout.VisibleRecipeSlots; i++)
            {
                _recipeCells[i] = new MirItemCell
                {
                    Parent = _recipeColumnHost,
                    Location = new Point(RecipeHostDragGutter,
                                         i * _layout.RecipeRowPitch),
                    Size = new Size(36, 32),
                    GridType = MirGridType.TradeProfessionPreview,
                    ItemSlot = i,
                    Library = Libraries.Items,
                    Border = true,
                    BorderColour = Color.DarkGray,
                };
                int row = i;
                // The row is relative to the visible window; SelectRecipeByRow adds _scrollIndex
                // to find the recipe.
                _recipeCells[i].Click += (o, e) => SelectRecipeByRow(row);
            }

            // The initial Y is row 0. LayoutRecipeDescription later moves it beside the selected
            // row.
            _description = new MirLabel
            {
                Parent = _recipeColumnHost,
                Location = new Point(50 + _layout.DescriptionGapAfterRecipeCell,
                                     _layout.DescriptionVerticalOffsetFromRow),
                Size = new Size(240, 200),
                ForeColour = Color.Gainsboro,
                DrawFormat = TextFormatFlags.WordBreak,
            };

            // No location or size is given here; LayoutDetailDescription computes them from the
            // layout right after creation.
            _detailDescription = new MirLabel
            {
                Parent = this,
                ForeColour = Color.Gainsboro,
                DrawFormat = TextFormatFlags.WordBreak,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };
            LayoutDetailDescription();

            // Only Y is fixed here. X depends on the label's auto-sized width, so LayoutTierHeader
            // sets it once text arrives.
            _tierLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, _layout.TierBaseY),
                AutoSize = true,
                ForeColour = Color.Gold,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };

            // The bar plus a gutter on each side. Example: a 200 by 12 bar gives a 228 by 40 host.
            int progressHostWide = ProgressBarHostDragGutter + _layout.ProgressBarWidth + ProgressBarHostDragGutter;
            int progressHostTall = ProgressBarHostDragGutter + _layout.ProgressBarHeight + ProgressBarHostDragGutter;
            _progressBarHost = new MirControl
            {
                Parent = this,
                Location = new Point(_layout.ProgressBarX - ProgressBarHostDragGutter, _layout.ProgressBarY - ProgressBarHostDragGutter + ProgressRowVerticalNudge),
                Size = new Size(progressHostWide, progressHostTall),
                Border = false,
                BorderColour = Color.DodgerBlue,
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };
            // Placed at (gutter, gutter) in the host, so its absolute position is ProgressBarX and
            // ProgressBarY plus the row nudge.
            _progressBack = new MirImageControl
            {
                Parent = _progressBarHost,
                Location = new Point(ProgressBarHostDragGutter, ProgressBarHostDragGutter),
                Size = new Size(_layout.ProgressBarWidth, _layout.ProgressBarHeight),
                DrawImage = false,
                Border = true,
                BorderColour = Color.FromArgb(80, 60, 40),
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };
            // Inset one pixel inside the border and starting at zero width. SetProgress sizes it,
            // and ProgressFill_BeforeDraw paints it.
            _progressFill = new MirControl
            {
                Parent = _progressBack,
                Location = new Point(1, 1),
                Size = new Size(0, _layout.ProgressBarHeight - 2),
                NotControl = true,
            };
            _progressFill.BeforeDraw += ProgressFill_BeforeDraw;

            // Covers the same inner area as the fill so the centered percent sits over the bar.
            _progressPercentLabel = new MirLabel
            {
                Parent = _progressBack,
                Location = new Point(1, 0),
                Size = new Size(_layout.ProgressBarWidth - 2, _layout.ProgressBarHeight - 2),
                Font = new Font(Settings.FontName, 9f),
                ForeColour = Color.Gainsboro,
                NotControl = true,
                // MirLabel.OutLine defaults to true; native trade-craft HUD draws plain centered % (no 8-way outline).
                OutLine = false,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPadding,
            };

            // Prguse3 index 244/245/246 is the idle/hover/pressed fill-materials button; its true size is used when available.
            Size fillMatsUiSize = new Size(150, 22);
            // Keeps the 150 by 22 fallback when the library is missing or reports an empty size.
            if (Libraries.Prguse3 != null)
            {
                Size trueFillMatsIdle = Libraries.Prguse3.GetTrueSize(244);
                if (trueFillMatsIdle.Width > 0 && trueFillMatsIdle.Height > 0)
                    fillMatsUiSize = trueFillMatsIdle;
            }
            _fillMatsTestButton = new MirButton
            {
                Parent = this,
                Library = Libraries.Prguse3,
                Index = 244,
                HoverIndex = 245,
                PressedIndex = 246,
                Size = fillMatsUiSize,
                Sound = SoundList.ButtonA,
                Hint = "Auto-fill trade materials from bag, belt, or profession bag (stackables need at least the recipe count in one cell).",
                ParentDragOverflowPixels = LayoutEditParentDragOverflowPixels,
            };
            // Must run after Size is set, because the X is computed from the button's width.
            LayoutFillMatsButton();
            // The parameterless overload reports failures and success in chat.
            _fillMatsTestButton.Click += (o, e) => TryAutoFillFromInventory();

            // The hit area takes the true size of the normal icon, or 36 by 32 when that is not
            // available.
            Size autocraftHitSize = new Size(36, 32);
            if (Libraries.Title != null)
            {
                Size trueAutocraftCraft = Libraries.Title.GetTrueSize(AutocraftButtonNormalIndex);
                if (trueAutocraftCraft.Width > 0 && trueAutocraftCraft.Height > 0)
                    autocraftHitSize = trueAutocraftCraft;
            }
            // Stays hidden until LayoutAutocraftButton finds the selected recipe on a visible row.
            _autocraftHit = new MirControl
            {
                Parent = this,
                Size = autocraftHitSize,
                Visible = false,
                Sound = SoundList.ButtonA,
                Hint = "Autocraft selected recipe (click again to cancel).",
            };
            _autocraftHit.Click += AutocraftButton_Click;
            _autocraftIcon = new MirButton
            {
                Parent = _autocraftHit,
                Library = Libraries.Title,
                Index = AutocraftButtonNormalIndex,
                HoverIndex = AutocraftButtonNormalIndex + 1,
                PressedIndex = AutocraftButtonNormalIndex + 2,
                NotControl = true,
                DrawImage = true,
            };
            // Centers the icon in the hit area; Math.Max keeps the offset from going negative when
            // the icon is larger.
            if (Libraries.Title != null)
            {
                Size trueAutocraftIcon = Libraries.Title.GetTrueSize(AutocraftButtonNormalIndex);
                if (trueAutocraftIcon.Width > 0 && trueAutocraftIcon.Height > 0)
                {
                    _autocraftIcon.Location = new Point(
                        Math.Max(0, (autocraftHitSize.Width - trueAutocraftIcon.Width) / 2),
                        Math.Max(0, (autocraftHitSize.Height - trueAutocraftIcon.Height) / 2));
                }
            }

            // Does not take input and stays hidden outside BarWait; UpdateAutocraftChannelBar
            // toggles it.
            _autocraftChannelHost = new MirControl
            {
                Parent = this,
                Size = new Size(AutocraftChannelTrackWidth, AutocraftChannelBarHeight),
                Visible = false,
                NotControl = true,
            };
            _autocraftChannelTrack = new MirImageControl
            {
                Parent = _autocraftChannelHost,
                Library = Libraries.Prguse2,
                Index = 424,
                Location = Point.Empty,
                NotControl = true,
            };
            // Do not draw Prguse2 423 over the whole track — that was the solid gold width behind every ANI map.
            _autocraftChannelFill = new MirControl
            {
                Parent = _autocraftChannelHost,
                Location = Point.Empty,
                Size = new Size(0, AutocraftChannelBarHeight),
                NotControl = true,
            };
            // The fill has no image of its own; its BeforeDraw handler paints a crop of the
            // library image matching its current width.
            _autocraftChannelFill.BeforeDraw += AutocraftChannelFill_BeforeDraw;
            _autocraftChannelLabel = new MirLabel
            {
                Parent = _autocraftChannelHost,
                AutoSize = false,
                BackColour = Color.Transparent,
                Font = new Font(Settings.FontName, 9f, FontStyle.Bold),
                ForeColour = Color.White,
                NotControl = true,
                OutLine = true,
                DrawFormat = TextFormatFlags.NoPadding,
            };
            // Positions the bar from the craft button's current location;
            // UpdateAutocraftChannelBar repeats this on every tick while the bar shows.
            LayoutAutocraftChannelBar();

            if (_shellCraft != null) _shellCraft.Click += ShellCraft_Click;
            if (_up != null) _up.Click += (o, e) => Scroll(-1);
            if (_down != null) _down.Click += (o, e) => Scroll(1);

            // Hiding asks for an autocraft cancel, which waits for an in-flight craft. Showing
            // requests a fresh recipe list, but only while the shell itself is visible.
            VisibleChanged += (o, e) =>
            {
                if (!Visible)
                {
                    RequestAutocraftCancel(null);
                    return;
                }
                if (Parent != null && Parent.Visible)
                    Network.Enqueue(new RequestTradeProfessionRecipes { Profession = (byte)_profession });
            };
            // Disposal cancels autocraft at once and drops the registry entry.
            Disposing += TradeProfessionCraftingPanel_Disposing;
            // Each movable group reports its new coordinates to chat after a drag in edit mode.
            RegisterLayoutDragReporter(_recipeColumnHost, EmitRecipeLayoutChat);
            RegisterLayoutDragReporter(_materialRowHost, EmitMaterialLayoutChat);
            RegisterLayoutDragReporter(_outputHost, EmitOutputLayoutChat);
            RegisterLayoutDragReporter(_tierLabel, EmitTierLayoutChat);
            RegisterLayoutDragReporter(_progressBarHost, EmitProgressLayoutChat);
            RegisterLayoutDragReporter(_fillMatsTestButton, EmitFillButtonLayoutChat);
            // Raises these children above siblings created before them so they are drawn and hit
            // first.
            _description.BringToFront();
            _detailDescription.BringToFront();
            _progressBarHost.BringToFront();
            _fillMatsTestButton.BringToFront();
            _tierLabel.BringToFront();
            _autocraftHit.BringToFront();
            _autocraftChannelHost.BringToFront();
            // A panel created while edit mode is on becomes draggable at once instead of waiting
            // for the next toggle.
            if (LayoutEditModeEnabled)
                SyncLayoutEditMode();
        }

        /// <summary>
        /// Uses CancelAutocraft, not RequestAutocraftCancel, because a disposed panel can no longer
        /// receive the result a deferred cancel would wait for.
        /// </summary>
        private void TradeProfessionCraftingPanel_Disposing(object sender, EventArgs e)
        {
            CancelAutocraft(null);
            if (ByProfessionByte.TryGetValue((byte)_profession, out TradeProfessionCraftingPanel mapped) && ReferenceEquals(mapped, this))
                ByProfessionByte.Remove((byte)_profession);
        }

        /// <summary>
        /// Records the control's location on mouse down and calls emit on mouse up only if it
        /// moved, so plain clicks print nothing. Both handlers do nothing outside edit mode.
        /// </summary>
        private void RegisterLayoutDragReporter(MirControl c, Action emit)
        {
            // Captured by both lambdas, so each registered control keeps its own start point.
            Point dragStart = Point.Empty;
            c.MouseDown += (o, e) =>
            {
                if (!LayoutEditModeEnabled) return;
                dragStart = c.Location;
            };
            c.MouseUp += (o, e) =>
            {
                if (!LayoutEditModeEnabled) return;
                if (c.Location != dragStart) emit();
            };
        }

        /// <summary>Absolute TradeCraft coords of <see cref="_recipeColumnHost"/> top-left + recipe cell inset matches non-edit layout (same as _layout.RecipeColumnX/RecipeRowBaseY when not dragging). Paste as TradeProfessionCraftingLayout fields RecipeColumnX / RecipeRowBaseY for the shown profession.</summary>
        private void EmitRecipeLayoutChat()
        {
            // Adds the gutter back so the report is the cell column X, matching RecipeColumnX.
            // Example: a host dragged to X 120 reports 134.
            int recipeCellAbsX = _recipeColumnHost.Location.X + RecipeHostDragGutter;
            int recipeCellAbsY = _recipeColumnHost.Location.Y;
            EmitLayoutChat(string.Format(
                    "[TradeCraftLayout] {0} RecipeColumn=({1},{2}) RecipeRowPitch={3} DescriptionGap={4} DescriptionYOffset={5}",
                    _profession,
                    recipeCellAbsX,
                    recipeCellAbsY,
                    _layout.RecipeRowPitch,
                    _layout.DescriptionGapAfterRecipeCell,
                    _layout.DescriptionVerticalOffsetFromRow));
        }

        /// <summary>Final material cell 0 absolute coords (matches <see cref="TradeProfessionCraftingLayout.MaterialRowX"/>/<see cref="TradeProfessionCraftingLayout.MaterialRowY"/> when identity).</summary>
        private void EmitMaterialLayoutChat()
        {
            int matAbsX = _materialRowHost.Location.X + MaterialHostDragGutter;
            int matAbsY = _materialRowHost.Location.Y;
            EmitLayoutChat(string.Format(
                "[TradeCraftLayout] {0} MaterialRow=({1},{2}) MaterialSlotStepX={3}",
                _profession,
                matAbsX,
                matAbsY,
                _layout.MaterialSlotStepX));
        }

        private void EmitOutputLayoutChat()
        {
            // Adds the padding on both axes to report the preview cell's position, not the host's.
            int outX = _outputHost.Location.X + OutputHostPad;
            int outY = _outputHost.Location.Y + OutputHostPad;
            EmitLayoutChat(string.Format("[TradeCraftLayout] {0} OutputPreview=({1},{2})",
                _profession, outX, outY));
        }

        /// <summary>
        /// Tier line uses BaseY.
        /// TierOffsetXFromCenter is relative to the dialog’s horizontal center (often negative: label sits left of center).
        /// Re-anchor: TierLabelAbsoluteX = TierOffsetXFromCenter + (Size.Width - labelWidth) / 2.
        /// </summary>
        private void EmitTierLayoutChat()
        {
            int tierX = _tierLabel.Location.X;
            int tierY = _tierLabel.Location.Y;
            // Uses the same centering formula as LayoutTierHeader. Example: a dialog 500 wide with
            // a label 120 wide centers at 190, so a label dragged to X 150 reports an offset of
            // -40.
            int naturalCenteredX = Math.Max(8, (Size.Width - _tierLabel.Size.Width) / 2);
            int tierOffsetFromCenter = tierX - naturalCenteredX;
            EmitLayoutChat(string.Format(
                "[TradeCraftLayout] {0} TierBaseY={1} TierOffsetXFromCenter={2} TierLabelAbsoluteX={3} (label X={4})",
                _profession,
                tierY,
                tierOffsetFromCenter,
                _layout.TierLabelAbsoluteX,
                tierX));
        }

        /// <summary>Absolute coords of <see cref="_progressBack"/> inside dialog / bar art (matches <see cref="TradeProfessionCraftingLayout.ProgressBarX"/> / ProgressBarY when unchanged). Copy into layout.</summary>
        private void EmitProgressLayoutChat()
        {
            // Adds the gutter on both axes to report the bar art's top-left rather than the
            // host's.
            int barAbsX = _progressBarHost.Location.X + ProgressBarHostDragGutter;
            int barAbsY = _progressBarHost.Location.Y + ProgressBarHostDragGutter;
            int barW = _progressBack.Size.Width;
            int barH = _progressBack.Size.Height;
            EmitLayoutChat(string.Format(
                "[TradeCraftLayout] {0} ProgressBarX={1} ProgressBarY={2} ProgressBarWidth={3} ProgressBarHeight={4} (paste into TradeProfessionCraftingLayout.For for {0}; host top-left=({5},{6}))",
                _profession,
                barAbsX,
                barAbsY,
                barW,
                barH,
                _progressBarHost.Location.X,
                _progressBarHost.Location.Y));
        }

        private void EmitFillButtonLayoutChat()
        {
            // The fill button has no host, so its own location is reported as is.
            EmitLayoutChat(string.Format(
                "[TradeCraftLayout] {0} FillMatsButton=({1},{2})",
                _profession,
                _fillMatsTestButton.Location.X,
                _fillMatsTestButton.Location.Y));
        }

        private static void EmitLayoutChat(string text)
        {
            // Does nothing when no scene or chat dialog exists.
            GameScene.Scene?.ChatDialog?.ReceiveChat(text, ChatType.System, false);
        }

        /// <summary>
        /// Hosts gain both drag and a visible outline. The tier label and fill button only become
        /// movable, because they have no host to outline.
        /// </summary>
        private void SyncLayoutEditMode()
        {
            bool edit = LayoutEditModeEnabled;
            _recipeColumnHost.Movable = edit;
            _recipeColumnHost.Border = edit;
            _materialRowHost.Movable = edit;
            _materialRowHost.Border = edit;
            _outputHost.Movable = edit;
            _outputHost.Border = edit;
            _tierLabel.Movable = edit;
            _progressBarHost.Movable = edit;
            _progressBarHost.Border = edit;
            _fillMatsTestButton.Movable = edit;
            // _autocraftHit stays non-movable (used for cancel).
        }

        /// <summary>
        /// Places the detail box above the progress bar. Example without compact mode and a layout
        /// offset of 0: extraVertical 28 gives height 160 - 28 + 6 = 138, X = ProgressBarX + 38, Y
        /// = ProgressBarY - 144 and width = ProgressBarWidth - 28. In compact mode: height 148, X =
        /// ProgressBarX - 2, Y = ProgressBarY - 126, width = ProgressBarWidth + 64.
        /// </summary>
        private void LayoutDetailDescription()
        {
            // Returns early if the label does not exist yet or is disposed.
            if (_detailDescription == null || _detailDescription.IsDisposed) return;
            int extraVertical = DetailBoxVerticalOffset + _layout.DetailDescriptionVerticalOffset;
            int horizontalOffset = DetailBoxHorizontalOffset;
            int extraWidth = 0;
            int extraHeight = 0;
            if (UsesCompactDetailLayout())
            {
                extraVertical += DetailBoxVerticalOffsetCompactExtra;
                horizontalOffset = DetailBoxHorizontalOffsetCompact;
                extraWidth = DetailBoxExtraWidthCompact;
                extraHeight = DetailBoxExtraHeightCompact;
            }

            int boxUp = DetailBoxHeightAboveProgress;
            int h = 160 - extraVertical + 6 + extraHeight;
            _detailDescription.Location = new Point(
                _layout.ProgressBarX - AutocraftChannelPercentHorizontalNudge + horizontalOffset,
                _layout.ProgressBarY - boxUp + extraVertical);
            _detailDescription.Size = new Size(
                _layout.ProgressBarWidth + 20 - horizontalOffset + extraWidth,
                h);
        }

        /// <summary>
        /// Puts the button's right edge 8 px left of the bar and centers it vertically on the
        /// nudged bar row. Example: ProgressBarX 200 and a 150 px button give X 42, and a 12 px bar
        /// with a 22 px button gives Y = ProgressBarY + 6 - 5. Skipped in edit mode so a dragged
        /// position is not overwritten.
        /// </summary>
        private void LayoutFillMatsButton()
        {
            if (LayoutEditModeEnabled || _fillMatsTestButton == null || _fillMatsTestButton.IsDisposed)
                return;
            int w = _fillMatsTestButton.Size.Width;
            int h = _fillMatsTestButton.Size.Height;
            int x = _layout.ProgressBarX - FillMatsButtonGapLeftOfProgressBar - w;
            int y = _layout.ProgressBarY + ProgressRowVerticalNudge + (_layout.ProgressBarHeight - h) / 2;
            _fillMatsTestButton.Location = new Point(x, y);
        }

        /// <summary>
        /// Tier uses <see cref="TradeProfessionCraftingLayout.TierLabelAbsoluteX"/> when non-negative (native X anchor).
        /// Otherwise <see cref="TradeProfessionCraftingLayout.TierOffsetXFromCenter"/> offsets from
        /// <c>(DialogWidth - labelWidth)/2</c>.
        /// </summary>
        private void LayoutTierHeader()
        {
            if (LayoutEditModeEnabled)
                return;
            if (string.IsNullOrEmpty(_tierLabel.Text))
                return;
            int baseY = _layout.TierBaseY;
            if (_layout.TierLabelAbsoluteX >= 0)
            {
                _tierLabel.Location = new Point(_layout.TierLabelAbsoluteX, baseY);
                return;
            }

            int centeredX = Math.Max(8, (Size.Width - _tierLabel.Size.Width) / 2);
            int x = centeredX + _layout.TierOffsetXFromCenter;
            _tierLabel.Location = new Point(Math.Max(4, x), baseY);
        }

        /// <summary>
        /// Moves the description beside the selected row. When that row is scrolled out, it is
        /// clamped to the first or last visible row. Example: 5 visible slots, scroll 0 and a
        /// selected index of 8 give row 8, clamped to 4.
        /// </summary>
        private void LayoutRecipeDescription()
        {
            if (_selected == null) return;
            int idx = _recipes.IndexOf(_selected);
            if (idx < 0) return;
            int row = idx - _scrollIndex;
            int clampedRow =
                row < 0
                    ? 0
                    : (row >= _layout.VisibleRecipeSlots ? _layout.VisibleRecipeSlots - 1 : row);
            _description.Location = new Point(
                50 + _layout.DescriptionGapAfterRecipeCell,
                clampedRow * _layout.RecipeRowPitch + _layout.DescriptionVerticalOffsetFromRow);
        }

        /// <summary>
        /// Hit-testing counts only visible children, topmost first, never the panel's own
        /// rectangle, so clicks on empty panel area fall through. While moving or modal the base
        /// test is used instead.
        /// </summary>
        public override bool IsMouseOver(Point p)
        {
            if (IsDisposed || !Visible) return false;
            if (Moving || Modal) return base.IsMouseOver(p);
            if (Controls == null) return false;

            // Match MirControl.IsMouseOver's z-order scan, but tolerate stale child entries during crafting refresh.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                MirControl control = Controls[i];
                if (control == null || !control.Visible) continue;
                if (control.IsMouseOver(p)) return true;
            }

            return false;
        }

        private void TryAutoFillFromInventory()
        {
            TryAutoFillFromInventory(true);
        }

        /// <summary>
        /// Validates the selection and slot count, then empties the slots before planning. Emptying
        /// unlocks the previously used sources so they are eligible again, since the search skips
        /// locked cells. The plan is then applied all or nothing.
        /// </summary>
        private bool TryAutoFillFromInventory(bool chatOnFailure)
        {
            if (_selected == null)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] Select a recipe first.", ChatType.System, false);
                return false;
            }
            if (_selected.Recipe.ItemList == null || _selected.Recipe.ItemList.Count == 0)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] This recipe has no materials.", ChatType.System, false);
                return false;
            }
            if (_selected.Recipe.ItemList.Count > _materialCells.Length)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] This recipe needs more material slots than this profession allows.", ChatType.System, false);
                return false;
            }

            GameScene.SelectedCell = null;
            MirControl.ActiveControl = null;
            ClearMaterialCells();
            return ApplyAutoFillPlan(BuildAutoFillPlan(_selected.Recipe.ItemList, chatOnFailure), chatOnFailure);
        }

        /// <summary>
        /// Fills empty material slots for autocraft when inventory contains the recipe.
        /// </summary>
        private bool TryAutoFillForAutocraft()
        {
            if (_selected?.Recipe?.ItemList == null || _selected.Recipe.ItemList.Count == 0)
                return false;
            if (_selected.Recipe.ItemList.Count > _materialCells.Length)
                return false;
            if (!CanAffordNextAutocraft(_selected.Recipe))
                return false;

            GameScene.SelectedCell = null;
            MirControl.ActiveControl = null;
            ClearMaterialCells();
            UnlockAllMaterialSourceCells();
            SyncMaterialSlotRequirements();
            return ApplyAutoFillPlan(BuildAutoFillPlan(_selected.Recipe.ItemList, chatOnFailure: false), chatOnFailure: false);
        }

        /// <summary>
        /// Picks one distinct source cell per requirement, in requirement order, so plan[i] feeds
        /// slot i. The used set stops one cell from serving two requirements even if its stack
        /// would cover both. Any miss returns null, so nothing is filled.
        /// </summary>
        private List<MirItemCell> BuildAutoFillPlan(List<CraftRequiering> requirements, bool chatOnFailure)
        {
            HashSet<MirItemCell> used = new HashSet<MirItemCell>();
            List<MirItemCell> picks = new List<MirItemCell>(requirements.Count);
            for (int i = 0; i < requirements.Count && i < _materialCells.Length; i++)
            {
                CraftRequiering req = requirements[i];
                if (req?.ItemReq == null)
                {
                    if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] Material slot mismatch.", ChatType.System, false);
                    return null;
                }
                MirItemCell source = FindInventoryCellForRequirement(req.ItemReq, req.Amount, used);
                if (source == null)
                {
                    if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat(string.Format("[Trade craft] No bag/belt/profession cell: {0} x{1} (stackables: need at least that many in one cell).", req.ItemReq.Name, req.Amount), ChatType.System, false);
                    return null;
                }

                picks.Add(source);
                used.Add(source);
            }

            // A count shortfall happens when the loop stopped at the material cell count before
            // covering every requirement.
            if (picks.Count != requirements.Count)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] Material slot mismatch.", ChatType.System, false);
                return null;
            }

            return picks;
        }

        /// <summary>
        /// Puts each planned source's item into the matching slot, records the source in OldCell
        /// and locks it so it cannot be picked again. A null plan leaves the slots untouched. The
        /// success message is shown only on the manual, chat-reporting path.
        /// </summary>
        private bool ApplyAutoFillPlan(List<MirItemCell> plan, bool chatOnFailure)
        {
            if (plan == null)
                return false;

            for (int i = 0; i < plan.Count; i++)
            {
                MirItemCell dest = _materialCells[i];
                MirItemCell source = plan[i];

                if (dest.OldCell != null)
                {
                    dest.OldCell.Locked = false;
                    dest.OldCell = null;
                }
                dest.Item = null;
                dest.Item = source.Item;
                dest.OldCell = source;
                source.Locked = true;
            }

            if (chatOnFailure)
                GameScene.Scene.ChatDialog.ReceiveChat("[Trade craft] Auto-filled materials from inventory.", ChatType.System, false);
            return true;
        }

        /// <summary>
        /// Shows only the first ItemList.Count slots and sets their required item and amount.
        /// Hidden slots get null and -1. Unlike UpdateSelectionUi, it leaves the slot hints as they
        /// are.
        /// </summary>
        private void SyncMaterialSlotRequirements()
        {
            if (_selected?.Recipe?.ItemList == null)
                return;

            for (int i = 0; i < _materialCells.Length; i++)
            {
                _materialCells[i].Visible = i < _selected.Recipe.ItemList.Count;
                if (i < _selected.Recipe.ItemList.Count)
                {
                    CraftRequiering req = _selected.Recipe.ItemList[i];
                    _materialCells[i].CraftItem = req.ItemReq;
                    _materialCells[i].CraftAmount = req.Amount;
                }
                else
                {
                    _materialCells[i].CraftItem = null;
                    _materialCells[i].CraftAmount = -1;
                }
            }
        }

        /// <summary>
        /// Unlocks every belt, bag and profession-bag cell, whether or not a material slot
        /// references it.
        /// </summary>
        private static void UnlockAllMaterialSourceCells()
        {
            foreach (MirItemCell cell in EnumerateMaterialSourceCells())
            {
                if (cell != null)
                    cell.Locked = false;
            }
        }

        /// <summary>
        /// Checks one craft's worth of each currency. A requirement of zero or less never blocks.
        /// </summary>
        private static bool CanAffordNextAutocraft(CraftingInfo recipe)
        {
            if (recipe == null)
                return false;
            if (recipe.GoldReq > 0 && GameScene.Gold < recipe.GoldReq)
                return false;
            if (recipe.ProfessionReq > 0 && GameScene.Profession < recipe.ProfessionReq)
                return false;
            if (recipe.HonorReq > 0 && GameScene.Honor < recipe.HonorReq)
                return false;
            if (recipe.ConquestReq > 0 && GameScene.Conquest < recipe.ConquestReq)
                return false;
            if (recipe.ValorPointReq > 0 && GameScene.Valor < recipe.ValorPointReq)
                return false;
            return true;
        }

        /// <summary>
        /// Yields belt cells for inventory indices below BeltIdx, then bag cells offset by BeltIdx,
        /// then the profession grid. Example: with BeltIdx 6, inventory index 6 maps to
        /// InventoryDialog.Grid[0]. It yields nothing without a user or scene, and this order
        /// decides which cell is found first.
        /// </summary>
        private static IEnumerable<MirItemCell> EnumerateMaterialSourceCells()
        {
            if (GameScene.User == null || GameScene.Scene == null) yield break;
            for (int i = 0; i < GameScene.User.Inventory.Length; i++)
            {
                MirItemCell cell = i < GameScene.User.BeltIdx ? GameScene.Scene.BeltDialog.Grid[i] : GameScene.Scene.InventoryDialog.Grid[i - GameScene.User.BeltIdx];
                if (cell != null)
                    yield return cell;
            }

            if (GameScene.Scene.InventoryDialog.ProfessionGrid == null) yield break;
            foreach (MirItemCell cell in GameScene.Scene.InventoryDialog.ProfessionGrid)
            {
                if (cell != null)
                    yield return cell;
            }
        }

        /// <summary>
        /// Stackable materials require <c>source.Count &gt;= required.Amount</c>; non-stackable materials require
        /// an exact count match when a single item is required, otherwise at least the required count.
        /// </summary>
        private static MirItemCell FindInventoryCellForRequirement(ItemInfo req, ushort count, HashSet<MirItemCell> exclude)
        {
            if (req == null) return null;

            foreach (MirItemCell cell in EnumerateMaterialSourceCells())
            {
                if (exclude.Contains(cell)) continue;
                if (cell.Item == null || cell.Locked) continue;
                if (cell.GridType != MirGridType.Inventory && cell.GridType != MirGridType.ProfessionInventory) continue;
                if (cell.Item.Info == null || cell.Item.Info.Name != req.Name) continue;

                if (req.StackSize > 1)
                {
                    if (cell.Item.Count < count) continue;
                }
                else if (count > 1)
                {
                        if (cell.Item.Count < count) continue;
                    }
                else
                {
                        if (cell.Item.Count != count) continue;
                    }

                return cell;
            }

            return null;
        }

        /// <summary>
        /// Paints library image 205 at the fill's display location and size, tinted lime, and skips
        /// the draw when the fill has no width.
        /// </summary>
        private void ProgressFill_BeforeDraw(object sender, EventArgs e)
        {
            if (_progressFill.Size.Width <= 0) return;
            Libraries.Prguse2.Draw(205, _progressFill.DisplayLocation, _progressFill.Size, Color.Lime);
        }

        /// <summary>
        /// Passes a w by h rectangle starting at the image origin, so the painted part grows with
        /// the fill width.
        /// </summary>
        private void AutocraftChannelFill_BeforeDraw(object sender, EventArgs e)
        {
            if (_autocraftChannelFill.Size.Width <= 0) return;
            int w = _autocraftChannelFill.Size.Width;
            int h = _autocraftChannelFill.Size.Height;
            Libraries.Prguse2.Draw(423, new Rectangle(0, 0, w, h), _autocraftChannelFill.DisplayLocation, Color.White, false);
        }

        /// <summary>
        /// Nudges the channel-bar % text using <see cref="AutocraftChannelPercentHorizontalNudge"/> and
        /// <see cref="AutocraftChannelPercentVerticalNudge"/> so it is easier to read against the gold fill.
        /// Run after each <see cref="MirLabel.Text"/> change (same positions, measured label size per string).
        /// </summary>
        private void LayoutAutocraftChannelPercentLabel()
        {
            if (_autocraftChannelLabel == null || string.IsNullOrEmpty(_autocraftChannelLabel.Text)) return;
            Size measured = TextRenderer.MeasureText(
                CMain.Graphics, _autocraftChannelLabel.Text, _autocraftChannelLabel.Font);
            if (_autocraftChannelLabel.OutLine)
            {
                measured = new Size(
                    measured.Width + _autocraftChannelLabel.OutLineSize * 2,
                    measured.Height + _autocraftChannelLabel.OutLineSize * 2);
            }

            int x = (AutocraftChannelFillMaxWidth - measured.Width) / 2
                  + AutocraftChannelPercentHorizontalNudge;
            int y = (AutocraftChannelBarHeight - measured.Height) / 2
                  + AutocraftChannelPercentVerticalNudge;
            _autocraftChannelLabel.Location = new Point(Math.Max(0, x), Math.Max(0, y));
            _autocraftChannelLabel.Size = measured;
        }

        /// <summary>
        /// Switches the icon between the normal and cancel image sets, each using index +1 and +2
        /// for hover and pressed. It then resizes the hit area to the chosen image's true size and
        /// moves the icon to its origin. Resizing is skipped when the library or size is
        /// unavailable.
        /// </summary>
        private void UpdateAutocraftButtonAppearance()
        {
            if (_autocraftHit == null || _autocraftIcon == null) return;
            bool cancelMode = IsAutocraftActive();
            int index = cancelMode ? AutocraftButtonCancelIndex : AutocraftButtonNormalIndex;
            _autocraftIcon.Index = index;
            _autocraftIcon.HoverIndex = index + 1;
            _autocraftIcon.PressedIndex = index + 2;
            _autocraftHit.Hint = cancelMode
                ? "Cancel autocraft (current craft will finish first)."
                : "Autocraft selected recipe (click again to cancel).";
            if (Libraries.Title == null) return;
            Size trueSize = Libraries.Title.GetTrueSize(index);
            if (trueSize.Width <= 0 || trueSize.Height <= 0) return;
            _autocraftHit.Size = trueSize;
            _autocraftIcon.Location = Point.Empty;
        }

        /// <summary>Centers the channel HUD horizontally on the craft button and places it above that button.</summary>
        private void LayoutAutocraftChannelBar()
        {
            if (_autocraftChannelHost == null || _shellCraft == null)
                return;
            var shellCraftCenterX = _shellCraft.Location.X + _shellCraft.Size.Width / 2;
            var halfTrackWidth = AutocraftChannelTrackWidth / 2;
            int x = shellCraftCenterX - halfTrackWidth + AutocraftChannelOffsetRight;
            int y = _shellCraft.Location.Y - AutocraftChannelAboveCraftButton - AutocraftChannelBarHeight;
            _autocraftChannelHost.Location = new Point(x, y);
        }

        /// <summary>
        /// Shown only in BarWait with an end time set. Fill width and percent both come from
        /// elapsed time clamped to the bar duration. Example: duration 1000 with 400 ms remaining
        /// gives 600 elapsed, fill (int)(148 * 0.6) = 88 and "60%".
        /// </summary>
        private void UpdateAutocraftChannelBar()
        {
            if (_autocraftChannelHost == null)
                return;
            bool show = _autocraftPhase == AutocraftPhase.BarWait && _autocraftBarEndTime > 0;
            _autocraftChannelHost.Visible = show;
            if (!show)
                return;

            /* Re-anchor to the craft button on every tick. */
            LayoutAutocraftChannelBar();

            long now = CMain.Time;
            long remainingMs = _autocraftBarEndTime - now;
            long elapsedMs = _autocraftBarDurationMs - remainingMs;
            if (elapsedMs < 0) elapsedMs = 0;
            if (elapsedMs > _autocraftBarDurationMs) elapsedMs = _autocraftBarDurationMs;

            int fillWidth = (int)(AutocraftChannelFillMaxWidth * (elapsedMs / (double)_autocraftBarDurationMs));
            if (fillWidth > AutocraftChannelFillMaxWidth) fillWidth = AutocraftChannelFillMaxWidth;
            if (fillWidth < 0) fillWidth = 0;
            _autocraftChannelFill.Size = new Size(fillWidth, AutocraftChannelBarHeight);

            int pct = _autocraftBarDurationMs > 0
                ? (int)((elapsedMs * 100L) / _autocraftBarDurationMs)
                : 0;
            if (pct < 0) pct = 0;
            if (pct > 100) pct = 100;
            _autocraftChannelLabel.Text = pct + "%";
            LayoutAutocraftChannelPercentLabel();
            _autocraftChannelLabel.BringToFront();
            _autocraftChannelHost.BringToFront();
        }

        /// <summary>
        /// Walking, running, jumping, stances and mounted movement count as movement for autocraft.
        /// </summary>
        private static bool IsAutocraftMovementAction(MirAction action)
        {
            switch (action)
            {
                case MirAction.Move:
                case MirAction.Run:
                case MirAction.Jump:
                case MirAction.Stance:
                case MirAction.Stance2:
                case MirAction.MountWalking:
                case MirAction.MountRunning:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reports movement if the current or map location differs from the anchor, if a movement
        /// target is pending, or if the current, queued or fed action is a movement action. Without
        /// a user it reports none.
        /// </summary>
        private bool HasAutocraftMovement()
        {
            UserObject user = GameScene.User;
            if (user == null) return false;
            if (user.CurrentLocation != _autocraftAnchorLocation || user.MapLocation != _autocraftAnchorLocation)
                return true;
            if (user.Movement != user.CurrentLocation)
                return true;
            if (IsAutocraftMovementAction(user.CurrentAction))
                return true;
            if (user.QueuedAction != null && IsAutocraftMovementAction(user.QueuedAction.Action))
                return true;
            for (int i = 0; i < user.ActionFeed.Count; i++)
            {
                if (IsAutocraftMovementAction(user.ActionFeed[i].Action))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Blocked while autocraft is active. Otherwise it sends the selected recipe with the
        /// material IDs in slot order. The slots are cleared later by ApplyCraftResult, not here.
        /// </summary>
        private void ShellCraft_Click(object sender, EventArgs e)
        {
            if (IsAutocraftActive())
            {
                GameScene.Scene.ChatDialog.ReceiveChat("Autocraft is running — wait or cancel it first.", ChatType.System, false);
                return;
            }
            if (!TryCollectCraftMaterials(out List<ulong> mats)) return;
            Network.Enqueue(new StartTradeProfessionCraft
            {
                Profession = (byte)_profession,
                RecipeUniqueIndex = _selected.Recipe.UniqueIndex,
                MaterialUniqueIds = mats
            });
        }

        /// <summary>
        /// Collects slot item unique IDs in requirement order and fails when any required slot is
        /// empty. On failure, mats is null or holds the IDs gathered so far, and callers must not
        /// use it.
        /// </summary>
        private bool TryCollectCraftMaterials(out List<ulong> mats, bool chatOnFailure = true)
        {
            mats = null;
            if (_selected == null)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("Select a recipe first.", ChatType.System, false);
                return false;
            }
            if (_selected.Recipe.ItemList != null && _selected.Recipe.ItemList.Count > _materialCells.Length)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("This recipe needs more material slots than this profession allows.", ChatType.System, false);
                return false;
            }
            mats = new List<ulong>();
            for (int i = 0; i < _selected.Recipe.ItemList.Count && i < _materialCells.Length; i++)
            {
                if (_materialCells[i].Item == null)
                {
                    if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("Fill all material slots.", ChatType.System, false);
                    return false;
                }
                mats.Add(_materialCells[i].Item.UniqueID);
            }
            if (mats.Count != _selected.Recipe.ItemList.Count)
            {
                if (chatOnFailure) GameScene.Scene.ChatDialog.ReceiveChat("Fill all material slots.", ChatType.System, false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any scroll requests an autocraft cancel. Example: 12 recipes with 5 visible clamp the
        /// index to 0 through 7.
        /// </summary>
        private void Scroll(int delta)
        {
            if (IsAutocraftActive()) RequestAutocraftCancel(null);
            int maxIdx = Math.Max(0, _recipes.Count - _layout.VisibleRecipeSlots);
            _scrollIndex = Math.Max(0, Math.Min(maxIdx, _scrollIndex + delta));
            RefreshRecipeRows();
            LayoutRecipeDescription();
        }

        /// <summary>
        /// Clicks on rows beyond the list are ignored. Picking a different recipe during autocraft
        /// requests a cancel, while picking the same recipe keeps the run going.
        /// </summary>
        private void SelectRecipeByRow(int row)
        {
            int idx = _scrollIndex + row;
            if (idx < 0 || idx >= _recipes.Count) return;
            if (IsAutocraftActive() && _selected != null && _recipes[idx].Recipe.UniqueIndex != _autocraftRecipeUniqueIndex)
                RequestAutocraftCancel(null);
            _selected = _recipes[idx];
            UpdateSelectionUi();
        }

        /// <summary>
        /// Ignores lists for other professions and remembers the selection by UniqueIndex before
        /// replacing the list. The selection and scroll are restored before rows are redrawn,
        /// because the rows read _scrollIndex. The tier text is set before LayoutTierHeader, which
        /// needs the text to size the label.
        /// </summary>
        public void ApplyServerList(TradeProfessionRecipeList p)
        {
            if (p.Profession != (byte)_profession) return;
            int? keepRecipeUniqueIndex = _selected?.Recipe?.UniqueIndex;
            int previousScrollIndex = _scrollIndex;
            // Clears every entry of the scene-wide preview slot array before the new list is
            // shown.
            for (int i = 0; i < GameScene.TradeProfessionPreviewSlots.Length; i++)
                GameScene.TradeProfessionPreviewSlots[i] = null;
            // A null recipe list is treated as empty.
            _recipes = (p.Recipes ?? new List<TradeProfessionRecipeInfo>()).OrderBy(r => r.Recipe.UniqueIndex).ToList();
            RestoreRecipeSelection(keepRecipeUniqueIndex, previousScrollIndex);

            _tierLabel.Text = string.Format("Tier {0}  |  Crafts: {1}", p.CurrentTier, p.TotalCrafts);
            LayoutTierHeader();
            LayoutFillMatsButton();
            SetProgress(p.ProgressNumerator, p.ProgressDenominator);

            RefreshRecipeRows();
            UpdateSelectionUi();
        }

        /// <summary>
        /// Keeps the kept recipe on screen with as little scrolling as possible. Example with 5
        /// visible slots and a previous scroll of 3: the recipe at index 1 scrolls to 1, at index
        /// 10 scrolls to min(max, 6), and at index 5 stays at 3, clamped to the maximum. If the
        /// recipe is gone, the first recipe is selected at scroll 0.
        /// </summary>
        private void RestoreRecipeSelection(int? keepRecipeUniqueIndex, int previousScrollIndex)
        {
            if (keepRecipeUniqueIndex != null)
            {
                _selected = _recipes.FirstOrDefault(r => r.Recipe.UniqueIndex == keepRecipeUniqueIndex.Value);
            }

            if (_selected == null)
            {
                _scrollIndex = 0;
                _selected = _recipes.FirstOrDefault();
                return;
            }

            int idx = _recipes.IndexOf(_selected);
            if (idx < 0)
            {
                _scrollIndex = 0;
                _selected = _recipes.FirstOrDefault();
                return;
            }

            int maxScrollIndex = Math.Max(0, _recipes.Count - _layout.VisibleRecipeSlots);
            if (idx < previousScrollIndex)
            {
                _scrollIndex = idx;
            }
            else if (idx >= previousScrollIndex + _layout.VisibleRecipeSlots)
            {
                _scrollIndex = Math.Min(maxScrollIndex, idx - _layout.VisibleRecipeSlots + 1);
            }
            else
            {
                _scrollIndex = Math.Min(maxScrollIndex, previousScrollIndex);
            }
        }

        /// <summary>
        /// Every result updates the tier and progress, clears the slots and unlocks all source
        /// cells. The autocraft check is read before clearing; if it holds, the loop handles the
        /// result. Otherwise the slots are rebuilt and a State of 0 is reported as a failure.
        /// </summary>
        public void ApplyCraftResult(TradeProfessionCraftResult p)
        {
            _tierLabel.Text = string.Format("Tier {0}  |  Crafts: {1}", p.CurrentTier, p.TotalCrafts);
            LayoutTierHeader();
            LayoutFillMatsButton();
            SetProgress(p.ProgressNumerator, p.ProgressDenominator);

            bool autocraftServerWait = _autocraftPhase == AutocraftPhase.ServerWait && ReferenceEquals(ActiveAutocraftPanel, this);
            ClearMaterialCells();
            UnlockAllMaterialSourceCells();

            if (autocraftServerWait)
            {
                OnAutocraftCraftResult(p);
            }
            else
            {
                if (_selected != null)
                    UpdateSelectionUi();
                if (p.State == 0)
                    GameScene.Scene.ChatDialog.ReceiveChat("Trade craft failed.", ChatType.System, false);
            }
        }

        /// <summary>
        /// A denominator of zero becomes 1, and the ratio is capped at 1. Example: an inner width
        /// of 198 with 3 of 4 gives a fill of (int)148.5 = 148 and "75%".
        /// </summary>
        private void SetProgress(uint num, uint den)
        {
            if (den == 0) den = 1;
            int innerWidth = Math.Max(0, _progressBack.Size.Width - 2);
            int innerHeight = Math.Max(1, _progressBack.Size.Height - 2);
            int w = (int)(innerWidth * Math.Min(1.0, num / (double)den));
            w = Math.Max(0, Math.Min(innerWidth, w));
            _progressFill.Size = new Size(w, innerHeight);
            double pct = 100.0 * Math.Min(1.0, num / (double)den);
            _progressPercentLabel.Size = new Size(innerWidth, innerHeight);
            _progressPercentLabel.Text = string.Format("{0:0}%", pct);
        }

        /// <summary>
        /// Each visible row gets a display item built from the recipe output, with full durability
        /// and the recipe amount as its count. Rows past the list or with no output item are
        /// hidden. The autocraft button is then moved, since the selected row may have shifted.
        /// </summary>
        private void RefreshRecipeRows()
        {
            for (int i = 0; i < _layout.VisibleRecipeSlots; i++)
            {
                int idx = _scrollIndex + i;
                if (idx < _recipes.Count && _recipes[idx].Recipe.Item != null)
                {
                    _recipeCells[i].Item = new UserItem(_recipes[idx].Recipe.Item)
                    {
                        MaxDura = _recipes[idx].Recipe.Item.Durability,
                        CurrentDura = _recipes[idx].Recipe.Item.Durability,
                        Count = _recipes[idx].Recipe.Amount,
                    };
                    _recipeCells[i].Visible = true;
                }
                else
                {
                    _recipeCells[i].Item = null;
                    _recipeCells[i].Visible = false;
                }
            }

            LayoutAutocraftButton();
        }

        /// <summary>
        /// Resets every slot, which unlocks linked sources and drops any filled materials, then
        /// marks the required ones with item, amount and hint. Any selection change therefore
        /// empties the material slots.
        /// </summary>
        private void UpdateSelectionUi()
        {
            if (_selected == null)
            {
                _description.Text = string.Empty;
                _detailDescription.Text = "Select a recipe to view requirements.";
                _outputPreview.Item = null;
                ClearMaterialCells();
                LayoutAutocraftButton();
                return;
            }

            _description.Text = string.Format("{0}\nChance: {1}%  Tier req: {2}", _selected.Recipe.Item.FriendlyName,
                _selected.Recipe.Chance, _selected.RecipeTierRequired);
            _detailDescription.Text = BuildRecipeDetailText(_selected);
            _outputPreview.Item = new UserItem(_selected.Recipe.Item)
            {
                MaxDura = _selected.Recipe.Item.Durability,
                CurrentDura = _selected.Recipe.Item.Durability,
                Count = _selected.Recipe.Amount,
            };

            for (int i = 0; i < _materialCells.Length; i++)
            {
                if (_materialCells[i].OldCell != null)
                {
                    _materialCells[i].OldCell.Locked = false;
                    _materialCells[i].OldCell = null;
                }
                _materialCells[i].Item = null;
                _materialCells[i].CraftItem = null;
                _materialCells[i].CraftAmount = -1;
                _materialCells[i].Hint = string.Empty;
                _materialCells[i].Visible = i < _selected.Recipe.ItemList.Count;
                if (i < _selected.Recipe.ItemList.Count)
                {
                    CraftRequiering req = _selected.Recipe.ItemList[i];
                    _materialCells[i].CraftItem = req.ItemReq;
                    _materialCells[i].CraftAmount = req.Amount;
                    _materialCells[i].Hint = string.Format("[Required Material]\n{0}\nAmount: {1}", req.ItemReq.Name, req.Amount);
                }
            }

            LayoutRecipeDescription();
            LayoutAutocraftButton();
        }

        /// <summary>
        /// Places the button left of the recipe host on the selected row, using the host's current
        /// location so it follows a dragged host. Example: host X 86 and a 40 px button give X 24;
        /// row 2 at pitch 40 with a 28 px button gives Y = host Y + 80 + 2. It is hidden for
        /// recipes without materials or rows scrolled out of view.
        /// </summary>
        private void LayoutAutocraftButton()
        {
            if (_autocraftHit == null) return;
            if (_selected == null || _selected.Recipe.ItemList == null || _selected.Recipe.ItemList.Count == 0)
            {
                _autocraftHit.Visible = false;
                return;
            }
            int idx = _recipes.IndexOf(_selected);
            if (idx < 0)
            {
                _autocraftHit.Visible = false;
                return;
            }
            int row = idx - _scrollIndex;
            if (row < 0 || row >= _layout.VisibleRecipeSlots)
            {
                _autocraftHit.Visible = false;
                return;
            }

            int buttonWidth = _autocraftHit.Size.Width;
            int buttonHeight = _autocraftHit.Size.Height;
            int x = _recipeColumnHost.Location.X - buttonWidth - AutocraftButtonLeftGap;
            int y = _recipeColumnHost.Location.Y + row * _layout.RecipeRowPitch + Math.Max(0, (32 - buttonHeight) / 2);
            _autocraftHit.Location = new Point(x, y);
            _autocraftHit.Visible = true;
            UpdateAutocraftButtonAppearance();
            _autocraftHit.BringToFront();
        }

        /// <summary>
        /// Lists the name, chance and tier, then one line per nonzero currency (level only when
        /// positive), a blank line and the materials.
        /// </summary>
        private string BuildRecipeDetailText(TradeProfessionRecipeInfo selected)
        {
            if (selected?.Recipe?.Item == null) return string.Empty;
            CraftingInfo recipe = selected.Recipe;
            List<string> lines = new List<string>();
            lines.Add(recipe.Item.FriendlyName);
            lines.Add(string.Format("Chance: {0}%  |  Tier req: {1}", recipe.Chance, selected.RecipeTierRequired));

            if (recipe.GoldReq != 0)
                lines.Add(string.Format("Gold: {0:#,##0}", recipe.GoldReq));
            if (recipe.LevelReq > 0)
                lines.Add(string.Format("Level required: {0}", recipe.LevelReq));
            if (recipe.ProfessionReq != 0)
                lines.Add(string.Format("Profession points: {0:#,##0}", recipe.ProfessionReq));
            if (recipe.HonorReq != 0)
                lines.Add(string.Format("Honor: {0:#,##0}", recipe.HonorReq));
            if (recipe.ConquestReq != 0)
                lines.Add(string.Format("Conquest: {0:#,##0}", recipe.ConquestReq));
            if (recipe.ValorPointReq != 0)
                lines.Add(string.Format("Valor: {0:#,##0}", recipe.ValorPointReq));

            lines.Add(string.Empty);
            if (recipe.ItemList != null && recipe.ItemList.Count > 0)
            {
                lines.Add("Required materials:");
                AppendMaterialLines(lines, recipe.ItemList);
            }
            else
            {
                lines.Add("No materials required.");
            }

            return string.Join("\n", lines);
        }

        /// <summary>
        /// Skips null entries. In compact mode entries are paired: three entries give "  A x2, B
        /// x1" and then "  C x5".
        /// </summary>
        private void AppendMaterialLines(List<string> lines, List<CraftRequiering> itemList)
        {
            List<string> materialEntries = new List<string>();
            for (int i = 0; i < itemList.Count; i++)
            {
                CraftRequiering req = itemList[i];
                if (req?.ItemReq == null) continue;
                materialEntries.Add(string.Format("{0} x{1}", req.ItemReq.Name, req.Amount));
            }

            if (UsesCompactDetailLayout())
            {
                for (int i = 0; i < materialEntries.Count; i += 2)
                {
                    if (i + 1 < materialEntries.Count)
                    {
                        lines.Add("  " + materialEntries[i] + ", " + materialEntries[i + 1]);
                    }
                    else
                    {
                        lines.Add("  " + materialEntries[i]);
                    }
                }
                return;
            }

            for (int i = 0; i < materialEntries.Count; i++)
            {
                lines.Add("  " + materialEntries[i]);
            }
        }

        /// <summary>
        /// Empties every slot and unlocks the source each one held, so the inventory cells become
        /// usable again.
        /// </summary>
        private void ClearMaterialCells()
        {
            foreach (MirItemCell cell in _materialCells)
            {
                if (cell.OldCell != null)
                {
                    cell.OldCell.Locked = false;
                    cell.OldCell = null;
                }
                cell.Item = null;
            }
        }

        /// <summary>
        /// Clicking during a run requests a cancel. Otherwise it opens an amount box ranging from 1
        /// to min(9999, the computed maximum), and the OK click starts the run.
        /// </summary>
        private void AutocraftButton_Click(object sender, EventArgs e)
        {
            if (IsAutocraftActive())
            {
                RequestAutocraftCancel("Autocraft cancelled.");
                return;
            }
            if (_selected == null || _selected.Recipe.ItemList == null || _selected.Recipe.ItemList.Count == 0)
            {
                GameScene.Scene.ChatDialog.ReceiveChat("[Autocraft] Select a recipe with materials first.", ChatType.System, false);
                return;
            }
            int maxRuns = ComputeMaxAutocraftCount(_selected);
            if (maxRuns < 1)
            {
                GameScene.Scene.ChatDialog.ReceiveChat("[Autocraft] Not enough materials or gold to autocraft.", ChatType.System, false);
                return;
            }

            int picImage = _selected.Recipe.Item?.Image ?? 0;
            MirAmountBox amountBox = new MirAmountBox("Autocraft count:", picImage, (uint)Math.Min(MaxAutocraftCount, maxRuns), 1u, (uint)Math.Min(MaxAutocraftCount, maxRuns));
            amountBox.OKButton.Click += (o, ev) =>
            {
                if (amountBox.Amount < 1) return;
                StartAutocraft((int)amountBox.Amount);
            };
            amountBox.Show();
        }

        /// <summary>
        /// Bounds the count by each currency by integer division, then binary-searches the largest
        /// count the materials support. Example: 1050 gold at 100 per craft gives 10; probes 5 ok,
        /// 8 fail, 6 ok, 7 fail return 6. The search relies on support being monotonic in the
        /// count.
        /// </summary>
        public static int ComputeMaxAutocraftCount(TradeProfessionRecipeInfo recipe)
        {
            if (recipe?.Recipe?.ItemList == null || recipe.Recipe.ItemList.Count == 0)
                return 0;

            int maxRuns = MaxAutocraftCount;
            CraftingInfo craft = recipe.Recipe;
            if (craft.GoldReq > 0)
                maxRuns = Math.Min(maxRuns, (int)(GameScene.Gold / craft.GoldReq));
            if (craft.ProfessionReq > 0)
                maxRuns = Math.Min(maxRuns, (int)(GameScene.Profession / craft.ProfessionReq));
            if (craft.HonorReq > 0)
                maxRuns = Math.Min(maxRuns, (int)(GameScene.Honor / craft.HonorReq));
            if (craft.ConquestReq > 0)
                maxRuns = Math.Min(maxRuns, (int)(GameScene.Conquest / craft.ConquestReq));
            if (craft.ValorPointReq > 0)
                maxRuns = Math.Min(maxRuns, (int)(GameScene.Valor / craft.ValorPointReq));
            if (maxRuns <= 0)
                return 0;

            int low = 0;
            int high = maxRuns;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (CanSupportAutocraftCount(recipe, mid))
                    low = mid;
                else
                    high = mid - 1;
            }

            return low;
        }

        /// <summary>
        /// Simulates the crafts on a copy of the unlocked cell counts. Within one craft each cell
        /// serves at most one requirement. A stackable cell needs at least the amount and is
        /// reduced by it. A non-stackable cell needs exactly the amount and is then spent. Example:
        /// a stack of 25 ore at 10 per craft supports 2 crafts (25 to 15 to 5).
        /// </summary>
        private static bool CanSupportAutocraftCount(TradeProfessionRecipeInfo recipe, int craftCount)
        {
            if (craftCount <= 0 || recipe?.Recipe?.ItemList == null)
                return false;

            List<MirItemCell> cells = new List<MirItemCell>();
            foreach (MirItemCell cell in EnumerateMaterialSourceCells())
            {
                if (cell?.Item == null || cell.Locked || cell.Item.Info == null)
                    continue;
                cells.Add(cell);
            }

            uint[] remaining = new uint[cells.Count];
            for (int i = 0; i < cells.Count; i++)
                remaining[i] = cells[i].Item.Count;

            for (int craftIndex = 0; craftIndex < craftCount; craftIndex++)
            {
                HashSet<int> used = new HashSet<int>();
                foreach (CraftRequiering req in recipe.Recipe.ItemList)
                {
                    if (req?.ItemReq == null) return false;
                    int picked = -1;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        if (used.Contains(i)) continue;
                        if (cells[i].Item.Info.Name != req.ItemReq.Name) continue;

                        if (req.ItemReq.StackSize > 1)
                        {
                            if (remaining[i] >= req.Amount)
                            {
                                picked = i;
                                break;
                            }
                        }
                        else if (remaining[i] == req.Amount)
                        {
                            picked = i;
                            break;
                        }
                    }

                    if (picked < 0)
                        return false;

                    used.Add(picked);
                    if (req.ItemReq.StackSize > 1)
                        remaining[picked] -= req.Amount;
                    else
                        remaining[picked] = 0;
                }
            }

            return true;
        }

        /// <summary>
        /// Immediate stops at once; otherwise an in-flight craft finishes first.
        /// </summary>
        public static void CancelAllAutocraft(string reason, bool immediate = false)
        {
            if (ActiveAutocraftPanel == null || ActiveAutocraftPanel.IsDisposed)
                return;
            if (immediate)
                ActiveAutocraftPanel.CancelAutocraft(reason);
            else
                ActiveAutocraftPanel.RequestAutocraftCancel(reason);
        }

        private bool IsAutocraftActive()
        {
            return _autocraftPhase != TradeProfessionCraftingPanel.AutocraftPhase.Idle;
        }

        /// <summary>
        /// True while the client is waiting for the fill-bar window or the server's craft result.
        /// Cancel requests wait until that in-flight craft finishes.
        /// </summary>
        private bool IsAutocraftCraftInProgress()
        {
            return _autocraftPhase == AutocraftPhase.BarWait
                      || _autocraftPhase == AutocraftPhase.ServerWait;
        }

        /// <summary>
        /// Idle does nothing. While a craft is in flight, the first reason is stored and an empty
        /// reason becomes the default message; TryAdvanceAutocraft or the result handler finishes
        /// later. Otherwise it stops at once, silently when the reason is null.
        /// </summary>
        private void RequestAutocraftCancel(string reason)
        {
            if (_autocraftPhase == AutocraftPhase.Idle)
                return;
            if (IsAutocraftCraftInProgress())
            {
                if (string.IsNullOrEmpty(_autocraftPendingCancelReason))
                    _autocraftPendingCancelReason = string.IsNullOrEmpty(reason) ? "Autocraft cancelled." : reason;
            }
            else
                CancelAutocraft(reason);
        }

        /// <summary>
        /// Stops any run on any panel at once, takes the active slot, locks the recipe and records
        /// the anchor position. It then advances right away so the first fill happens without
        /// waiting for a tick.
        /// </summary>
        private void StartAutocraft(int count)
        {
            if (count <= 0 || _selected == null) return;
            CancelAllAutocraft(null, true);
            ActiveAutocraftPanel = this;
            _autocraftRemaining = count;
            _autocraftRecipeUniqueIndex = _selected.Recipe.UniqueIndex;
            _autocraftPhase = AutocraftPhase.Filling;
            if (GameScene.User != null)
                _autocraftAnchorLocation = GameScene.User.CurrentLocation;
            GameScene.Scene.ChatDialog.ReceiveChat(string.Format("Autocraft started ({0} remaining).", _autocraftRemaining), ChatType.System, false);
            UpdateAutocraftButtonAppearance();
            TryAdvanceAutocraft();
        }

        /// <summary>
        /// Must be called repeatedly from outside; only the active panel advances, and nothing
        /// happens after it is disposed.
        /// </summary>
        public static void TickAutocraft()
        {
            if (ActiveAutocraftPanel == null || ActiveAutocraftPanel.IsDisposed)
                return;
            ActiveAutocraftPanel.TryAdvanceAutocraft();
        }

        /// <summary>
        /// Resets all autocraft state to Idle, which also hides the bar, and releases the active
        /// slot if this panel holds it. A panel that is already Idle but still marked active only
        /// clears that mark.
        /// </summary>
        private void CancelAutocraft(string reason)
        {
            if (_autocraftPhase == AutocraftPhase.Idle && ReferenceEquals(ActiveAutocraftPanel, this))
            {
                ActiveAutocraftPanel = null;
                return;
            }
            if (_autocraftPhase == AutocraftPhase.Idle)
                return;

            _autocraftPhase = AutocraftPhase.Idle;
            _autocraftRemaining = 0;
            _autocraftRecipeUniqueIndex = 0;
            _autocraftRefillAfter = 0;
            _autocraftBarEndTime = 0;
            _autocraftBarDurationMs = 0;
            _autocraftPendingCancelReason = null;
            UpdateAutocraftChannelBar();
            UpdateAutocraftButtonAppearance();
            if (ReferenceEquals(ActiveAutocraftPanel, this))
                ActiveAutocraftPanel = null;
            if (!string.IsNullOrEmpty(reason) && GameScene.Scene?.ChatDialog != null)
                GameScene.Scene.ChatDialog.ReceiveChat(reason, ChatType.System, false);
        }

        /// <summary>
        /// Checks stop conditions first: death, recipe change, the panel or shell hidden, and
        /// movement. These only request a cancel. A stored cancel finishes as soon as no craft is
        /// in flight. Filling waits out the refill delay, checks currencies, fills the slots and
        /// starts the bar. BarWait updates the bar until its end time and then sends the craft.
        /// ServerWait waits for ApplyCraftResult.
        /// </summary>
        private void TryAdvanceAutocraft()
        {
            if (!ReferenceEquals(ActiveAutocraftPanel, this) || _autocraftPhase == AutocraftPhase.Idle)
                return;
            if (GameScene.User != null && GameScene.User.Dead)
                RequestAutocraftCancel("Autocraft stopped: you are dead.");
            else if (_selected == null || _selected.Recipe.UniqueIndex != _autocraftRecipeUniqueIndex)
                RequestAutocraftCancel("Autocraft stopped: recipe changed.");
            else if (!Visible || Parent == null || !Parent.Visible)
                RequestAutocraftCancel(null);
            else if (HasAutocraftMovement())
                RequestAutocraftCancel("Autocraft stopped: movement.");

            // Reached when a cancel was stored during BarWait or ServerWait and the phase has
            // since moved on.
            if (!string.IsNullOrEmpty(_autocraftPendingCancelReason) && !IsAutocraftCraftInProgress())
            {
                FinishAutocraft(_autocraftPendingCancelReason);
                return;
            }

            if (_autocraftPhase == AutocraftPhase.ServerWait)
                return;

            switch (_autocraftPhase)
            {
                case AutocraftPhase.Filling:
                    if (!string.IsNullOrEmpty(_autocraftPendingCancelReason))
                    {
                        FinishAutocraft(_autocraftPendingCancelReason);
                        return;
                    }
                    if (_autocraftRefillAfter != 0 && CMain.Time < _autocraftRefillAfter)
                        return;
                    _autocraftRefillAfter = 0;
                    if (!CanAffordNextAutocraft(_selected?.Recipe))
                    {
                        FinishAutocraft("Autocraft stopped: not enough gold or currency.");
                        return;
                    }
                    if (!TryAutoFillForAutocraft())
                    {
                        FinishAutocraft("Autocraft stopped: not enough materials.");
                        return;
                    }
                    BeginAutocraftBarWait();
                    break;
                case AutocraftPhase.BarWait:
                    UpdateAutocraftChannelBar();
                    if (_autocraftBarEndTime == 0 || CMain.Time < _autocraftBarEndTime)
                        return;
                    // Clears the end time before sending so the bar hides and this branch does not
                    // run again.
                    _autocraftBarEndTime = 0;
                    UpdateAutocraftChannelBar();
                    SendAutocraftPacket();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Without a user the run stops at once; otherwise it starts a fresh bar of the fixed
        /// duration.
        /// </summary>
        private void BeginAutocraftBarWait()
        {
            if (GameScene.User == null)
            {
                CancelAutocraft("Autocraft stopped.");
                return;
            }
            _autocraftBarDurationMs = AutocraftBarDurationMs;
            _autocraftBarEndTime = CMain.Time + AutocraftBarDurationMs;
            _autocraftPhase = AutocraftPhase.BarWait;
            UpdateAutocraftChannelBar();
        }

        /// <summary>
        /// Sends the recipe fixed at start, not the current selection, with the slot materials, and
        /// moves to ServerWait. If a slot has emptied since filling, the run stops.
        /// </summary>
        private void SendAutocraftPacket()
        {
            if (!TryCollectCraftMaterials(out List<ulong> mats, chatOnFailure: false))
            {
                FinishAutocraft("Autocraft stopped: not enough materials.");
                return;
            }
            _autocraftPhase = AutocraftPhase.ServerWait;
            Network.Enqueue(new StartTradeProfessionCraft
            {
                Profession = (byte)_profession,
                RecipeUniqueIndex = _autocraftRecipeUniqueIndex,
                MaterialUniqueIds = mats
            });
        }

        /// <summary>
        /// Every result counts as one run, success or failure. A stored cancel takes priority, then
        /// completion. Otherwise the loop returns to Filling after the refill delay. Example: a
        /// count of 3 finishes on the third result.
        /// </summary>
        private void OnAutocraftCraftResult(TradeProfessionCraftResult p)
        {
            _autocraftRemaining--;
            if (!string.IsNullOrEmpty(_autocraftPendingCancelReason))
            {
                FinishAutocraft(_autocraftPendingCancelReason);
                return;
            }
            if (_autocraftRemaining <= 0)
            {
                FinishAutocraft("Autocraft complete.");
                return;
            }
            _autocraftPhase = AutocraftPhase.Filling;
            _autocraftRefillAfter = CMain.Time + AutocraftRefillDelayMs;
        }

        /// <summary>
        /// Rebuilds the slots for the selected recipe before stopping, so the panel is left showing
        /// empty required slots.
        /// </summary>
        private void FinishAutocraft(string message)
        {
            if (_selected != null)
                UpdateSelectionUi();
            CancelAutocraft(message);
        }

    }
}
