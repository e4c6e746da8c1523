/*
 * The progress part's ranking board: made with the other progress dialogs and opened from the
 * menu; the ranking lists the server sends fill it.
 */
using S = ServerPackets;
using Client.MirScenes.Dialogs;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public RankingDialog RankingDialog;

        partial void CreateRankingDialog()
        {
            RankingDialog = new RankingDialog { Parent = this, Visible = false };
            AddMenuButton("Rankings", RankingDialog.Toggle);
        }

        partial void ProcessRankingPacket(Packet p)
        {
            if (p is S.Rankings ranks)
                RankingDialog.RecieveRanks(ranks.Listings, ranks.BoardType, ranks.ClassFilter);
        }
    }
}
