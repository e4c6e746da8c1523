/*
 * The small windows the HUD's bars and buttons open: each a titled, movable panel that Toggle
 * shows or hides. The menu holds the buttons of windows that nothing else opens
 * (GameScene.AddMenuButton), one under another and wide enough for their labels; its top stays
 * 250 px down, so the achievement tracker, 192 px below it, keeps five entries inside the window.
 * The group window lists the group's members (GroupList, in the order they joined); the big map
 * names the map; the emoji picker puts the token of the emoji clicked into the chat input line.
 */
using System.Collections.Generic;
using System.Drawing;
using Client.Emoji;
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public class HudWindow : MirControl
    {
        public HudWindow(string title, Size size)
        {
            Size = size;
            Location = Center;
            BackColour = Color.FromArgb(200, 20, 20, 30);
            Border = true;
            BorderColour = Color.DimGray;
            Movable = true;
            Sort = true;
            Visible = false;
            new MirLabel { Parent = this, AutoSize = true, Text = title, Location = new Point(8, 6), ForeColour = Color.Gold, NotControl = true };
            MirButton close = new MirButton { Parent = this, Text = "X", CenterText = true, Size = new Size(16, 16), Location = new Point(size.Width - 20, 4), BackColour = Color.FromArgb(70, 70, 80) };
            close.Click += (o, e) => Hide();
        }

        public void Toggle()
        {
            Visible = !Visible;
        }
    }

    public sealed class MenuDialog : HudWindow
    {
        public MenuDialog() : base("Menu", new Size(146, 30))
        {
            Location = new Point(Settings.ScreenWidth - Size.Width - 10, 250);
        }
    }

    public sealed class GroupDialog : HudWindow
    {
        public static List<string> GroupList = new List<string>();

        public GroupDialog() : base("Group", new Size(160, 140))
        {
            MirLabel members = new MirLabel { Parent = this, Location = new Point(8, 26), Size = new Size(144, 110), NotControl = true };
            members.BeforeDraw += (o, e) => members.Text = string.Join("\n", GroupList);
        }
    }

    public sealed class QuestLogDialog : HudWindow
    {
        public QuestLogDialog() : base("Quests", new Size(300, 360)) { }
    }

    public sealed class GameShopDialog : HudWindow
    {
        public GameShopDialog() : base("Game Shop", new Size(400, 360)) { }
    }

    public sealed class BountyShopDialog : HudWindow
    {
        public BountyShopDialog() : base("Bounty Shop", new Size(300, 300)) { }
    }

    public sealed class GuildDialog : HudWindow
    {
        public GuildDialog() : base("Guild", new Size(300, 300)) { }
    }

    public sealed class OptionDialog : HudWindow
    {
        public OptionDialog() : base("Options", new Size(260, 240)) { }
    }

    public sealed class BigMapDialog : HudWindow
    {
        public BigMapDialog() : base("Map", new Size(400, 300))
        {
            MirLabel title = new MirLabel { Parent = this, AutoSize = true, Location = new Point(8, 26), NotControl = true };
            title.BeforeDraw += (o, e) => title.Text = GameScene.Scene.MapControl.Title;
        }
    }

    public sealed class EmojiPickerDialog : HudWindow
    {
        public EmojiPickerDialog() : base("Emojis", new Size(10 * 26 + 12, 9 * 26 + 32))
        {
            for (int i = 0; i < EmojiLibrary.EmojiCount; i++)
            {
                int index = i;
                MirImageControl emoji = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.Emojis,
                    Index = EmojiLibrary.UiFrame(i),
                    Size = new Size(EmojiLibrary.UiDisplaySize, EmojiLibrary.UiDisplaySize),
                    Location = new Point(6 + i % 10 * 26, 26 + i / 10 * 26),
                };
                emoji.Click += (o, e) => GameScene.Scene.ChatDialog.ChatTextBox.Text += EmojiLibrary.FormatToken(index);
            }
        }
    }
}
