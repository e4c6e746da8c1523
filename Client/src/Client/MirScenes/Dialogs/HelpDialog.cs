/*
 * The help window, opened from the menu: a help page titled "Shortcuts" holding the list of the
 * game's keys, each with what it does.
 */
using System.Drawing;

namespace Client.MirScenes.Dialogs
{
    public sealed class HelpDialog : HudWindow
    {
        public HelpDialog() : base("Help", new Size(508, 440))
        {
            KeyboardShortcutPage shortcuts = new KeyboardShortcutPage();
            HelpPage page = new HelpPage("Shortcuts", -1, shortcuts) { Parent = this };
            shortcuts.Parent = page;
            shortcuts.Visible = true;
        }
    }

    public sealed class ShortcutInfo
    {
        public string Shortcut, Information;

        public ShortcutInfo(string shortcut, string information)
        {
            Shortcut = shortcut;
            Information = information;
        }
    }

    /// <summary>One row per game key: the key bound to it and the action's name.</summary>
    public sealed class KeyboardShortcutPage : ShortcutInfoPage
    {
        public KeyboardShortcutPage()
        {
            foreach (KeybindOptions option in System.Enum.GetValues(typeof(KeybindOptions)))
                Shortcuts.Add(new ShortcutInfo((CMain.InputKeys.AltKeys.Contains(option) ? "Alt + " : "") + CMain.InputKeys.GetKey(option), option.ToString()));
            LoadKeyBinds();
        }
    }
}
