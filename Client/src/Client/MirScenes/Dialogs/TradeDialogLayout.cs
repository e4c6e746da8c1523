/*
 * Positions the trade, guest-trade and profession info panels on one row, 350 px above the bottom
 * of the screen. The normal layout puts the two trade panels either side of the screen center. The
 * profession layouts center the info panel, with the trade panel 16 px to its left and the guest
 * panel 16 px to its right. Every method does nothing if any panel it needs is null.
 */
using System;
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    internal static class TradeDialogLayout
    {
        private const int PanelGap = 16;
        private const int TradePanelYOffset = 350;

        /// <summary>
        /// The trade panel ends 10 px left of center and the guest panel starts 10 px right of it:
        /// on a 1024 px screen with a 300 px trade panel, trade x = 512 - 300 - 10 = 202 and guest
        /// x = 522.
        /// </summary>
        public static void ApplyNormalTradeLayout(TradeDialog trade, GuestTradeDialog guest)
        {
            if (trade == null || guest == null)
                return;

            trade.Location = new Point(Settings.ScreenWidth / 2 - trade.Size.Width - 10, Settings.ScreenHeight - TradePanelYOffset);
            guest.Location = new Point(Settings.ScreenWidth / 2 + 10, Settings.ScreenHeight - TradePanelYOffset);
        }

        public static void ApplyProfessionTradeLayout(TradeDialog trade, GuestTradeDialog guest, ProfessionTradeInfoDialog info)
        {
            if (trade == null || guest == null || info == null)
                return;

            // Uses the info panel's library image width, or its current Size if the library
            // reports a non-positive size. On a 1024 px screen with a 120 px image and a 300 px
            // trade panel, info x = 452, trade x = 452 - 16 - 300 = 136 and guest x = 452 + 120 +
            // 16 = 588.
            var imageSize = Libraries.Prguse.GetSize(info.Index);
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                imageSize = info.Size;

            var centerX = Settings.ScreenWidth / 2;
            var infoY = Settings.ScreenHeight - TradePanelYOffset;
            info.Location = new Point(centerX - (imageSize.Width / 2), infoY);
            trade.Location = new Point(info.Location.X - PanelGap - trade.Size.Width, infoY);
            guest.Location = new Point(info.Location.X + imageSize.Width + PanelGap, infoY);
        }

        /// <summary>
        /// Places the panels exactly as ApplyProfessionTradeLayout does.
        /// </summary>
        public static void ApplyProfessionSelfRefineLayout(TradeDialog trade, GuestTradeDialog guest, ProfessionTradeInfoDialog info)
        {
            if (trade == null || guest == null || info == null)
                return;

            var imageSize = Libraries.Prguse.GetSize(info.Index);
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                imageSize = info.Size;

            var centerX = Settings.ScreenWidth / 2;
            var infoY = Settings.ScreenHeight - TradePanelYOffset;
            info.Location = new Point(centerX - (imageSize.Width / 2), infoY);
            trade.Location = new Point(info.Location.X - PanelGap - trade.Size.Width, infoY);
            guest.Location = new Point(info.Location.X + imageSize.Width + PanelGap, infoY);
        }
    }
}
