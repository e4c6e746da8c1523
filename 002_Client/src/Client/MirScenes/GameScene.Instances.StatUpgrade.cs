/*
 * The stat-upgrade window of the instances' part of the game scene: it opens beside the bag on
 * the NPC's word with the user's worn items in its cells, a click on a cell picks that item, and
 * the result puts the upgraded item in its slot, or empties the slot when the item broke.
 */
using System.Linq;
using Client.MirControls;
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public NPCStatUpgradeDialog NPCStatUpgradeDialog;

        partial void CreateStatUpgradeDialog()
        {
            NPCStatUpgradeDialog = new NPCStatUpgradeDialog { Parent = this, Visible = false };
            foreach (MirItemCell cell in NPCStatUpgradeDialog.Grid.Where(o => o != null))
                cell.Click += (o, e) => NPCStatUpgradeDialog.SelectSlot(cell.ItemSlot);
        }

        partial void ProcessStatUpgradePacket(Packet p)
        {
            switch (p)
            {
                case S.NPCStatUpgrade _:
                    foreach (MirItemCell cell in NPCStatUpgradeDialog.Grid.Where(o => o != null))
                        cell.Item = User.Equipment[cell.ItemSlot];
                    NPCStatUpgradeDialog.Show();
                    break;
                case S.StatUpgradeResult result:
                    User.Equipment[result.Slot] = NPCStatUpgradeDialog.Grid[result.Slot].Item = result.Item;
                    NPCStatUpgradeDialog.RefreshSlotBorders();
                    break;
            }
        }
    }
}
