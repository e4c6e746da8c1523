/*
 * The season ranking window the season dialog opens: showing it asks the server for the list
 * (C.GetAdvRanking) and the reply (S.AdvRankings) fills its rows with each player's rank, name,
 * class and level, and the season level, or on the PvP ranking (AdvPvPRankingDialog) the PvP
 * rating.
 */
using System.Collections.Generic;
using System.Drawing;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public class AdvRankingDialog : MirControl
    {
        /// <summary>
        /// Fifteen rows are shown: listings past the fifteenth are left out, and rows past a
        /// shorter list are blanked by ShowRanks.
        /// </summary>
        private const int RowCount = 15;
        private readonly MirLabel[] _rows = new MirLabel[RowCount];

        /// <summary>
        /// The constructor reads this to title the window, and C# virtual dispatch reaches
        /// AdvPvPRankingDialog's override even there, so the PvP window is titled "PvP Rankings".
        /// </summary>
        protected virtual bool IsPvP => false;

        public AdvRankingDialog()
        {
            // With 15 rows the window is 60 + 15 × 18 = 330 px tall, leaving room for the title
            // above the rows that start at y 34.
            Size = new Size(360, 60 + RowCount * 18);
            BackColour = Color.FromArgb(230, 16, 16, 16);
            Border = true;
            BorderColour = Color.Goldenrod;
            Movable = true;
            Sort = true;
            Visible = false;
            Location = Center;

            new MirLabel { Parent = this, Location = new Point(10, 8), AutoSize = true, ForeColour = Color.Goldenrod, NotControl = true, Text = IsPvP ? "PvP Rankings" : "Season Rankings" };
            MirButton close = new MirButton { Parent = this, Location = new Point(Size.Width - 26, 6), Size = new Size(20, 18), Text = "X", CenterText = true, Sound = SoundList.ButtonA };
            close.Click += (o, e) => Hide();

            for (int i = 0; i < RowCount; i++)
                _rows[i] = new MirLabel { Parent = this, Location = new Point(10, 34 + i * 18), Size = new Size(340, 18), NotControl = true };
        }

        public new void Show()
        {
            // Returning when already shown keeps a second Show from sending another ranking
            // request.
            if (Visible) return;
            Visible = true;
            BringToFront();
            // The rows stay as they were until the server's reply reaches ShowRanks.
            Network.Enqueue(new ClientPackets.GetAdvRanking { IsPvP = IsPvP });
        }

        public void ShowRanks(List<AdvRank_Character_Info> listings)
        {
            for (int i = 0; i < RowCount; i++)
            {
                // A null row turns into an empty label, clearing what an earlier, longer list left
                // there.
                AdvRank_Character_Info row = i < listings.Count ? listings[i] : null;
                _rows[i].Text = row == null ? string.Empty : IsPvP
                    ? $"{row.Rank}. {row.Name}  {row.Class} Lv.{row.GameLevel}  Rating {row.PvPRating:n0}"
                    : $"{row.Rank}. {row.Name}  {row.Class} Lv.{row.GameLevel}  Season Lv.{row.SeasonLevel}";
            }
        }
    }

    public sealed class AdvPvPRankingDialog : AdvRankingDialog
    {
        protected override bool IsPvP => true;
    }
}
