/*
 * The keys bound to the game's actions. GetKey names the key of an action for hints, such as
 * "Inventory (I)", without the Alt that AltKeys' actions are pressed with.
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
        Exit,
        Quests
    }

    public class KeyBindSettings
    {
        private readonly Dictionary<KeybindOptions, string> Keys = new Dictionary<KeybindOptions, string>
        {
            { KeybindOptions.Equipment, "C" }, { KeybindOptions.Inventory, "I" }, { KeybindOptions.Skills, "S" },
            { KeybindOptions.GameShop, "Y" }, { KeybindOptions.Bigmap, "B" }, { KeybindOptions.Trade, "T" },
            { KeybindOptions.Group, "P" }, { KeybindOptions.Guilds, "G" }, { KeybindOptions.Options, "O" },
            { KeybindOptions.Logout, "X" }, { KeybindOptions.Exit, "Q" }, { KeybindOptions.Quests, "Q" },
        };

        /// <summary>The actions whose key is pressed with Alt.</summary>
        public readonly HashSet<KeybindOptions> AltKeys = new HashSet<KeybindOptions> { KeybindOptions.Logout, KeybindOptions.Exit };

        public string GetKey(KeybindOptions option)
        {
            return Keys[option];
        }
    }
}
