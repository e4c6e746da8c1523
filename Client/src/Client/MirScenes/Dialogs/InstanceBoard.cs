/*
 * Scoreboard for the player's current map instance. InstanceBoard rebuilds its rows from
 * GameScene.User.CurrentMapInstance on each Show, sorting teams by enemy kills and members by
 * kills. Each member gets an InstanceBoardItem tinted with its team's colour. Each item holds four
 * labels (name, kills, deaths, damage) and pushes them down by its row index. The rows therefore
 * share one origin and are stacked by label offset, not by their own location. InstanceBoardTeam
 * and InstanceBoardTeamMember only hold data here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using C = ClientPackets;
using S = ServerPackets;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public class InstanceBoard : MirImageControl
    {
        /// <summary>
        /// Elements
        /// </summary>
        public MirButton CloseButton;

        public List<InstanceBoardItem> Rows = new List<InstanceBoardItem>();
        /// <summary>
        /// One colour per team position in the sorted order; a fifth team wraps back to the first
        /// colour through the modulo in Refresh.
        /// </summary>
        public Color[] TeamColors = new Color[4];

        public InstanceBoard()
        {
            TeamColors[0] = Color.SteelBlue;
            TeamColors[1] = Color.PaleVioletRed;
            TeamColors[2] = Color.Green;
            TeamColors[3] = Color.Orange;
            Index = 65;
            Library = Libraries.PLE;

            Movable = true;
            Location = Center;
            Sort = true;

            CloseButton = new MirButton
            {
                HoverIndex = 361,
                Index = 360,
                Location = new Point(600, 25),
                Library = Libraries.Prguse2,
                Parent = this,
                PressedIndex = 362,
                Sound = SoundList.ButtonA
            };
            // Closing only hides the board; the rows stay until the next Refresh.
            CloseButton.Click += (o, e) => Hide();
        }

        public void Hide()
        {
            if (!Visible) return;

            Visible = false;
        }

        public void Show()
        {
            // Without a current map instance there is nothing to list, and Refresh would
            // dereference it, so Show does nothing.
            if (GameScene.User.CurrentMapInstance == null) return;
            Refresh();
            // If the board is already open, Show still rebuilds the rows, and the Hide/Visible
            // pair leaves it shown.
            if (Visible) Hide();
            Visible = true;
        }

        public void Refresh()
        {
            // Old rows are cleared and disposed before the list is emptied, so each Refresh starts
            // with no row controls.
            foreach (InstanceBoardItem row in Rows)
            {
                row.Clear();
                row.Dispose();
            }
            Rows.Clear();

            // index starts at 1 and is incremented before each row, so the first row gets 2. At 20
            // pixels per index, that row lands 40 pixels below its base label offset.
            int index = 1;

            List<InstanceTeam> teams = GameScene.User.CurrentMapInstance.Teams.OrderByDescending(o => o.EnemeyKills).ToList();
            for (int i = 0; i < teams.Count; i++)
            {
                InstanceTeam team = teams[i];
                List<InstanceParticipant> members = team.Members.OrderByDescending(c => c.Kills).ToList();

                for (int j = 0; j < members.Count; j++)
                {
                    index++;
                    InstanceParticipant member = members[j];

                    // Every row sits at the same point (80, 6); its vertical place comes only from
                    // the label offsets that Update adds.
                    InstanceBoardItem row = new InstanceBoardItem(TeamColors[i % TeamColors.Length])
                    {
                        Parent = this,
                        Location = new Point(80, 6),
                    };
                    row.Update(member, index);
                    Rows.Add(row);
                }
            }
        }

        public void Toggle()
        {
            if (!Visible) Show();
            else Hide();
        }
    }

    public sealed class InstanceBoardItem : MirControl
    {
        public InstanceParticipant Listing;
        public MirLabel Name, DamageDone, Kills, Death;
        public Color LabelColors;

        public int Index { get; set; }

        /// <summary>
        /// The colour is applied to all four labels here, so a row's team colour is fixed when it
        /// is built.
        /// </summary>
        public InstanceBoardItem(Color lblColor)
        {
            Sound = SoundList.ButtonA;

            Visible = true;

            LabelColors = lblColor;

            Name = new MirLabel
            {
                Location = new Point(10, 20),
                AutoSize = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = LabelColors,
            };

            Kills = new MirLabel
            {
                Location = new Point(170, 20),
                AutoSize = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = LabelColors,
            };

            Death = new MirLabel
            {
                Location = new Point(300, 20),
                AutoSize = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = LabelColors,
            };

            DamageDone = new MirLabel
            {
                Location = new Point(440, 20),
                AutoSize = true,
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                Parent = this,
                NotControl = true,
                ForeColour = LabelColors,
            };
        }
        /// <summary>
        /// Shortens large values for the damage column. 12,345 becomes 12.345, formatted "0.#" as
        /// "12.3K". 250,000 recurses on 250 and gives "250K", and 2,500,000 recurses on 2 and gives
        /// "2Mill". Values below 10,000, including zero and negatives, use the grouped "#,0"
        /// format, so 9,999 gives "9,999".
        /// </summary>
        private string FormatNumber(int num)
        {
            if (num >= 1000000)
            {
                return FormatNumber(num / 1000000) + "Mill";
            }
            if (num >= 100000)
            {
                return FormatNumber(num / 1000) + "K";
            }
            if (num >= 10000)
            {
                return (num / 1000D).ToString("0.#") + "K";
            }

            return num.ToString("#,0");
        }

        public void Clear()
        {
            Name.Text = string.Empty;
            Kills.Text = string.Empty;
            Death.Text = string.Empty;
            DamageDone.Text = string.Empty;
        }

        public void Update(InstanceParticipant listing, int index)
        {
            Index = index;
            Listing = listing;
            Name.Text = listing.PlayerName;
            Kills.Text = listing.Kills.ToString();
            Death.Text = listing.Deaths.ToString();
            DamageDone.Text = FormatNumber(listing.DamageDone);

            // Each call adds to the labels' current positions; Refresh makes a new row every time,
            // so each row gets one call. With index 3 the name label moves from y 20 to y 80.
            Name.Location           = new Point(Name.Location.X, Name.Location.Y + (Index * 20));
            Kills.Location          = new Point(Kills.Location.X, Kills.Location.Y + (Index * 20));
            Death.Location          = new Point(Death.Location.X, Death.Location.Y + (Index * 20));
            DamageDone.Location     = new Point(DamageDone.Location.X, DamageDone.Location.Y + (Index * 20));
        }
    }

    public class InstanceBoardTeam : MirImageControl
    {
        public List<InstanceParticipant> Members { get; set; }

        public InstanceBoardTeamMember[] Rows = new InstanceBoardTeamMember[10];
    }

    public class InstanceBoardTeamMember : MirImageControl
    {
        public string PlayerName { get; set; }
        public string Kills { get; set; }
        public string DamageDone { get; set; }
    }
}
