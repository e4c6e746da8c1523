/*
 * Offers a choice between two teams for one match and sends the player's pick to the server. The
 * three-argument Show stores the match id and writes each team's head count out of five. Each join
 * button enqueues a JoinTeam packet with that match id, the user's id and the chosen team, then
 * hides the dialog. Show and Hide return early when the dialog is already in the state they set.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirSounds;
using System;
using System.Drawing;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class JoinGameDialog : MirImageControl
    {
        public MirLabel TeamOne, TeamTwo, NameLabel;

        public MirButton JoinTeamOne, JoinTeamTwo, CloseButton;
        /// <summary>
        /// Holds Guid.Empty until the three-argument Show sets it; both join handlers send whatever
        /// value it holds at the moment of the click.
        /// </summary>
        public Guid MatchID { get; set; } = new Guid();

        public JoinGameDialog()
        {
            Index = 1623;
            Library = Libraries.Prguse;

            Sort = true;

            NameLabel = new MirLabel
            {
                AutoSize = true,
                ForeColour = Color.Yellow,
                Location = new Point(30, 10),
                Parent = this,
                NotControl = true

            };

            NameLabel.Text = "Join Game";

            TeamOne = new MirLabel
            {
                AutoSize = true,
                ForeColour = Color.Yellow,
                Location = new Point(20, 40),
                Parent = this,
                NotControl = true
            };

            TeamTwo = new MirLabel
            {
                AutoSize = true,
                ForeColour = Color.Yellow,
                Location = new Point(170, 40),
                Parent = this,
                NotControl = true
            };

            JoinTeamOne = new MirButton
            {
                HoverIndex = 472,
                Index = 472,
                Location = new Point(20, 82),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 471,
                Sound = SoundList.ButtonA
            };

            JoinTeamOne.Click += (o, e) =>
            {
                // The packet is queued first and the dialog hides straight after, without waiting
                // for a reply.
                Network.Enqueue(new C.JoinTeam(MatchID, GameScene.User.Id, GameTeam.TeamOne));
                Hide();
            };

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(237, 3),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA,
            };
            CloseButton.Click += (o, e) => Hide();

            JoinTeamTwo = new MirButton
            {
                HoverIndex = 475,
                Index = 475,
                Location = new Point(170, 82),
                Library = Libraries.Title,
                Parent = this,
                PressedIndex = 474,
                Sound = SoundList.ButtonA
            };

            JoinTeamTwo.Click += (o, e) =>
            {
                Network.Enqueue(new C.JoinTeam(MatchID, GameScene.User.Id, GameTeam.TeamTwo));
                Hide();
            };

        }

        /// <summary>
        /// Hides the base Show; it makes the dialog visible without touching MatchID or the team
        /// labels.
        /// </summary>
        public new void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        /// <summary>
        /// Because of the early return, calling this while the dialog is open leaves MatchID and
        /// both counts as they were; Hide must run first for new values to appear.
        /// </summary>
        public void Show(int teamOnePlayers, int teamTwoPlayers, Guid matchID)
        {
            if (Visible) return;

            Visible = true;
            MatchID = matchID;
            // For example, 3 players gives "Team two 3/5". The /5 is fixed text and is not checked
            // against the counts.
            TeamTwo.Text = string.Format("Team two {0}/5", teamTwoPlayers.ToString());
            TeamOne.Text = string.Format("Team One {0}/5", teamOnePlayers.ToString());
        }
    }
}
