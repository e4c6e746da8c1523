/*
 * The instances' part of the game scene: the queue and instance windows (finders, list, board,
 * the instance's name and time, the enter and leave prompts, the respawn bar), group loot, the
 * poker table, the jackpot gamble, town defense, the offer to join a team and the stat upgrade.
 * It creates them, runs them each frame, hands them the server packets they take and keeps the
 * user's queue and instance state. The menu opens the gold-entry and PvP finders and the board.
 */
using System;
using System.Linq;
using Client.MirControls;
using Client.MirObjects;
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        /// <summary>How long the prompts to enter or leave an instance wait for an answer.</summary>
        private const int InstancePromptSeconds = 30;

        /// <summary>
        /// Static and holds the pending group-loot items. It is set when this part creates its
        /// windows.
        /// </summary>
        public static GroupLootDialog LootDialogs;

        public NPCDialog NPCDialog;
        public QueueDialog QueueDialog;
        public RespawnTimeDialog RespawnTimeDialog;
        public ExistInstanceDialog ExistInstanceDialog;
        public EnterInstanceDialog EnterInstanceDialog;
        public InstanceFinderDialog InstanceFinderDialog;
        public InstanceFinderPVPDialog InstanceFinderPVPDialog;
        public InstanceFinderGoldEntryDialog InstanceFinderGoldEntryDialog;
        public InstanceListDialog InstanceListDialog;
        public InstanceBoard InstanceBoard;
        public InstanceInterfaceDialog InstanceInterfaceDialog;
        public PokerGameDialog PokerGameDialog;
        public NPCPublicGamblingDialog NPCPublicGamblingDialog;
        public TownDefenseDialog TownDefenseDialog;
        public JoinGameDialog JoinGameDialog;
        public NPCStatUpgradeDialog NPCStatUpgradeDialog;

        /// <summary>
        /// Every window except NPCDialog and TownDefenseDialog starts hidden. The three menu
        /// buttons go below whatever the menu holds when this runs.
        /// </summary>
        partial void CreateInstancesDialogs()
        {
            NPCDialog = new NPCDialog { Parent = this };
            QueueDialog = new QueueDialog { Parent = this, Visible = false };
            RespawnTimeDialog = new RespawnTimeDialog { Parent = this, Visible = false };
            ExistInstanceDialog = new ExistInstanceDialog { Parent = this, Visible = false };
            EnterInstanceDialog = new EnterInstanceDialog { Parent = this, Visible = false };
            InstanceFinderDialog = new InstanceFinderDialog { Parent = this, Visible = false };
            InstanceFinderPVPDialog = new InstanceFinderPVPDialog { Parent = this, Visible = false };
            InstanceFinderGoldEntryDialog = new InstanceFinderGoldEntryDialog { Parent = this, Visible = false };
            InstanceListDialog = new InstanceListDialog { Parent = this, Visible = false };
            InstanceBoard = new InstanceBoard { Parent = this, Visible = false };
            InstanceInterfaceDialog = new InstanceInterfaceDialog { Parent = this, Visible = false };
            LootDialogs = new GroupLootDialog { Parent = this, Visible = false };
            PokerGameDialog = new PokerGameDialog { Parent = this, Visible = false };
            NPCPublicGamblingDialog = new NPCPublicGamblingDialog { Parent = this, Visible = false };
            TownDefenseDialog = new TownDefenseDialog { Parent = this };
            JoinGameDialog = new JoinGameDialog { Parent = this, Visible = false };
            NPCStatUpgradeDialog = new NPCStatUpgradeDialog { Parent = this, Visible = false };
            // Null cells are skipped. Each click selects that cell's own ItemSlot, since a foreach
            // variable is a fresh variable on every pass.
            foreach (MirItemCell cell in NPCStatUpgradeDialog.Grid.Where(o => o != null))
                cell.Click += (o, e) => NPCStatUpgradeDialog.SelectSlot(cell.ItemSlot);

            AddMenuButton("Gold Entry Instances", InstanceFinderGoldEntryDialog.Show);
            AddMenuButton("PvP Instances", InstanceFinderPVPDialog.Show);
            AddMenuButton("Instance Board", InstanceBoard.Toggle);
        }

        partial void ProcessInstancesDialogs()
        {
            LootDialogs.ProcessItems();
            NPCPublicGamblingDialog.Process();
            TownDefenseDialog.Process();
            // The instance window is ticked only while it is visible.
            if (InstanceInterfaceDialog.Visible) InstanceInterfaceDialog.Process();

            // Both countdowns come from the User timers set when S.EnterInstance or
            // S.InstanceEnded arrives.
            TimeSpan enter = User.EnterInstanceTimer - DateTime.Now, exit = User.ExitInstanceTimer - DateTime.Now;
            // At or past zero the prompt is hidden; otherwise it shows the whole seconds left,
            // truncated, so 12.7 seconds shows "12".
            if (enter <= TimeSpan.Zero) EnterInstanceDialog.Hide();
            else EnterInstanceDialog.UpdateText($"{(int)enter.TotalSeconds}");
            if (exit <= TimeSpan.Zero) ExistInstanceDialog.Hide();
            else ExistInstanceDialog.UpdateText($"{(int)exit.TotalSeconds}");
        }

        /// <summary>Keeps the user's queue state and shows the finders the queue buttons that go with it.</summary>
        private void SetInQueue(bool inQueue)
        {
            // The state is stored before the finders redisplay, so each one reads the new value
            // when it picks its queue buttons.
            User.InQueue = inQueue;
            InstanceFinderDialog.ReDisplayButtons();
            InstanceFinderPVPDialog.ReDisplayButtons();
            InstanceFinderGoldEntryDialog.ReDisplayButtons();
        }

        partial void ProcessInstancesPacket(Packet p)
        {
            switch (p)
            {
                // The PvP and gold-entry flags are set before the list shows. Hiding first makes
                // an already open list run its show step again with the new flags.
                case S.NPCInstanceFinder finder:
                    InstanceListDialog.IsPvP = finder.IsPvP;
                    InstanceListDialog.IsGoldEntry = finder.IsGoldEntry;
                    InstanceListDialog.Hide();
                    InstanceListDialog.Show();
                    break;
                case S.PlayerInQueue queue:
                    SetInQueue(true);
                    QueueDialog.Show();
                    // The queue text shows the current player count against the total the server
                    // sends.
                    QueueDialog.UpdateText(queue.CurrentPlayers, queue.TotalPlayers);
                    break;
                case S.AllowToForceStartInstance _:
                    QueueDialog.AllowForceStart();
                    break;
                case S.CancelPlayerQueue _:
                    // Leaving the queue restores the finders' buttons, hides the queue window and
                    // resets its text.
                    SetInQueue(false);
                    QueueDialog.Hide();
                    QueueDialog.ResetText();
                    break;
                case S.EnterInstance enter:
                    // Starts a 30-second answer window, which ProcessInstancesDialogs counts down
                    // and ends by hiding the prompt.
                    User.EnterInstanceTimer = DateTime.Now.AddSeconds(InstancePromptSeconds);
                    EnterInstanceDialog.UpdateInstanceName(enter.Name);
                    EnterInstanceDialog.Show();
                    break;
                case S.InstanceStart start:
                    SetInQueue(false);
                    // The new record replaces any previous one. Its end time is worked out
                    // locally: an expiry of 45 minutes gives now plus 45 minutes.
                    User.CurrentMapInstance = new UserMapInstance { InstanceName = start.Name, Difficulty = start.Difficulty, Teams = start.Teams, EndDate = DateTime.Now.AddMinutes(start.ExpireAfterMins) };
                    QueueDialog.Hide();
                    QueueDialog.ResetText();
                    InstanceInterfaceDialog.Show();
                    break;
                case S.InstanceBoardUpdate board:
                    // Ignored outside an instance, since the teams live on the instance record.
                    if (User.CurrentMapInstance == null) break;
                    User.CurrentMapInstance.Teams = board.Teams;
                    // The board redraws only while it is shown.
                    if (InstanceBoard.Visible) InstanceBoard.Refresh();
                    break;
                case S.InstanceEnded _:
                    // Clears the instance and starts the 30-second leave prompt, which the
                    // per-frame countdown hides.
                    User.CurrentMapInstance = null;
                    User.ExitInstanceTimer = DateTime.Now.AddSeconds(InstancePromptSeconds);
                    InstanceInterfaceDialog.Hide();
                    InstanceBoard.Hide();
                    ExistInstanceDialog.Show();
                    break;
                case S.RespawnTime respawn:
                    // Seconds are zero-padded to two digits: 2 minutes and 5 seconds shows "2:05".
                    RespawnTimeDialog.UpdateText($"{respawn.Minutes}:{respawn.Seconds:00}");
                    RespawnTimeDialog.Show();
                    break;
                case S.RespawnTimeRemoval _:
                    RespawnTimeDialog.Hide();
                    RespawnTimeDialog.ResetText();
                    break;
                case S.GroupLootNotification loot:
                    // The item info is attached to the item before the entry is added, so the loot
                    // window has it.
                    loot.Item.Info = loot.ItemInfo;
                    LootDialogs.CurrentItems.Add(new GroupLootItem(loot.GroupLootID, loot.ExpirySeconds, loot.Item));
                    LootDialogs.RefreshItems();
                    LootDialogs.Show();
                    break;
                case S.RemoveGroupLoot loot:
                    // Removes every entry with that loot ID, then redraws the list.
                    LootDialogs.CurrentItems.RemoveAll(o => o.GroupLootID == loot.GroupLootID);
                    LootDialogs.RefreshItems();
                    break;
                case S.PokerGamePacket game:
                    PokerGameDialog.Update(game);
                    PokerGameDialog.Show();
                    break;
                case S.PlayerCardsPacket cards:
                    PokerGameDialog.PlayerCards(cards);
                    break;
                case S.TownDefenseState state when state.Phase == 0: // no defense is on
                    TownDefenseDialog.Hide();
                    break;
                // This case catches every phase other than 0, which the guarded case above takes
                // first; swapping the two cases would stop the hide from ever running.
                case S.TownDefenseState state:
                    TownDefenseDialog.UpdateState(state);
                    break;
                case S.NPCPublicGamble gamble:
                    NPCPublicGamblingDialog.ShowNPCDialog(gamble.CurrentPot);
                    break;
                case S.GambleRollValue roll:
                    NPCPublicGamblingDialog.GamblePostBack(roll.RolledValue, roll.BetValue);
                    break;
                case S.JoinGame join:
                    JoinGameDialog.Show(join.TeamOnePlayers, join.TeamTwoPlayers, join.MatchID);
                    break;
                // Before the window shows, each non-null cell is filled from the equipment slot of
                // the same index.
                case S.NPCStatUpgrade _:
                    foreach (MirItemCell cell in NPCStatUpgradeDialog.Grid.Where(o => o != null))
                        cell.Item = User.Equipment[cell.ItemSlot];
                    NPCStatUpgradeDialog.Show();
                    break;
                case S.StatUpgradeResult result:
                    // The result item goes both to the equipment slot and to the grid cell at the
                    // same index, so grid indexes must match equipment slots.
                    User.Equipment[result.Slot] = NPCStatUpgradeDialog.Grid[result.Slot].Item = result.Item;
                    NPCStatUpgradeDialog.RefreshSlotBorders();
                    break;
            }
        }
    }
}
