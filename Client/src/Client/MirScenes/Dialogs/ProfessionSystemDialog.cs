/*
 * Lets a character with no trade profession pick one of six, through a selection page of tiles and
 * a focus view for one tile. RegisterProfessionTile fills two dictionaries under the same keys:
 * the buttons and their original image indices, so a highlighted tile can be restored later.
 * Clicking a tile stores it in _pending, highlights only that tile, and places the instruction
 * panel and choose button using ProfessionSystemLayout's specs for that type. Choosing opens a
 * Yes/No prompt, and Yes sends the profession as a byte to the server. ShowSelectionPage is the
 * reset used by Back, Show and Hide.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirScenes;
using Client.MirSounds;
using Client.MirObjects;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Client.MirNetwork;

namespace Client.MirScenes.Dialogs
{
    public sealed class ProfessionSystemDialog : MirImageControl
    {
        private readonly MirImageControl _instructionPanel;
        private readonly MirButton _closeButton;
        private readonly MirButton _backButton;
        private readonly MirButton _chooseButton;

        /// <summary>
        /// Tile buttons by profession, filled only by RegisterProfessionTile, so its keys always
        /// match those of _tileDefaults.
        /// </summary>
        private readonly Dictionary<TradeProfessionType, MirButton> _tradeTiles = new Dictionary<TradeProfessionType, MirButton>();
        private readonly Dictionary<TradeProfessionType, TileVisualDefaults> _tileDefaults = new Dictionary<TradeProfessionType, TileVisualDefaults>();

        /// <summary>
        /// Profession currently focused; None means the selection page is showing and
        /// ConfirmPending does nothing.
        /// </summary>
        private TradeProfessionType _pending = TradeProfessionType.None;

        /// <summary>
        /// The three image indices a tile was built with, kept so the selected look can be undone.
        /// </summary>
        private struct TileVisualDefaults
        {
            public readonly int Index;
            public readonly int HoverIndex;
            public readonly int PressedIndex;

            public TileVisualDefaults(int index, int hoverIndex, int pressedIndex)
            {
                Index = index;
                HoverIndex = hoverIndex;
                PressedIndex = pressedIndex;
            }
        }

        public ProfessionSystemDialog()
        {
            Index = 2636;
            Library = Libraries.NewUI;
            Location = new Point(12, 12);
            Size = new Size(765, 675);
            Movable = true;
            Sort = true;
            DrawImage = true;

            _closeButton = new MirButton
            {
                HoverIndex = 1920,
                Index = 1919,
                Library = Libraries.NewUI,
                Parent = this,
                Location = new Point(708, 24),
                PressedIndex = 1921,
                Sound = SoundList.ButtonA
            };
            _closeButton.Click += (o, e) => Hide();

            // In every call hover and pressed use the same image, so hovering a tile already shows
            // what it looks like when selected.
            RegisterProfessionTile(TradeProfessionType.Alchemy, 23, 116, 168, 238, 2638, 2643, 2643);
            RegisterProfessionTile(TradeProfessionType.Herbalism, 195, 114, 158, 238, 2637, 2644, 2644);
            RegisterProfessionTile(TradeProfessionType.ShardCrafting, 357, 116, 167, 236, 2642, 2645, 2645);
            RegisterProfessionTile(TradeProfessionType.JewelCrafting, 21, 357, 169, 243, 2639, 2646, 2646);
            RegisterProfessionTile(TradeProfessionType.Enchanting, 194, 358, 158, 242, 2640, 2647, 2647);
            RegisterProfessionTile(TradeProfessionType.Blacksmithing, 358, 357, 167, 243, 2641, 2648, 2648);

            // Has no position, size or image until ShowProfessionFocus copies them from the layout
            // spec for the chosen type.
            _instructionPanel = new MirImageControl
            {
                Parent = this,
                Library = Libraries.NewUI,
                DrawImage = true,
                Visible = false,
                Sort = false
            };

            _backButton = new MirButton
            {
                Index = 581,
                HoverIndex = 581,
                PressedIndex = 582,
                Library = Libraries.Prguse3,
                Parent = this,
                Location = new Point(200, 615),
                Sound = SoundList.ButtonA,
                Visible = false,
                Hint = "Back to trade list"
            };
            _backButton.Click += (o, e) => ShowSelectionPage();

            _chooseButton = new MirButton
            {
                Parent = this,
                Library = Libraries.NewUI,
                DrawImage = true,
                Visible = false,
                Sound = SoundList.ButtonA,
                Hint = "Choose profession"
            };

            _chooseButton.Click += (o, e) => ConfirmPending();
        }

        /// <summary>
        /// The click lambda captures type, so each tile opens the focus view for its own
        /// profession.
        /// </summary>
        private void RegisterProfessionTile(TradeProfessionType type, int x, int y, int w, int h, int index, int hover, int pressed)
        {
            var b = new MirButton
            {
                Parent = this,
                Location = new Point(x, y),
                Size = new Size(w, h),
                Library = Libraries.NewUI,
                Index = index,
                HoverIndex = hover,
                PressedIndex = pressed,
                DrawImage = true,
                Sound = SoundList.ButtonA
            };
            b.Click += (o, e) => ShowProfessionFocus(type);
            _tradeTiles[type] = b;
            _tileDefaults[type] = new TileVisualDefaults(index, hover, pressed);
        }

        private static void ApplyTileNormal(MirButton b, TileVisualDefaults d)
        {
            b.Index = d.Index;
            b.HoverIndex = d.HoverIndex;
            b.PressedIndex = d.PressedIndex;
        }

        /// <summary>
        /// Sets all three states to the pressed image so the selected tile looks the same whether
        /// or not it is hovered.
        /// </summary>
        private static void ApplyTileSelected(MirButton b, TileVisualDefaults d)
        {
            b.Index = d.PressedIndex;
            b.HoverIndex = d.PressedIndex;
            b.PressedIndex = d.PressedIndex;
        }

        private void ResetAllTileVisuals()
        {
            foreach (var kv in _tradeTiles)
                ApplyTileNormal(kv.Value, _tileDefaults[kv.Key]);
        }

        /// <summary>
        /// Clears the pending choice, shows all tiles in their normal look and hides the focus
        /// controls.
        /// </summary>
        private void ShowSelectionPage()
        {
            _pending = TradeProfessionType.None;
            foreach (var kv in _tradeTiles)
                kv.Value.Visible = true;
            ResetAllTileVisuals();
            _instructionPanel.Visible = false;
            _backButton.Visible = false;
            _chooseButton.Visible = false;
        }

        /// <summary>
        /// All tiles are reset first so only one stays highlighted when the player moves from one
        /// tile to another.
        /// </summary>
        private void ShowProfessionFocus(TradeProfessionType type)
        {
            _pending = type;
            foreach (var kv in _tradeTiles)
                kv.Value.Visible = true;

            ResetAllTileVisuals();
            if (_tradeTiles.TryGetValue(type, out var tile) == true)
                ApplyTileSelected(tile, _tileDefaults[type]);

            // The layout methods throw for types they do not list; tiles exist only for the six
            // listed types, so calls from tile clicks always match a case.
            var panel = ProfessionSystemLayout.GetInstructionPanelSpec(type);
            _instructionPanel.Location = panel.Location;
            _instructionPanel.Size = panel.Size;
            _instructionPanel.Index = panel.Index;
            _instructionPanel.Visible = true;

            var choose = ProfessionSystemLayout.GetChooseButtonSpec(type);
            _chooseButton.Location = choose.Location;
            _chooseButton.Size = choose.Size;
            _chooseButton.Index = choose.Index;
            _chooseButton.HoverIndex = choose.HoverIndex;
            _chooseButton.PressedIndex = choose.PressedIndex;
            _chooseButton.Visible = true;

            _backButton.Visible = true;
        }

        /// <summary>
        /// Readable names for the confirmation text; any other value falls back to the enum's own
        /// name.
        /// </summary>
        private static string GetProfessionDisplayName(TradeProfessionType t)
        {
            switch (t)
            {
                case TradeProfessionType.Blacksmithing:
                    return "Blacksmithing";
                case TradeProfessionType.Alchemy:
                    return "Alchemy";
                case TradeProfessionType.JewelCrafting:
                    return "Jewelcrafting";
                case TradeProfessionType.Enchanting:
                    return "Enchanting";
                case TradeProfessionType.Herbalism:
                    return "Herbalism";
                case TradeProfessionType.ShardCrafting:
                    return "Shardcrafting";
                default:
                    return t.ToString();
            }
        }

        /// <summary>
        /// Asks for confirmation before sending, because the text says the choice cannot be changed
        /// later.
        /// </summary>
        private void ConfirmPending()
        {
            if (_pending == TradeProfessionType.None)
                return;

            string label = GetProfessionDisplayName(_pending);
            string msg = "You are about to choose " + label +
                " as this character's trade profession.\n\n" +
                "This choice is permanent. You cannot change trade profession later.\n\n" +
                "Are you sure you want to continue?";

            var box = new MirLongMessageBox(msg, MirMessageBoxButtons.YesNo, true);
            // _pending is read when Yes is clicked, not when the box was built; the dialog stays
            // open after sending.
            box.YesButton.Click += (o, e) =>
            {
                // The enum value is narrowed to a byte to fit the packet's Profession field.
                byte chosen = (byte)_pending;

                Network.Enqueue(new SelectTradeProfession { Profession = chosen });
            };
            box.Show();
        }

        /// <summary>
        /// Opens only when a user exists and has no trade profession yet; otherwise the call does
        /// nothing.
        /// </summary>
        public void Show()
        {
            if (Visible)
                return;
            if (GameScene.User == null)
                return;
            if (GameScene.User.TradeProfession != TradeProfessionType.None)
                return;

            ShowSelectionPage();
            // Centering replaces the position set in the constructor each time the dialog opens.
            ProfessionDialogPlacement.CenterTop(this);
            Visible = true;
        }

        /// <summary>
        /// Resets to the selection page on close, so the next Show never starts on a stale focus
        /// view.
        /// </summary>
        public void Hide()
        {
            if (!Visible)
                return;
            Visible = false;
            ShowSelectionPage();
        }

        public void TryOpen()
        {
            Show();
        }
    }
}
