/*
 * The professions part of the game scene: the paragon windows, the choice of a trade profession,
 * the profession stations with their crafting panels, the crafting window, and the profession
 * trade and self-refine windows with their stat and tier pickers. It makes them, puts buttons for
 * those nothing else opens on the menu, and hands them the paragon, crafting and profession-trade
 * packets. A station's panel shows, and so asks for its recipes, while the station shows; the
 * user's own station opens from the menu and the one the server names on its word, which makes it
 * the user's profession and closes the choice. The recipe
 * list goes to the panel of its profession, a craft result to the panel autocrafting or else the
 * one last opened; the autocraft runs on each frame. The server opens the crafting window with
 * its recipe. Every profession's chance of success comes from the server's status. The user's
 * stats are worked out when the user information or an item's info comes and when an item the
 * server lets the user wear moves onto the body.
 */
using System.Collections.Generic;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirScenes.Dialogs;
using C = ClientPackets;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public ParagonDialogNew ParagonDialogNew;
        public ParagonDialog ParagonDialog;
        public ProfessionSystemDialog ProfessionSystemDialog;
        public TradeDialog TradeDialog;
        public GuestTradeDialog GuestTradeDialog;
        public ProfessionTradeInfoDialog ProfessionTradeInfoDialog;
        public ProfessionTradeEnchantStatDialog ProfessionTradeEnchantStatDialog;
        public ProfessionSelfRefineEnchantTierDialog ProfessionSelfRefineEnchantTierDialog;
        public ProfessionTradeJewelCraftStatDialog ProfessionTradeJewelCraftStatDialog;
        public ProfessionTradeShardCraftStatDialog ProfessionTradeShardCraftStatDialog;
        public ProfessionSelfRefineShardTierDialog ProfessionSelfRefineShardTierDialog;
        public ProfessionSelfRefineJewelTierDialog ProfessionSelfRefineJewelTierDialog;
        /// <summary>
        /// Replaced only when a self-refine window opens.
        /// </summary>
        public List<int> ProfessionTradeSuperShardItemIndexes = new List<int>();
        public static UserItem[] TradeProfessionPreviewSlots = new UserItem[16];
        public int CraftingLeft;
        public AlchemyDialog AlchemyDialog;
        public BlacksmithingDialog BlacksmithingDialog;
        public HerbalismDialog HerbalismDialog;
        public JewelCraftingDialog JewelCraftingDialog;
        public ShardCraftingDialog ShardCraftingDialog;
        public EnchantingDialog EnchantingDialog;
        public CraftingPanel CraftingPanel;
        /// <summary>
        /// The crafting panel of the station last shown. It is set by the handler that Station adds
        /// and is not reset when that station hides, and craft results fall back to it.
        /// </summary>
        private TradeProfessionCraftingPanel OpenCraftingPanel;

        /// <summary>
        /// Each station goes through Station, so it starts hidden and its crafting panel follows
        /// its visibility. The three menu buttons go below whatever the menu holds at this point.
        /// </summary>
        partial void CreateProfessionsDialogs()
        {
            ParagonDialogNew = new ParagonDialogNew { Parent = this, Visible = false };
            ParagonDialog = new ParagonDialog { Parent = this, Visible = false };
            ProfessionSystemDialog = new ProfessionSystemDialog { Parent = this, Visible = false };
            GuestTradeDialog = new GuestTradeDialog { Parent = this, Visible = false };
            TradeDialog = new TradeDialog { Parent = this, Visible = false };
            ProfessionTradeInfoDialog = new ProfessionTradeInfoDialog { Parent = this, Visible = false };
            ProfessionTradeEnchantStatDialog = new ProfessionTradeEnchantStatDialog { Parent = this, Visible = false };
            ProfessionSelfRefineEnchantTierDialog = new ProfessionSelfRefineEnchantTierDialog { Parent = this, Visible = false };
            ProfessionTradeJewelCraftStatDialog = new ProfessionTradeJewelCraftStatDialog { Parent = this, Visible = false };
            ProfessionTradeShardCraftStatDialog = new ProfessionTradeShardCraftStatDialog { Parent = this, Visible = false };
            ProfessionSelfRefineShardTierDialog = new ProfessionSelfRefineShardTierDialog { Parent = this, Visible = false };
            ProfessionSelfRefineJewelTierDialog = new ProfessionSelfRefineJewelTierDialog { Parent = this, Visible = false };
            AlchemyDialog = Station(TradeProfessionType.Alchemy, new AlchemyDialog());
            BlacksmithingDialog = Station(TradeProfessionType.Blacksmithing, new BlacksmithingDialog());
            HerbalismDialog = Station(TradeProfessionType.Herbalism, new HerbalismDialog());
            JewelCraftingDialog = Station(TradeProfessionType.JewelCrafting, new JewelCraftingDialog());
            ShardCraftingDialog = Station(TradeProfessionType.ShardCrafting, new ShardCraftingDialog());
            EnchantingDialog = Station(TradeProfessionType.Enchanting, new EnchantingDialog());
            CraftingPanel = new CraftingPanel { Parent = this, Visible = false };

            // Toggles the paragon tabs, passing the user's paragon data when it opens them.
            AddMenuButton("Paragon (tabs)", () => { if (ParagonDialog.Visible) ParagonDialog.Hide(); else ParagonDialog.Show(User.Paragon); });
            // With no trade profession yet, this opens the choice; otherwise it opens the user's
            // own station.
            AddMenuButton("Profession", () => { if (User.TradeProfession == TradeProfessionType.None) ProfessionSystemDialog.TryOpen(); else OpenStation(User.TradeProfession); });
            AddMenuButton("Profession trade", () =>
            {
                // The rules are checked first; on failure the error is shown and no name box
                // opens.
                if (!ProfessionTradeRules.CanInitiate(User.TradeProfession, out string error))
                {
                    OutputMessage(error, OutputMessageType.Error);
                    return;
                }
                MirInputBox box = new MirInputBox("Name of the player to trade with:");
                // OK sends the typed name as it stands; the client does nothing more until the
                // server answers.
                box.OKButton.Click += (a, b) => Network.Enqueue(new C.ProfessionTradeRequest { Name = box.InputTextBox.Text });
                box.Show();
            });
        }

        /// <summary>
        /// Returns the station with its own type so the typed field can hold it. The panel is
        /// looked up by the profession's byte value.
        /// </summary>
        private T Station<T>(TradeProfessionType profession, T station) where T : MirImageControl
        {
            station.Parent = this;
            station.Visible = false;
            TradeProfessionCraftingPanel panel = TradeProfessionCraftingPanel.For((byte)profession);
            panel.Visible = false;
            station.VisibleChanged += (o, e) =>
            {
                // The panel mirrors every visibility change of its station. Showing a station
                // makes its panel the one craft results fall back to.
                panel.Visible = station.Visible;
                if (station.Visible) OpenCraftingPanel = panel;
            };
            return station;
        }

        private void OpenStation(TradeProfessionType profession)
        {
            // None, or any profession without a case, opens nothing.
            switch (profession)
            {
                case TradeProfessionType.Alchemy: AlchemyDialog.Show(); break;
                case TradeProfessionType.Blacksmithing: BlacksmithingDialog.Show(); break;
                case TradeProfessionType.Herbalism: HerbalismDialog.Show(); break;
                case TradeProfessionType.JewelCrafting: JewelCraftingDialog.Show(); break;
                case TradeProfessionType.ShardCrafting: ShardCraftingDialog.Show(); break;
                case TradeProfessionType.Enchanting: EnchantingDialog.Show(); break;
            }
        }

        partial void ProcessProfessionsDialogs()
        {
            // Runs every frame; the panel currently autocrafting, if any, is the one craft results
            // reach first.
            TradeProfessionCraftingPanel.TickAutocraft();
        }

        partial void ProcessProfessionsPacket(Packet p)
        {
            switch (p)
            {
                case S.TradeProfessionRecipeList list:
                    // The list goes to the panel of the profession it names; it is dropped when no
                    // panel exists for that profession.
                    TradeProfessionCraftingPanel.For(list.Profession)?.ApplyServerList(list);
                    break;
                case S.TradeProfessionCraftResult result:
                    (TradeProfessionCraftingPanel.ActiveAutocraftPanel ?? OpenCraftingPanel)?.ApplyCraftResult(result);
                    break;
                case S.OpenTradeProfessionStation station:
                    // The profession is stored before OpenStation reads it. From then on the
                    // menu's Profession button opens this station instead of the choice.
                    User.TradeProfession = (TradeProfessionType)station.Profession;
                    ProfessionSystemDialog.Hide();
                    OpenStation(User.TradeProfession);
                    break;
                case S.CraftingInfoPacket crafting:
                    CraftingPanel.ChosenItem = crafting.Info;
                    CraftingPanel.Show();
                    break;
                case S.UserInformation _:
                case S.NewItemInfo _:
                    // Stats are recomputed from the user's data whenever either packet arrives.
                    User.RefreshStats();
                    break;
                case S.ParagonError error:
                    OutputMessage(error.Error, OutputMessageType.Error);
                    break;
                case S.ProfessionTradeRequest request:
                    // Yes and No each send a reply carrying only whether the invite was accepted.
                    MirMessageBox invite = new MirMessageBox($"{request.Name} asks you for a profession trade ({ProfessionTradeRules.GetDisplayName((TradeProfessionType)request.ProfessionType)}).", MirMessageBoxButtons.YesNo);
                    invite.YesButton.Click += (o, e) => Network.Enqueue(new C.ProfessionTradeReply { AcceptInvite = true });
                    invite.NoButton.Click += (o, e) => Network.Enqueue(new C.ProfessionTradeReply { AcceptInvite = false });
                    invite.Show();
                    break;
                case S.ProfessionTradeAccept accept:
                    // Opens as a two-sided trade. The lists are passed in the order OpenTrade
                    // reads them: flat bonus, tier, remove enchant, remove jewel craft, remove
                    // shard craft. The guest name is set after OpenTrade, which clears it.
                    OpenTrade((TradeProfessionType)accept.ProfessionType, false, accept.InitiatorName, accept.FlatBonusItemIndexes, accept.TierItemIndexes, accept.RemoveEnchantItemIndexes, accept.RemoveJewelCraftItemIndexes, accept.RemoveShardCraftItemIndexes);
                    GuestTradeDialog.NameLabel.Text = accept.Name;
                    ProfessionTradeCraftersShardItemIndexes = accept.CraftersShardItemIndexes;
                    break;
                case S.ProfessionSelfRefineOpen open:
                    // In self-refine the user is the initiator. OpenTrade sets
                    // TradeDialog.Profession, which the checks below then read to pick a tier
                    // picker.
                    OpenTrade((TradeProfessionType)open.ProfessionType, true, User.Name, open.FlatBonusItemIndexes, open.TierItemIndexes, open.RemoveEnchantItemIndexes, open.RemoveJewelCraftItemIndexes, open.RemoveShardCraftItemIndexes);
                    ProfessionTradeCraftersShardItemIndexes = open.CraftersShardItemIndexes;
                    ProfessionTradeSuperShardItemIndexes = open.SuperShardItemIndexes;
                    if (TradeDialog.Profession == TradeProfessionType.ShardCrafting) ProfessionSelfRefineShardTierDialog.Show();
                    if (TradeDialog.Profession == TradeProfessionType.JewelCrafting) ProfessionSelfRefineJewelTierDialog.Show();
                    if (TradeDialog.Profession == TradeProfessionType.Enchanting) ProfessionSelfRefineEnchantTierDialog.Show();
                    break;
                case S.ProfessionTradeStatus status:
                    ShowTradeStatus(status);
                    break;
                case S.DepositTradeItem deposit:
                    if (!deposit.Success) break;
                    // The source bag is the profession inventory or the normal bag, as GridFrom
                    // says.
                    UserItem[] bag = deposit.GridFrom == MirGridType.ProfessionInventory ? User.ProfessionInventory : User.Inventory;
                    // The cell takes the item the server sends; when none is sent, it takes the
                    // bag item itself.
                    TradeDialog.Grid[deposit.To].Item = deposit.TradeItem ?? bag[deposit.From];
                    // For a partial stack the bag keeps the rest: depositing 3 from a stack of 10
                    // gives a remaining count of 7. With nothing left, the slot empties.
                    if (deposit.RemainingCount > 0) bag[deposit.From].Count = (ushort)deposit.RemainingCount;
                    else bag[deposit.From] = null;
                    break;
                case S.RetrieveTradeItem retrieve:
                    if (!retrieve.Success) break;
                    // Moves the trade cell's item into the given bag slot, and only on success.
                    User.Inventory[retrieve.To] = TradeDialog.Grid[retrieve.From].Item;
                    TradeDialog.Grid[retrieve.From].Item = null;
                    break;
                case S.DepositRefineItem deposit:
                    if (!deposit.Success) break;
                    TradeDialog.Grid[deposit.To].Item = User.Inventory[deposit.From];
                    User.Inventory[deposit.From] = null;
                    break;
                case S.RetrieveRefineItem retrieve:
                    if (!retrieve.Success) break;
                    User.Inventory[retrieve.To] = TradeDialog.Grid[retrieve.From].Item;
                    TradeDialog.Grid[retrieve.From].Item = null;
                    break;
                case S.RefineItem refined:
                    // Clears every trade cell whose item has the refined item's unique ID.
                    foreach (MirItemCell cell in TradeDialog.Grid)
                        if (cell.Item?.UniqueID == refined.UniqueID) cell.Item = null;
                    break;
                case S.EquipItem equip:
                    if (!equip.Success) break;
                    UserItem[] grid = equip.Grid == MirGridType.ProfessionInventory ? User.ProfessionInventory : User.Inventory;
                    // The item is found by unique ID in the grid the packet names; if it is
                    // missing, nothing changes.
                    int from = System.Array.FindIndex(grid, item => item?.UniqueID == equip.UniqueID);
                    if (from < 0) break;
                    (grid[from], User.Equipment[equip.To]) = (User.Equipment[equip.To], grid[from]);
                    User.RefreshStats();
                    break;
                case S.RefineCancel _:
                    CloseTrade();
                    break;
            }
        }

        /// <summary>
        /// The five index lists must come in a fixed order, and at least five are needed. The mode
        /// picks the layout and whether the guest window shows.
        /// </summary>
        private void OpenTrade(TradeProfessionType profession, bool selfRefine, string initiatorName, params List<int>[] indexes)
        {
            // Both grids are emptied before any setup, so nothing from a previous trade carries
            // over.
            TradeDialog.Clear();
            GuestTradeDialog.Clear();
            TradeDialog.Profession = profession;
            TradeDialog.SelfRefine = selfRefine;
            TradeDialog.FlatBonusItemIndexes = indexes[0];
            TradeDialog.TierItemIndexes = indexes[1];
            TradeDialog.RemoveEnchantItemIndexes = indexes[2];
            TradeDialog.RemoveJewelCraftItemIndexes = indexes[3];
            TradeDialog.RemoveShardCraftItemIndexes = indexes[4];
            TradeDialog.NameLabel.Text = User.Name;
            // The guest name is cleared here; the accept handler fills it in after this returns.
            GuestTradeDialog.NameLabel.Text = string.Empty;
            ProfessionTradeInfoDialog.ClearInfo();
            ProfessionTradeInfoDialog.SetInfo(initiatorName, profession);
            if (selfRefine) TradeDialogLayout.ApplyProfessionSelfRefineLayout(TradeDialog, GuestTradeDialog, ProfessionTradeInfoDialog);
            else TradeDialogLayout.ApplyProfessionTradeLayout(TradeDialog, GuestTradeDialog, ProfessionTradeInfoDialog);
            TradeDialog.Show();
            // The guest window shows only in a two-sided trade and is hidden for self-refine.
            GuestTradeDialog.Visible = !selfRefine;
            ProfessionTradeInfoDialog.Show();
        }

        /// <summary>
        /// Closes all three trade windows together.
        /// </summary>
        private void CloseTrade()
        {
            TradeDialog.Hide();
            GuestTradeDialog.Hide();
            ProfessionTradeInfoDialog.Hide();
        }

        private void ShowTradeStatus(S.ProfessionTradeStatus status)
        {
            TradeProfessionType profession = (TradeProfessionType)status.ProfessionType;
            ProfessionTradeInfoDialog.SetStatus(profession, status.WeaponName, (RefinedValue)status.UpgradeStat, status.SuccessChance, status.GoldCost, status.EnchantTierMin, status.EnchantTierMax,
                status.IsRemoveEnchantTrade, status.IsRemoveJewelCraftTrade, status.IsRemoveShardCraftTrade);
            // The refine button follows the server's CanRefine flag on each status.
            TradeDialog.RefineButton.Enabled = status.CanRefine;
            // A refine error is shown as a warning only when the server sends one.
            if (!string.IsNullOrEmpty(status.RefineError)) OutputMessage(status.RefineError, OutputMessageType.Warning);
            // Each prompt flag is checked on its own, so one status can open more than one picker.
            // The self-refine variant is chosen by TradeDialog.SelfRefine.
            if (status.PromptEnchantStatSelection)
            {
                if (TradeDialog.SelfRefine) ProfessionTradeEnchantStatDialog.ShowSelfRefine(); else ProfessionTradeEnchantStatDialog.Show();
            }
            if (status.PromptJewelCraftStatSelection)
            {
                // The jewel-craft picker is given the item category the server sends, in both
                // modes.
                if (TradeDialog.SelfRefine) ProfessionTradeJewelCraftStatDialog.ShowSelfRefineForCategory((JewelCraftItemCategory)status.JewelCraftItemCategory);
                else ProfessionTradeJewelCraftStatDialog.ShowForCategory((JewelCraftItemCategory)status.JewelCraftItemCategory);
            }
            if (status.PromptShardCraftStatSelection)
            {
                if (TradeDialog.SelfRefine) ProfessionTradeShardCraftStatDialog.ShowSelfRefine(); else ProfessionTradeShardCraftStatDialog.Show();
            }
        }
    }
}
