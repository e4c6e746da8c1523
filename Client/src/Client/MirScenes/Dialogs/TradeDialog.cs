/*
 * The two windows of a profession trade or a self-refine, either side of the
 * ProfessionTradeInfoDialog (TradeDialogLayout places them): TradeDialog holds what the user puts
 * in, GuestTradeDialog what the other player puts in. A bag item picked up and clicked onto an
 * empty slot of TradeDialog is asked for there, once the profession's rules allow it in the trade
 * (the index lists of the items the rules single out come with the trade's opening); a filled
 * slot clicked goes back to the first empty bag slot. The server answers with the moves. Refine
 * asks for the refine, Close leaves.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Client.MirControls;
using Client.MirNetwork;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public class GuestTradeDialog : MirControl
    {
        public readonly MirItemCell[] Grid = new MirItemCell[10];
        public readonly MirLabel NameLabel;

        public GuestTradeDialog()
        {
            Size = new Size(200, 110);
            BackColour = Color.FromArgb(220, 20, 20, 20);
            Border = true;
            BorderColour = Color.Gray;
            Movable = true;
            NameLabel = new MirLabel { Parent = this, Location = new Point(8, 4), Size = new Size(184, 16), NotControl = true };
            for (int i = 0; i < Grid.Length; i++)
                Grid[i] = new MirItemCell { Parent = this, GridType = MirGridType.Trade, ItemSlot = i, Size = new Size(36, 32), Border = true, BorderColour = Color.Lime, Location = new Point(8 + i % 5 * 37, 24 + i / 5 * 34) };
        }

        public UserItem[] Items => Grid.Select(cell => cell.Item).ToArray();

        public void Clear()
        {
            foreach (MirItemCell cell in Grid) cell.Item = null;
        }
    }

    public sealed class TradeDialog : GuestTradeDialog
    {
        public readonly MirButton RefineButton, CloseButton;
        public TradeProfessionType Profession;
        public bool SelfRefine;
        public List<int> FlatBonusItemIndexes = new List<int>(), TierItemIndexes = new List<int>(), RemoveEnchantItemIndexes = new List<int>(),
            RemoveJewelCraftItemIndexes = new List<int>(), RemoveShardCraftItemIndexes = new List<int>();

        public TradeDialog()
        {
            Size = new Size(200, 136);
            RefineButton = new MirButton { Parent = this, Location = new Point(8, 110), Size = new Size(88, 20), Text = "Refine", CenterText = true, BackColour = Color.FromArgb(60, 60, 60) };
            RefineButton.Click += (o, e) => Network.Enqueue(SelfRefine ? new C.ProfessionSelfRefineRefine() : (Packet)new C.ProfessionTradeRefine());
            CloseButton = new MirButton { Parent = this, Location = new Point(104, 110), Size = new Size(88, 20), Text = "Close", CenterText = true, BackColour = Color.FromArgb(60, 60, 60) };
            CloseButton.Click += (o, e) => Network.Enqueue(SelfRefine ? new C.ProfessionSelfRefineClose() : (Packet)new C.TradeCancel());
            foreach (MirItemCell cell in Grid)
                cell.Click += (o, e) => SlotClicked((MirItemCell)o);
        }

        private void SlotClicked(MirItemCell cell)
        {
            MirItemCell from = GameScene.SelectedCell;
            if (from == null)
            {
                int to = cell.Item == null ? -1 : System.Array.IndexOf(GameScene.User.Inventory, null, GameScene.User.BeltIdx);
                if (to >= 0) Network.Enqueue(SelfRefine ? new C.RetrieveRefineItem { From = cell.ItemSlot, To = to } : (Packet)new C.RetrieveTradeItem { From = cell.ItemSlot, To = to });
                return;
            }
            GameScene.SelectedCell = null;
            if (cell.Item != null || from.Item == null || (from.GridType != MirGridType.Inventory && from.GridType != MirGridType.ProfessionInventory)) return;
            if (!CanDeposit(from.Item, cell.ItemSlot, out string error))
            {
                GameScene.Scene.OutputMessage(error, OutputMessageType.Error);
                return;
            }
            Network.Enqueue(SelfRefine ? new C.DepositRefineItem { From = from.ItemSlot, To = cell.ItemSlot } : (Packet)new C.DepositTradeItem { From = from.ItemSlot, To = cell.ItemSlot, GridFrom = from.GridType });
        }

        /// <summary>Whether the profession's rules let item into slot, beside what the other slots hold.</summary>
        public bool CanDeposit(UserItem item, int slot, out string error)
        {
            UserItem[] slots = Items;
            switch (Profession)
            {
                case TradeProfessionType.Blacksmithing:
                    return ProfessionTradeBlacksmithRules.TryValidateFlatPercentBonusDeposit(item, slots, slot, null, out error, false, FlatBonusItemIndexes);
                case TradeProfessionType.Enchanting:
                    return ProfessionTradeEnchantingRules.TryValidateTierItemDeposit(item, slots, slot, null, out error, false, TierItemIndexes, null, RemoveEnchantItemIndexes)
                        && ProfessionTradeEnchantingRules.TryValidateRemoveEnchantItemDeposit(item, slots, slot, null, null, out error, false, RemoveEnchantItemIndexes, TierItemIndexes);
                case TradeProfessionType.JewelCrafting:
                    return ProfessionTradeJewelCraftingRules.TryValidateJewelCraftTierItemDeposit(item, slots, slot, null, out error, false, TierItemIndexes, null, RemoveJewelCraftItemIndexes)
                        && ProfessionTradeJewelCraftingRules.TryValidateRemoveJewelCraftItemDeposit(item, slots, slot, null, out error, false, RemoveJewelCraftItemIndexes, null, TierItemIndexes);
                case TradeProfessionType.ShardCrafting:
                    return ProfessionTradeShardCraftingRules.TryValidateShardCraftTierItemDeposit(item, slots, slot, null, out error, false, TierItemIndexes, null, RemoveShardCraftItemIndexes)
                        && ProfessionTradeShardCraftingRules.TryValidateRemoveShardCraftItemDeposit(item, slots, slot, null, out error, false, RemoveShardCraftItemIndexes, null, TierItemIndexes);
                default:
                    error = null;
                    return true;
            }
        }
    }
}
