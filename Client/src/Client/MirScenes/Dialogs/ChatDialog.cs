/*
 * The chat window at the bottom of the screen: the last lines of chat, system lines in yellow,
 * each wrapped to the window's width with its emoji tokens drawn as emoji images, and the input
 * line below them. Enter in the game focuses the input line; Enter in it offers the text to the
 * client's own chat commands and otherwise sends it with ChatPrefix (the channel LeftMain's
 * filter buttons pick), then gives the keys back to the game. ChangeSize switches between a short
 * and a tall window.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Client.Emoji;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class ChatDialog : MirControl
    {
        private const int LineHeight = 13, InputHeight = 16, SmallLines = 4, LargeLines = 10;
        private readonly Font ChatFont = new Font(Settings.FontName, 8F);
        // Measures a piece of a line with its trailing spaces, which TextRenderer leaves out under Mono.
        private static readonly StringFormat MeasureFormat = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormat.GenericTypographic.FormatFlags | StringFormatFlags.MeasureTrailingSpaces };
        public readonly List<KeyValuePair<string, Color>> History = new List<KeyValuePair<string, Color>>();
        public string ChatPrefix = string.Empty;
        public MirTextBox ChatTextBox;
        private int _lineCount = SmallLines;

        public ChatDialog()
        {
            BackColour = Color.FromArgb(120, 0, 0, 0);
            ChatTextBox = new MirTextBox { Parent = this, MaxLength = 200 };
            ChatTextBox.TextBox.KeyPress += (o, e) =>
            {
                if (e.KeyChar != (char)Keys.Enter) return;
                e.Handled = true;
                Send(ChatTextBox.Text);
                ChatTextBox.Text = string.Empty;
                // A focused TextBox keeps the keys from the window until it is hidden; it shows again next frame.
                ChatTextBox.TextBox.Visible = false;
                Program.Form?.Focus();
            };
            KeyPress += (o, e) =>
            {
                if (e.KeyChar != (char)Keys.Enter) return;
                e.Handled = true;
                ChatTextBox.TextBox.Focus();
            };
            ChangeSize(false);
        }

        /// <summary>With next, steps to the other height; the window grows upwards from the screen's bottom.</summary>
        public void ChangeSize(bool next)
        {
            if (next) _lineCount = _lineCount == SmallLines ? LargeLines : SmallLines;
            Size = new Size(400, _lineCount * LineHeight + InputHeight + 4);
            Location = new Point((Settings.ScreenWidth - Size.Width) / 2 + 100, Settings.ScreenHeight - Size.Height);
            ChatTextBox.Location = new Point(2, Size.Height - InputHeight - 1);
            ChatTextBox.Size = new Size(Size.Width - 4, InputHeight);
        }

        /// <summary>Adds a line of chat; a line with an item link names the item in brackets after it.</summary>
        public void ReceiveChat(string text, ChatType type, bool hasItem = false, string itemName = "", uint itemIndex = 0)
        {
            if (hasItem) text += " [" + itemName + "]";
            Color colour = type == ChatType.System ? Color.Yellow : Color.White;
            foreach (string line in EmojiLibrary.WrapText(text, ChatFont, Size.Width - 8))
                History.Add(new KeyValuePair<string, Color>(line, colour));
        }

        /// <summary>The client's own commands take the text first; anything else goes to the server.</summary>
        public void Send(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (BuffSystem.TryConsumeClientChatCommand(text) || RankingDialog.TryConsumeClientChatCommand(text) || TradeProfessionCraftingPanel.TryConsumeClientChatCommand(text)) return;
            Network.Enqueue(new C.Chat { Message = ChatPrefix + text });
        }

        protected internal override void DrawControl()
        {
            base.DrawControl();
            int first = System.Math.Max(0, History.Count - _lineCount);
            for (int i = first; i < History.Count; i++)
            {
                int x = DisplayLocation.X + 4, y = DisplayLocation.Y + 2 + (i - first) * LineHeight;
                foreach (EmojiSegment segment in EmojiLibrary.Split(History[i].Key))
                {
                    if (segment.Kind == EmojiSegmentKind.Emoji)
                    {
                        Libraries.Emojis.Draw(EmojiLibrary.ChatFrame(segment.EmojiIndex), new Point(x, y), new Size(EmojiLibrary.ChatDisplaySize, EmojiLibrary.ChatDisplaySize), Color.White);
                        x += EmojiLibrary.ChatDisplaySize;
                        continue;
                    }
                    TextRenderer.DrawText(CMain.Graphics, segment.Text, ChatFont, new Point(x, y), History[i].Value, TextFormatFlags.NoPadding);
                    x += (int)System.Math.Ceiling(CMain.Graphics.MeasureString(segment.Text, ChatFont, PointF.Empty, MeasureFormat).Width);
                }
            }
        }
    }
}
