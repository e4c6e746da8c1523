/*
 * Shows the summary panel of a profession trade or self-refine on four rows. The top row names who
 * offers which profession. The second says what will be upgraded or removed, the third gives the
 * success chance and the fourth the gold cost. The constructor builds the labels on fixed rows,
 * SetInfo fills the top row and SetStatus fills the other three. Both measure text with
 * TextRenderer to center two-coloured label pairs by hand. Text and colours come from
 * per-profession rules helpers, and the blacksmith helpers serve any profession not matched
 * explicitly. ClearInfo blanks every label, while Hide and Show only toggle visibility.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class ProfessionTradeInfoDialog : MirImageControl
    {
        /// <summary>
        /// Rows sit RowStep apart starting at FirstRowY: the header row is at y 6, the upgrade row
        /// at 26, the success row at 46 and the cost row at 66, each RowHeight tall.
        /// </summary>
        private const int RowHeight = 20;
        private const int FirstRowY = 6;
        private const int RowStep = 20;

        /// <summary>
        /// The header row is split into a white name prefix and a profession label in its own
        /// colour, because one MirLabel has a single ForeColour; the success row is split the same
        /// way.
        /// </summary>
        public MirLabel NamePrefixLabel;
        public MirLabel ProfessionLabel;
        public MirLabel UpgradeTypeLabel;
        public MirLabel SuccessChancePrefixLabel;
        public MirLabel SuccessChanceValueLabel;
        public MirLabel CostLabel;

        public ProfessionTradeInfoDialog()
        {
            Index = 381;
            Library = Libraries.Prguse;
            Movable = true;
            Sort = true;

            // Panel size follows the background image; if the library reports a non-positive width
            // or height, a 120x120 fallback keeps the full-row label widths (Size.Width - 8)
            // positive.
            Size = Libraries.Prguse.GetSize(Index);
            if (Size.Width <= 0 || Size.Height <= 0)
                Size = new Size(120, 120);

            // Paired labels start one pixel wide at x 0; SetInfo and SetStatus move and resize
            // them once their text is known.
            NamePrefixLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, FirstRowY),
                Size = new Size(1, RowHeight),
                DrawFormat = TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
            };

            ProfessionLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, FirstRowY),
                Size = new Size(1, RowHeight),
                DrawFormat = TextFormatFlags.VerticalCenter,
                NotControl = true,
            };

            // Single-label rows span the panel minus a 4 px margin on each side and center their
            // own text.
            UpgradeTypeLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(4, FirstRowY + RowStep),
                Size = new Size(Size.Width - 8, RowHeight),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                NotControl = true,
            };

            SuccessChancePrefixLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, FirstRowY + (RowStep * 2)),
                Size = new Size(1, RowHeight),
                DrawFormat = TextFormatFlags.VerticalCenter,
                ForeColour = Color.White,
                NotControl = true,
            };

            SuccessChanceValueLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(0, FirstRowY + (RowStep * 2)),
                Size = new Size(1, RowHeight),
                DrawFormat = TextFormatFlags.VerticalCenter,
                NotControl = true,
            };

            CostLabel = new MirLabel
            {
                Parent = this,
                Location = new Point(4, FirstRowY + (RowStep * 3)),
                Size = new Size(Size.Width - 8, RowHeight),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                NotControl = true,
            };
        }

        /// <summary>
        /// A null initiator name is shown as an empty name, leaving just ": " before the
        /// profession.
        /// </summary>
        public void SetInfo(string initiatorName, TradeProfessionType profession)
        {
            var name = initiatorName ?? string.Empty;
            var professionName = ProfessionTradeRules.GetDisplayName(profession);
            var namePrefix = $"{name}: ";
            NamePrefixLabel.Text = namePrefix;
            ProfessionLabel.Text = professionName;
            ProfessionLabel.ForeColour = ProfessionTradeRules.GetDisplayColor(profession);

            // Centers prefix and profession together as if one string: a 60 px prefix plus a 40 px
            // profession is 100 px, so in a 120 px panel startX is 10 and the profession starts at
            // x 70. When the pair is wider than the panel, startX is clamped to 0 and the text
            // runs past the right edge.
            int namePrefixWidth = TextRenderer.MeasureText(namePrefix, NamePrefixLabel.Font).Width;
            int professionWidth = TextRenderer.MeasureText(professionName, ProfessionLabel.Font).Width;
            int total = namePrefixWidth + professionWidth;
            int startX = Math.Max(0, (Size.Width - total) / 2);

            NamePrefixLabel.Location = new Point(startX, FirstRowY);
            NamePrefixLabel.Size = new Size(namePrefixWidth, RowHeight);

            ProfessionLabel.Location = new Point(startX + namePrefixWidth, FirstRowY);
            ProfessionLabel.Size = new Size(professionWidth, RowHeight);
        }

        /// <summary>
        /// Builds the upgrade row from the profession, item, stat and flags, then sets the coloured
        /// success chance and the gold cost. enchantTierMin and enchantTierMax also serve as the
        /// bonus range for jewelcrafting.
        /// </summary>
        public void SetStatus(TradeProfessionType profession, string itemName, RefinedValue upgradeStat, int successChance, ulong goldCost, byte enchantTierMin = 0, byte enchantTierMax = 0, bool isRemoveEnchantTrade = false, bool isRemoveJewelCraftTrade = false, bool isRemoveShardCraftTrade = false, byte selectedShardTier = 0, byte selectedJewelTier = 0, byte selectedEnchantTier = 0)
        {
            // Reinterprets the raw tier bytes as the self-refine tier enums so the branches below
            // can compare them with Super and pass them to the rules helpers.
            var selectedShardCraftingTier = (ProfessionSelfRefineShardTier)selectedShardTier;
            var selectedJewelCraftingTier = (ProfessionSelfRefineJewelTier)selectedJewelTier;
            var selectedEnchantingTier = (ProfessionSelfRefineEnchantTier)selectedEnchantTier;
            // The stat label comes from the matching profession's rules; jewelcrafting converts
            // the value to JewelCraftStat first, and any other profession uses the blacksmith
            // label.
            string statLabel = profession == TradeProfessionType.Enchanting
                ? ProfessionTradeEnchantingRules.GetStatLabel(upgradeStat)
                : profession == TradeProfessionType.JewelCrafting
                    ? ProfessionTradeJewelCraftingRules.GetStatLabel((JewelCraftStat)upgradeStat)
                    : profession == TradeProfessionType.ShardCrafting
                        ? ProfessionTradeShardCraftingRules.GetStatLabel(upgradeStat)
                        : ProfessionTradeBlacksmithRules.GetStatLabel(upgradeStat);
            // With no item name only a heading is shown. Otherwise removals come first and add the
            // stat label in parentheses when the stat is non-zero and labelled. Upgrades are
            // described per profession after that. An enchanting trade, or a jewelcrafting trade
            // below Super, with a zero stat or an inverted range falls through to the generic
            // "Upgrade: item(stat)" form, and an empty stat label gives a bare "Upgrade:".
            if (string.IsNullOrEmpty(itemName))
            {
                // If several remove flags are set, shard removal wins over jewelcraft, which wins
                // over enchant; the same order holds when an item name is given.
                if (isRemoveShardCraftTrade)
                    UpgradeTypeLabel.Text = "Remove custom shard:";
                else if (isRemoveJewelCraftTrade)
                    UpgradeTypeLabel.Text = "Remove jewelcraft:";
                else
                    UpgradeTypeLabel.Text = isRemoveEnchantTrade ? "Remove enchant:" : "Upgrade:";
            }
            else if (isRemoveShardCraftTrade)
                UpgradeTypeLabel.Text = $"Remove custom shard: {itemName}";
            else if (isRemoveJewelCraftTrade)
                UpgradeTypeLabel.Text = upgradeStat != 0 && !string.IsNullOrEmpty(statLabel)
                    ? $"Remove jewelcraft: {itemName}({statLabel})"
                    : $"Remove jewelcraft: {itemName}";
            else if (isRemoveEnchantTrade)
                UpgradeTypeLabel.Text = upgradeStat != 0 && !string.IsNullOrEmpty(statLabel)
                    ? $"Remove enchant: {itemName}({statLabel})"
                    : $"Remove enchant: {itemName}";
            else if (profession == TradeProfessionType.Enchanting && upgradeStat != 0 && enchantTierMax >= enchantTierMin)
            {
                // A Super enchant tier gets one combined label from the rules helper; any other
                // tier shows the stat in parentheses followed by the range label for
                // enchantTierMin to enchantTierMax.
                if (selectedEnchantingTier == ProfessionSelfRefineEnchantTier.Super)
                    UpgradeTypeLabel.Text = $"Upgrade: {itemName} {ProfessionTradeEnchantingRules.GetEnchantSelfRefineDisplayLabel(upgradeStat, enchantTierMin, enchantTierMax, selectedEnchantingTier)}";
                else
                    UpgradeTypeLabel.Text = $"Upgrade: {itemName}({statLabel}) {ProfessionTradeEnchantingRules.GetTierRangeLabel(enchantTierMin, enchantTierMax)}";
            }
            else if (profession == TradeProfessionType.JewelCrafting && upgradeStat != 0
                && (selectedJewelCraftingTier == ProfessionSelfRefineJewelTier.Super || enchantTierMax >= enchantTierMin))
            {
                // A Super jewel tier is labelled by the self-refine helper without checking the
                // range; the other form needs enchantTierMax >= enchantTierMin and shows the bonus
                // range label.
                if (selectedJewelCraftingTier == ProfessionSelfRefineJewelTier.Super)
                    UpgradeTypeLabel.Text = $"Upgrade: {itemName} {ProfessionTradeJewelCraftingRules.GetJewelCraftSelfRefineDisplayLabel((JewelCraftStat)upgradeStat, enchantTierMin, enchantTierMax, selectedJewelCraftingTier)}";
                else
                    UpgradeTypeLabel.Text = $"Upgrade: {itemName}({ProfessionTradeJewelCraftingRules.GetStatLabel((JewelCraftStat)upgradeStat)}) {ProfessionTradeJewelCraftingRules.GetBonusRangeLabel(enchantTierMin, enchantTierMax)}";
            }
            else if (profession == TradeProfessionType.ShardCrafting && upgradeStat != 0 && !string.IsNullOrEmpty(statLabel))
                UpgradeTypeLabel.Text = $"Upgrade: {itemName} {ProfessionTradeShardCraftingRules.GetShardCraftDisplayLabel(upgradeStat, selectedShardCraftingTier)}";
            else if (string.IsNullOrEmpty(statLabel))
                UpgradeTypeLabel.Text = "Upgrade:";
            else
                UpgradeTypeLabel.Text = $"Upgrade: {itemName}({statLabel})";

            // The prefix stays white, and the value is coloured by the profession's rules helper,
            // chosen with the same blacksmith fallback as the stat label.
            string successPrefix = "SuccessChance: ";
            string successValue = $"{successChance}%";

            SuccessChancePrefixLabel.Text = successPrefix;
            SuccessChancePrefixLabel.ForeColour = Color.White;
            SuccessChanceValueLabel.Text = successValue;
            SuccessChanceValueLabel.ForeColour = profession == TradeProfessionType.Enchanting
                ? ProfessionTradeEnchantingRules.GetSuccessChanceDisplayColor(successChance)
                : profession == TradeProfessionType.JewelCrafting
                    ? ProfessionTradeJewelCraftingRules.GetSuccessChanceDisplayColor(successChance)
                    : profession == TradeProfessionType.ShardCrafting
                        ? ProfessionTradeShardCraftingRules.GetSuccessChanceDisplayColor(successChance)
                        : ProfessionTradeBlacksmithRules.GetSuccessChanceDisplayColor(successChance);

            // Centered like the header row but clamped to x 4 so it keeps the margin of the
            // full-width rows: 110 + 30 = 140 px in a 120 px panel gives (120 - 140) / 2 = -10,
            // which becomes 4.
            int successPrefixWidth = TextRenderer.MeasureText(successPrefix, SuccessChancePrefixLabel.Font).Width;
            int successValueWidth = TextRenderer.MeasureText(successValue, SuccessChanceValueLabel.Font).Width;
            int successTotal = successPrefixWidth + successValueWidth;
            int successStartX = Math.Max(4, (Size.Width - successTotal) / 2);
            int successY = FirstRowY + (RowStep * 2);

            SuccessChancePrefixLabel.Location = new Point(successStartX, successY);
            SuccessChancePrefixLabel.Size = new Size(successPrefixWidth, RowHeight);

            SuccessChanceValueLabel.Location = new Point(successStartX + successPrefixWidth, successY);
            SuccessChanceValueLabel.Size = new Size(successValueWidth, RowHeight);

            // The custom format groups thousands and keeps one digit for zero: 1234567 becomes
            // "1,234,567" with the current culture's group separator, and 0 becomes "0".
            CostLabel.Text = $"Cost: {goldCost.ToString("###,###,##0")}";
            CostLabel.ForeColour = Color.Gold;
        }

        /// <summary>
        /// Blanks every label and resets to white the colours that SetStatus sets on the value and
        /// cost labels; positions and sizes from the last SetInfo and SetStatus calls are left as
        /// they are.
        /// </summary>
        public void ClearInfo()
        {
            NamePrefixLabel.Text = string.Empty;
            ProfessionLabel.Text = string.Empty;
            UpgradeTypeLabel.Text = string.Empty;
            SuccessChancePrefixLabel.Text = string.Empty;
            SuccessChanceValueLabel.Text = string.Empty;
            SuccessChanceValueLabel.ForeColour = Color.White;
            CostLabel.Text = string.Empty;
            CostLabel.ForeColour = Color.White;
        }

        /// <summary>
        /// Visibility only; the shown text stays until ClearInfo or the next SetInfo or SetStatus
        /// call.
        /// </summary>
        public void Hide()
        {
            Visible = false;
        }

        public void Show()
        {
            Visible = true;
        }
    }
}
