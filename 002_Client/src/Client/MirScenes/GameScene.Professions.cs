/*
 * The professions part of the game scene: the paragon windows, the choice of a trade profession,
 * the profession trade and self-refine windows with their stat and tier pickers, and (in
 * GameScene.Professions.Crafting.cs) the profession stations with their crafting panels. It makes
 * them, puts buttons for those nothing else opens on the menu, and hands them the paragon and
 * profession-trade packets. The chance of a weapon refine is worked out from the trade slots, the
 * other professions' from the server's status. The user's stats are worked out when the user
 * information or an item's info comes and when an item the server lets the user wear moves onto
 * the body.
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
        public List<int> ProfessionTradeSuperShardItemIndexes = new List<int>();

        partial void CreateCraftingDialogs();
        partial void ProcessCraftingDialogs();
        partial void ProcessCraftingPacket(Packet p);
        partial void OpenStation(TradeProfessionType profession);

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
            CreateCraftingDialogs();

            AddMenuButton("Paragon (tabs)", () => { if (ParagonDialog.Visible) ParagonDialog.Hide(); else ParagonDialog.Show(User.Paragon); });
            AddMenuButton("Profession", () => { if (User.TradeProfession == TradeProfessionType.None) ProfessionSystemDialog.TryOpen(); else OpenStation(User.TradeProfession); });
            AddMenuButton("Profession trade", () =>
            {
                if (!ProfessionTradeRules.CanInitiate(User.TradeProfession, out string error))
                {
                    OutputMessage(error, OutputMessageType.Error);
                    return;
                }
                MirInputBox box = new MirInputBox("Name of the player to trade with:");
                box.OKButton.Click += (a, b) => Network.Enqueue(new C.ProfessionTradeRequest { Name = box.InputTextBox.Text });
                box.Show();
            });
        }

        partial void ProcessProfessionsDialogs()
        {
            ProcessCraftingDialogs();
        }

        partial void ProcessProfessionsPacket(Packet p)
        {
            ProcessCraftingPacket(p);
            switch (p)
            {
                case S.UserInformation _:
                case S.NewItemInfo _:
                    User.RefreshStats();
                    break;
                case S.ParagonAttributesMax max:
                    User.ParagonMaxAttributes = max.MaxAttributes;
                    break;
                case S.ParagonError error:
                    OutputMessage(error.Error, OutputMessageType.Error);
                    break;
                case S.ProfessionTradeRequest request:
                    MirMessageBox invite = new MirMessageBox($"{request.Name} asks you for a profession trade ({ProfessionTradeRules.GetDisplayName((TradeProfessionType)request.ProfessionType)}).", MirMessageBoxButtons.YesNo);
                    invite.YesButton.Click += (o, e) => Network.Enqueue(new C.ProfessionTradeReply { AcceptInvite = true });
                    invite.NoButton.Click += (o, e) => Network.Enqueue(new C.ProfessionTradeReply { AcceptInvite = false });
                    invite.Show();
                    break;
                case S.ProfessionTradeAccept accept:
                    OpenTrade((TradeProfessionType)accept.ProfessionType, false, accept.InitiatorName, accept.FlatBonusItemIndexes, accept.TierItemIndexes, accept.RemoveEnchantItemIndexes, accept.RemoveJewelCraftItemIndexes, accept.RemoveShardCraftItemIndexes);
                    GuestTradeDialog.NameLabel.Text = accept.Name;
                    ProfessionTradeCraftersShardItemIndexes = accept.CraftersShardItemIndexes;
                    break;
                case S.ProfessionSelfRefineOpen open:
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
                    UserItem[] bag = deposit.GridFrom == MirGridType.ProfessionInventory ? User.ProfessionInventory : User.Inventory;
                    TradeDialog.Grid[deposit.To].Item = deposit.TradeItem ?? bag[deposit.From];
                    if (deposit.RemainingCount > 0) bag[deposit.From].Count = (ushort)deposit.RemainingCount;
                    else bag[deposit.From] = null;
                    break;
                case S.RetrieveTradeItem retrieve:
                    if (!retrieve.Success) break;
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
                    foreach (MirItemCell cell in TradeDialog.Grid)
                        if (cell.Item?.UniqueID == refined.UniqueID) cell.Item = null;
                    break;
                case S.EquipItem equip:
                    if (!equip.Success) break;
                    int from = System.Array.FindIndex(User.Inventory, item => item?.UniqueID == equip.UniqueID);
                    (User.Inventory[from], User.Equipment[equip.To]) = (User.Equipment[equip.To], User.Inventory[from]);
                    User.RefreshStats();
                    break;
                case S.RefineCancel _:
                    CloseTrade();
                    break;
            }
        }

        private void OpenTrade(TradeProfessionType profession, bool selfRefine, string initiatorName, params List<int>[] indexes)
        {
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
            GuestTradeDialog.NameLabel.Text = string.Empty;
            ProfessionTradeInfoDialog.ClearInfo();
            ProfessionTradeInfoDialog.SetInfo(initiatorName, profession);
            if (selfRefine) TradeDialogLayout.ApplyProfessionSelfRefineLayout(TradeDialog, GuestTradeDialog, ProfessionTradeInfoDialog);
            else TradeDialogLayout.ApplyProfessionTradeLayout(TradeDialog, GuestTradeDialog, ProfessionTradeInfoDialog);
            TradeDialog.Show();
            GuestTradeDialog.Visible = !selfRefine;
            ProfessionTradeInfoDialog.Show();
        }

        private void CloseTrade()
        {
            TradeDialog.Hide();
            GuestTradeDialog.Hide();
            ProfessionTradeInfoDialog.Hide();
        }

        private void ShowTradeStatus(S.ProfessionTradeStatus status)
        {
            TradeProfessionType profession = (TradeProfessionType)status.ProfessionType;
            RefinedValue upgradeStat = (RefinedValue)status.UpgradeStat;
            int chance = profession == TradeProfessionType.Blacksmithing ? TradeDialog.WeaponRefineChance(out upgradeStat, out _) : status.SuccessChance;
            ProfessionTradeInfoDialog.SetStatus(profession, status.WeaponName, upgradeStat, chance, status.GoldCost, status.EnchantTierMin, status.EnchantTierMax,
                status.IsRemoveEnchantTrade, status.IsRemoveJewelCraftTrade, status.IsRemoveShardCraftTrade);
            TradeDialog.RefineButton.Enabled = status.CanRefine;
            if (!string.IsNullOrEmpty(status.RefineError)) OutputMessage(status.RefineError, OutputMessageType.Warning);
            if (status.PromptEnchantStatSelection)
            {
                if (TradeDialog.SelfRefine) ProfessionTradeEnchantStatDialog.ShowSelfRefine(); else ProfessionTradeEnchantStatDialog.Show();
            }
            if (status.PromptJewelCraftStatSelection)
            {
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
