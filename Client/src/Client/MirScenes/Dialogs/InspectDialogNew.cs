/*
 * The inspect window: another player's figure page with the items they wear, filled from the
 * server's answer to an inspect request (InspectID names whom was asked about). The page buttons
 * are hidden, and the name, class and guild come from the answer, not the user. Each answer brings
 * the window to the front.
 */
using S = ServerPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class InspectDialogNew : CharacterDialogBase
    {
        public static uint InspectID;

        public InspectDialogNew() : base(true)
        {
            Visible = false;
        }

        public void Inspect(S.PlayerInspect p)
        {
            for (int i = 0; i < Grid.Length; i++) Grid[i].Item = i < p.Equipment.Length ? p.Equipment[i] : null;
            InspectClass = p.Class;
            InspectGender = p.Gender;
            InspectHair = p.Hair;
            InspectLevel = p.Level;
            NameLabel.Text = p.Name;
            GuildLabel.Text = string.IsNullOrEmpty(p.GuildName) ? string.Empty : p.GuildName + " - " + p.GuildRank;
            GuildLabel.Visible = GuildLabel.Text.Length > 0;
            Show();
            BringToFront(); // a second answer comes to the front too
        }
    }
}
