/*
 * Builds four crafting windows, one each for herbalism, jewel crafting, shard crafting and
 * enchanting, plus a struct of per-profession pixel coordinates. Each window is a fixed 765×675
 * image control whose constructor creates its buttons, hands the craft, up and down buttons to a
 * TradeProfessionCraftingPanel for its profession, and then calls BringShellChromeToFront with its
 * buttons. Show re-centres the window through ProfessionDialogPlacement.CenterTop before making it
 * visible, and Hide only clears Visible. The jewel, shard and enchanting windows also have a
 * refine button that hides the window and enqueues a ProfessionSelfRefineOpen packet.
 * TradeProfessionCraftingLayout.For picks a coordinate set by profession and falls back to
 * Default.
 */
using System;
using System.Drawing;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using ClientPackets;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Client.MirScenes.Dialogs
{
    /// <summary>
    /// Herbalism crafting window: the only one of the four with no refine button, so it creates
    /// five buttons instead of six.
    /// </summary>
    public sealed class HerbalismDialog : MirImageControl
    {
        /// <summary>
        /// Every button is parented to this dialog, so the positions set on them below are relative
        /// to the dialog's top-left corner.
        /// </summary>
        public MirButton CraftButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        /// <summary>
        /// Buttons must be created before the crafting panel is built, because the panel receives
        /// the craft, up and down buttons as constructor arguments.
        /// </summary>
        public HerbalismDialog()
        {
            Index = 2694;
            Library = Libraries.NewUI;
            // This starting position is replaced when Show calls CenterTop, so it only matters if
            // the dialog becomes visible without going through Show.
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(97, 569),
                Size = new Size(301, 84),
                Library = Libraries.NewUI,
                Index = 2682,
                HoverIndex = 2683,
                PressedIndex = 2684,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // The scroll bar thumb has no click handler here and is not passed to the crafting
            // panel; in this file it appears only in the BringShellChromeToFront call.
            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(714, 142),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 121),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 397),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(709, 20),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // Closing routes through Hide, which only sets Visible to false, so the dialog and its
            // panel are kept and reused on the next Show.
            CloseButton.Click += (o, e) => Hide();

            // The panel instance is not stored in any field; the dialog keeps no reference to it
            // after this line.
            new TradeProfessionCraftingPanel(TradeProfessionType.Herbalism, this, CraftButton, UpButton, DownButton);
            // This runs after the panel is constructed, so every child the panel may add already
            // exists when it runs. The null takes the argument position the other three dialogs
            // fill with their refine button.
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, ScrollBarButton, UpButton, DownButton, CloseButton, null);
        }

        /// <summary>
        /// Placement is applied before Visible is set, so the window is already centred by the
        /// first frame it is drawn.
        /// </summary>
        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Jewel crafting window with the same structure as the herbalism one, plus a refine button
    /// drawn from the Title library instead of NewUI.
    /// </summary>
    public sealed class JewelCraftingDialog : MirImageControl
    {
        public MirButton CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        public JewelCraftingDialog()
        {
            Index = 2695;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(101, 566),
                Size = new Size(288, 83),
                Library = Libraries.NewUI,
                Index = 2685,
                HoverIndex = 2686,
                PressedIndex = 2687,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // Refine button images come from Libraries.Title at indices 804–806, while every other
            // button in this class uses NewUI.
            RefineButton = new MirButton
            {
                Parent = this,
                Location = new Point(40, 137),
                Size = new Size(48, 25),
                Library = Libraries.Title,
                Index = 804,
                HoverIndex = 805,
                PressedIndex = 806,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // Hides this window before sending the request, so the crafting view is closed
            // whatever the reply turns out to be.
            RefineButton.Click += (o, e) =>
            {
                Hide();
                // The profession travels in the packet as its int enum value, so the client and
                // server must agree on the numbering of TradeProfessionType.
                Network.Enqueue(new ProfessionSelfRefineOpen { Profession = (int)TradeProfessionType.JewelCrafting });
            };

            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(715, 146),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(712, 126),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 397),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(712, 26),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            // Same order as the herbalism dialog: the buttons are built first, then the panel for
            // JewelCrafting, then the front-ordering call.
            new TradeProfessionCraftingPanel(TradeProfessionType.JewelCrafting, this, CraftButton, UpButton, DownButton);
            // The refine button is passed in second position, which herbalism fills with null.
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton);
        }

        /// <summary>
        /// Identical show logic in all four dialogs: centre the window, then make it visible.
        /// </summary>
        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Shard crafting window. Its craft button is the largest of the four (318×90), and its down
    /// button sits lower at y 419 to match a taller recipe list.
    /// </summary>
    public sealed class ShardCraftingDialog : MirImageControl
    {
        public MirButton CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        public ShardCraftingDialog()
        {
            Index = 2696;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(94, 566),
                Size = new Size(318, 90),
                Library = Libraries.NewUI,
                Index = 2688,
                HoverIndex = 2689,
                PressedIndex = 2690,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // Uses Title images 807–809, so the refine buttons of the three dialogs differ only by
            // image index and a few pixels of position.
            RefineButton = new MirButton
            {
                Parent = this,
                Location = new Point(40, 130),
                Size = new Size(48, 25),
                Library = Libraries.Title,
                Index = 807,
                HoverIndex = 808,
                PressedIndex = 809,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // Same close-then-request sequence as jewel crafting, but it sends
            // TradeProfessionType.ShardCrafting.
            RefineButton.Click += (o, e) =>
            {
                Hide();
                Network.Enqueue(new ProfessionSelfRefineOpen { Profession = (int)TradeProfessionType.ShardCrafting });
            };

            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(715, 143),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(713, 122),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // The down button is at y 419 here but at 397 or 402 in the other dialogs, which fits
            // the layout struct giving shard crafting seven visible recipe slots instead of six.
            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(712, 419),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(714, 25),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            // Builds the ShardCrafting panel; changing this enum value also changes which layout
            // entry applies to this window.
            new TradeProfessionCraftingPanel(TradeProfessionType.ShardCrafting, this, CraftButton, UpButton, DownButton);
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton);
        }

        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Enchanting window, laid out like the other refine-capable dialogs but with its scroll
    /// controls shifted a few pixels left (x 708–711).
    /// </summary>
    public sealed class EnchantingDialog : MirImageControl
    {
        public MirButton CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton;

        public EnchantingDialog()
        {
            Index = 2693;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            CraftButton = new MirButton
            {
                Parent = this,
                Location = new Point(97, 570),
                Size = new Size(311, 86),
                Library = Libraries.NewUI,
                Index = 2679,
                HoverIndex = 2680,
                PressedIndex = 2681,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            // Title images 801–803 make this the first of the three consecutive triplets used by
            // the refine buttons.
            RefineButton = new MirButton
            {
                Parent = this,
                Location = new Point(40, 138),
                Size = new Size(48, 25),
                Library = Libraries.Title,
                Index = 801,
                HoverIndex = 802,
                PressedIndex = 803,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            // Hides the window and then asks the server to open self-refine for Enchanting.
            RefineButton.Click += (o, e) =>
            {
                Hide();
                Network.Enqueue(new ProfessionSelfRefineOpen { Profession = (int)TradeProfessionType.Enchanting });
            };

            ScrollBarButton = new MirButton
            {
                Parent = this,
                Location = new Point(711, 145),
                Size = new Size(13, 57),
                Library = Libraries.NewUI,
                Index = 2700,
                HoverIndex = 2701,
                PressedIndex = 2702,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            UpButton = new MirButton
            {
                Parent = this,
                Location = new Point(708, 125),
                Size = new Size(19, 18),
                Library = Libraries.NewUI,
                Index = 2697,
                HoverIndex = 2698,
                PressedIndex = 2699,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            DownButton = new MirButton
            {
                Parent = this,
                Location = new Point(708, 402),
                Size = new Size(19, 19),
                Library = Libraries.NewUI,
                Index = 2703,
                HoverIndex = 2704,
                PressedIndex = 2705,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };

            CloseButton = new MirButton
            {
                Parent = this,
                Location = new Point(709, 24),
                Size = new Size(38, 38),
                Library = Libraries.NewUI,
                Index = 1919,
                HoverIndex = 1920,
                PressedIndex = 1921,
                DrawImage = true,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            // The panel is tied to TradeProfessionType.Enchanting; the dialog's background Index
            // 2693 is chosen separately.
            new TradeProfessionCraftingPanel(TradeProfessionType.Enchanting, this, CraftButton, UpButton, DownButton);
            TradeProfessionCraftingPanel.BringShellChromeToFront(
                CraftButton, RefineButton, ScrollBarButton, UpButton, DownButton, CloseButton);
        }

        public void Show()
        {
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }

        /// <summary>
        /// Only visibility changes, so panel state built in the constructor survives a hide and
        /// show cycle.
        /// </summary>
        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// An immutable bundle of raw pixel values and slot counts. Every field is readonly and set
    /// only by the private constructor, so instances come only from For or Default and cannot be
    /// changed later.
    /// </summary>
    public readonly struct TradeProfessionCraftingLayout
    {
        /// <summary>
        /// Recipe list placement values; these five are near-identical across professions, apart
        /// from the row base and pitch.
        /// </summary>
        public readonly int RecipeColumnX;
        public readonly int RecipeRowBaseY;
        public readonly int RecipeRowPitch;
        public readonly int DescriptionGapAfterRecipeCell;
        public readonly int DescriptionVerticalOffsetFromRow;

        public readonly int MaterialRowX;
        public readonly int MaterialRowY;
        public readonly int MaterialSlotStepX;

        /// <summary>
        /// The output preview position varies most between professions, for example x 239, y 418
        /// for Alchemy against x 88, y 298 in Default.
        /// </summary>
        public readonly int OutputPreviewX;
        public readonly int OutputPreviewY;

        /// <summary>
        /// TierOffsetXFromCenter is negative in every entry, ranging from −20 in Default to −127
        /// for jewel crafting and blacksmithing.
        /// </summary>
        public readonly int TierBaseY;
        public readonly int TierOffsetXFromCenter;
        public readonly int TierLabelAbsoluteX;

        public readonly int ProgressBarX;
        public readonly int ProgressBarY;
        public readonly int ProgressBarWidth;
        public readonly int ProgressBarHeight;

        /// <summary>
        /// Zero in every entry except Blacksmithing, which sets 14.
        /// </summary>
        public readonly int DetailDescriptionVerticalOffset;

        /// <summary>
        /// Integer counts rather than coordinates, for example 6 recipe slots and 4 material slots
        /// in Default.
        /// </summary>
        public readonly int VisibleRecipeSlots;
        public readonly int MaterialSlotCount;

        /// <summary>
        /// All twenty parameters are int and positional, so swapping two arguments compiles without
        /// complaint and silently moves elements; keep each call in the same order as this
        /// parameter list.
        /// </summary>
        private TradeProfessionCraftingLayout(int recipeColumnX, int recipeRowBaseY, int recipeRowPitch,
            int descriptionGapAfterRecipeCell, int descriptionVerticalOffsetFromRow,
            int materialRowX, int materialRowY, int materialSlotStepX,
            int outputPreviewX, int outputPreviewY,
            int tierBaseY, int tierOffsetXFromCenter, int tierLabelAbsoluteX,
            int progressBarX, int progressBarY, int progressBarWidth, int progressBarHeight,
            int detailDescriptionVerticalOffset, int visibleRecipeSlots, int materialSlotCount)
        {
            RecipeColumnX = recipeColumnX;
            RecipeRowBaseY = recipeRowBaseY;
            RecipeRowPitch = recipeRowPitch;
            DescriptionGapAfterRecipeCell = descriptionGapAfterRecipeCell;
            DescriptionVerticalOffsetFromRow = descriptionVerticalOffsetFromRow;

            MaterialRowX = materialRowX;
            MaterialRowY = materialRowY;
            MaterialSlotStepX = materialSlotStepX;

            OutputPreviewX = outputPreviewX;
            OutputPreviewY = outputPreviewY;

            TierBaseY = tierBaseY;
            TierOffsetXFromCenter = tierOffsetXFromCenter;
            TierLabelAbsoluteX = tierLabelAbsoluteX;

            ProgressBarX = progressBarX;
            ProgressBarY = progressBarY;
            ProgressBarWidth = progressBarWidth;
            ProgressBarHeight = progressBarHeight;

            DetailDescriptionVerticalOffset = detailDescriptionVerticalOffset;

            VisibleRecipeSlots = visibleRecipeSlots;
            MaterialSlotCount = materialSlotCount;
        }

        /// <summary>
        /// Returns a copy by value, as the type is a readonly struct. For example,
        /// For(ShardCrafting) gives RecipeColumnX 495, RecipeRowPitch 45, VisibleRecipeSlots 7 and
        /// MaterialSlotCount 5.
        /// </summary>
        public static TradeProfessionCraftingLayout For(TradeProfessionType profession)
        {
            switch (profession)
            {
                // Alchemy and Herbalism have no refine button in this file but still get their own
                // entries; Alchemy's recipe column (489, 128, pitch 49) matches Default.
                case TradeProfessionType.Alchemy:
                    return new TradeProfessionCraftingLayout(489, 128, 49, 12, 0,
                        69, 515, 106, 239, 418,
                        84, -114, 221, 513, 614, 176, 16, 0, 6, 4);
                case TradeProfessionType.Herbalism:
                    return new TradeProfessionCraftingLayout(485, 127, 49, 12, 0,
                        66, 513, 106, 235, 418,
                        94, -117, 218, 512, 615, 176, 16, 0, 6, 4);
                // The only entry with 7 visible recipe slots; it pairs that with a tighter
                // 45-pixel row pitch and 5 material slots at a 90-pixel step.
                case TradeProfessionType.ShardCrafting:
                    return new TradeProfessionCraftingLayout(495, 128, 45, 12, 0,
                        55, 500, 90, 236, 397,
                        86, -107, 228, 520, 619, 176, 16, 0, 7, 5);
                case TradeProfessionType.JewelCrafting:
                    return new TradeProfessionCraftingLayout(491, 133, 48, 12, 0,
                        56, 506, 86, 225, 405,
                        91, -127, 208, 517, 609, 176, 16, 0, 6, 5);
                case TradeProfessionType.Enchanting:
                    return new TradeProfessionCraftingLayout(485, 133, 49, 12, 0,
                        56, 507, 88, 234, 401,
                        87, -115, 220, 512, 615, 176, 16, 0, 6, 5);
                // Blacksmithing has its own entry even though no dialog in this file uses it, and
                // it is the only entry with a non-zero detail description offset (14).
                case TradeProfessionType.Blacksmithing:
                    return new TradeProfessionCraftingLayout(486, 134, 49, 12, 0,
                        78, 478, 98, 227, 381,
                        106, -127, 208, 513, 603, 176, 16, 14, 6, 4);
                // Any profession without a case, including values that are not in the enum, gets
                // the Default values instead of an exception.
                default:
                    return Default;
            }
        }

        /// <summary>
        /// A static readonly field is initialised before any static member of the struct is first
        /// used, so For can return it even though it is declared after For. Its TierLabelAbsoluteX
        /// is −1, the only negative value in that position.
        /// </summary>
        public static readonly TradeProfessionCraftingLayout Default = new TradeProfessionCraftingLayout(
            489, 128, 49, 12, 0,
            55, 470, 90, 88, 298,
            68, -20, -1, 548, 618, 176, 16, 0,
            6, 4);
    };
}
