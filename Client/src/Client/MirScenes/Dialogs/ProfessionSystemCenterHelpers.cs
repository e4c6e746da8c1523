/*
 * Positions and sizes for the trade profession dialog. ProfessionDialogPlacement centers the
 * dialog across the screen width and places it at a fixed distance from the top.
 * ProfessionSystemLayout maps each of the six professions to the instruction panel and choose
 * button that the dialog copies onto its controls when a tile is focused.
 */
using System;
using System.Drawing;
using Client.MirControls;

namespace Client.MirScenes.Dialogs
{
    internal static class ProfessionDialogPlacement
    {
        /// <summary>
        /// Fixed distance in pixels from the top edge of the screen.
        /// </summary>
        private const int TopMargin = 12;

        /// <summary>
        /// Centers by integer math: a screen width of 1024 and a dialog width of 765 give 512 - 382
        /// = 130. A dialog wider than the screen would give a negative x, which is clamped to 0. A
        /// null dialog is ignored.
        /// </summary>
        public static void CenterTop(MirImageControl dialog)
        {
            if (dialog == null)
                return;

            int x = (Settings.ScreenWidth / 2) - (dialog.Size.Width / 2);
            dialog.Location = new Point(Math.Max(0, x), TopMargin);
        }
    }

    internal static class ProfessionSystemLayout
    {
        public readonly struct InstructionPanelSpec
        {
            public readonly Point Location;
            public readonly Size Size;
            public readonly int Index;

            public InstructionPanelSpec(int x, int y, int width, int height, int index)
            {
                Location = new Point(x, y);
                Size = new Size(width, height);
                Index = index;
            }
        }

        public readonly struct ChooseButtonSpec
        {
            public readonly Point Location;
            public readonly Size Size;
            public readonly int Index;
            public readonly int HoverIndex;
            public readonly int PressedIndex;

            public ChooseButtonSpec(int x, int y, int width, int height, int index, int hover, int pressed)
            {
                Location = new Point(x, y);
                Size = new Size(width, height);
                Index = index;
                HoverIndex = hover;
                PressedIndex = pressed;
            }
        }

        /// <summary>
        /// Returns the panel's location, size and image index for one profession. Any type not
        /// listed, None included, throws ArgumentOutOfRangeException, so callers must pass one of
        /// the six.
        /// </summary>
        public static InstructionPanelSpec GetInstructionPanelSpec(TradeProfessionType type)
        {
            switch (type)
            {
                case TradeProfessionType.Alchemy:
                    return new InstructionPanelSpec(529, 80, 220, 573, 2649);
                case TradeProfessionType.Blacksmithing:
                    return new InstructionPanelSpec(526, 87, 221, 573, 2653);
                case TradeProfessionType.Enchanting:
                    return new InstructionPanelSpec(534, 91, 201, 559, 2657);
                case TradeProfessionType.Herbalism:
                    return new InstructionPanelSpec(527, 82, 228, 574, 2661);
                case TradeProfessionType.JewelCrafting:
                    return new InstructionPanelSpec(530, 85, 219, 573, 2665);
                case TradeProfessionType.ShardCrafting:
                    return new InstructionPanelSpec(533, 82, 227, 592, 2669);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Same mapping for the choose button, including its hover and pressed images, with the
        /// same exception for unlisted types.
        /// </summary>
        public static ChooseButtonSpec GetChooseButtonSpec(TradeProfessionType type)
        {
            switch (type)
            {
                case TradeProfessionType.Alchemy:
                    return new ChooseButtonSpec(533, 600, 199, 42, 2650, 2651, 2652);
                case TradeProfessionType.Blacksmithing:
                    return new ChooseButtonSpec(529, 608, 219, 45, 2654, 2655, 2656);
                case TradeProfessionType.Enchanting:
                    return new ChooseButtonSpec(536, 609, 201, 40, 2658, 2659, 2660);
                case TradeProfessionType.Herbalism:
                    return new ChooseButtonSpec(535, 611, 200, 39, 2662, 2663, 2664);
                case TradeProfessionType.JewelCrafting:
                    return new ChooseButtonSpec(533, 607, 218, 42, 2666, 2667, 2668);
                case TradeProfessionType.ShardCrafting:
                    return new ChooseButtonSpec(544, 605, 201, 49, 2670, 2671, 2672);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
