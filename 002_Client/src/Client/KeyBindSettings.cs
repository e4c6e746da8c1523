/*
 * The keys bound to the game's actions. GetKey names the key of an action for hints, such as
 * "Inventory (I)".
 */
using System.Collections.Generic;

namespace Client
{
    public enum KeybindOptions
    {
        Equipment,
        Inventory,
        Skills,
        GameShop,
        Bigmap,
        Trade,
        Group,
        Guilds,
        Options,
        Logout,
        Exit
    }

    public class KeyBindSettings
    {
        private readonly Dictionary<KeybindOptions, string> Keys = new Dictionary<KeybindOptions, string>
        {
            { KeybindOptions.Equipment, "C" }, { KeybindOptions.Inventory, "I" }, { KeybindOptions.Skills, "S" },
            { KeybindOptions.GameShop, "Y" }, { KeybindOptions.Bigmap, "B" }, { KeybindOptions.Trade, "T" },
            { KeybindOptions.Group, "P" }, { KeybindOptions.Guilds, "G" }, { KeybindOptions.Options, "O" },
            { KeybindOptions.Logout, "Alt + X" }, { KeybindOptions.Exit, "Alt + Q" },
        };

        public string GetKey(KeybindOptions option)
        {
            return Keys[option];
        }
    }
}
