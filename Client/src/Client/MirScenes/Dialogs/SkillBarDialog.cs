/*
 * ParagonState has four states from Core to Utility; SelectItemType filters items by kind, with
 * All at zero as the default.
 */
using Client.MirControls;
using Client.MirGraphics;
using System.Drawing;
using C = ClientPackets;
using Font = System.Drawing.Font;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public enum ParagonState
    {
        Core, Offence, Defence, Utility
    }

    public enum SelectItemType
    {
        All, Weapon, Armour, Helmet, Ring, Bracelet, Necklace, Belt, Boots
    }
}
