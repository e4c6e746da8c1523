/*
 * Drives the instance, queue, loot, card-game, jackpot, town-defense, team and stat-upgrade
 * windows of a fresh GameScene with server packets and clicks, checking what they show and the
 * client packets they send. Receive turns each server packet into bytes and reads it back before
 * the scene handles it, so the packets' wire form is exercised along the way. The tests read what
 * was sent through SentPackets.Sent and expect each call to give only the packets sent since the
 * previous one, so the constructor calls it once after login. The user's object id 7 comes back as
 * the PlayerIndex of the outgoing packets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using Xunit;
using static SentPackets;
using C = ClientPackets;
using S = ServerPackets;

public class InstancesTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with its own scene.
    /// </summary>
    private readonly GameScene _scene;

    public InstancesTests()
    {
        // GroupDialog.GroupList is static and would otherwise carry names over between tests.
        GroupDialog.GroupList.Clear();
        MirScene.ActiveScene = _scene = new GameScene();
        // Login as object 7 with 18 empty equipment slots, which the stat upgrade test fills.
        Receive(new S.UserInformation { ObjectID = 7, Equipment = new UserItem[18] });
        Sent();
    }

    /// <summary>Hands the packet to the scene as it comes off the wire.</summary>
    private void Receive(Packet p) => _scene.ProcessPacket(Packet.Receive(p.GetPacketBytes(), true, out _));

    /// <summary>
    /// Calls the control's click handler directly at (0,0), bypassing any hit test; ClickAt below
    /// goes through ControlAt instead.
    /// </summary>
    private static void Click(MirControl control) => control.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

    /// <summary>Presses and lets go at p on whatever takes the mouse there.</summary>
    private void ClickAt(Point p)
    {
        // The scene's hit test and the handlers read the pointer from CMain.MPoint, so it is set
        // before either runs.
        CMain.MPoint = p;
        MirControl control = _scene.ControlAt(p);
        control.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        control.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }

    /// <summary>
    /// First visible button in parent showing the given image index.
    /// </summary>
    private static MirButton Button(MirControl parent, int index) => parent.Controls.OfType<MirButton>().First(b => b.Visible && b.Index == index);

    private MirButton MenuButton(string text) => _scene.MenuDialog.Controls.OfType<MirButton>().First(b => b.Text == text);

    /// <summary>
    /// Each instance carries a single info line, "Info" plus its index.
    /// </summary>
    private static MapInstanceItem Instance(int index, InstanceType type, int level) =>
        new MapInstanceItem { Index = index, Name = "Map" + index, RequiredLevel = level, InstanceType = (sbyte)type, Info = { "Info" + index } };

    /// <summary>
    /// Five instances: two PVE (levels 40 and 20), one last-man-standing, one arena and one gold
    /// entry; finders list them ordered by required level, so Map2 at 20 comes before Map1 at 40.
    /// </summary>
    private void ReceiveInstances() => Receive(new S.MapInstanceInfo
    {
        Instances = { Instance(1, InstanceType.PVE, 40), Instance(2, InstanceType.PVE, 20), Instance(3, InstanceType.PVPLMS, 30), Instance(4, InstanceType.PVPArena, 10), Instance(5, InstanceType.MoneyEntry, 50) }
    });

    private static InstanceTeam Team(params (string Name, int Kills)[] members) =>
        new InstanceTeam { Members = members.Select(m => new InstanceParticipant { PlayerName = m.Name, Kills = m.Kills }).ToList() };

    [Fact]
    public void QueueShowsProgressStartsEarlyCancelsAndOpensTheFinder()
    {
        // The counts arrive as strings and are shown as "3/10".
        Receive(new S.PlayerInQueue { CurrentPlayers = "3", TotalPlayers = "10" });
        QueueDialog queue = _scene.QueueDialog;
        Assert.True(queue.Visible && GameScene.User.InQueue);
        Assert.Equal("Instance Found, Remaining Players 3/10", queue.TextLabel1.Text);

        // Force start has to be allowed by the server before the start-now button sends anything.
        Receive(new S.AllowToForceStartInstance());
        Click(queue._startNowBtn);
        // Both the start and the cancel request must carry player index 7, in that order.
        Click(Button(queue, 121));
        List<Packet> sent = Sent();
        Assert.Equal(7u, Assert.IsType<C.StartNowInstance>(sent[0]).PlayerIndex);
        Assert.Equal(7u, Assert.IsType<C.CancelPlayerQueue>(sent[1]).PlayerIndex);

        // The queue window's one animated control opens the instance finder.
        Click(queue.Controls.OfType<MirAnimatedControl>().Single());
        Assert.True(_scene.InstanceFinderDialog.Visible);

        // Cancelling hides the queue, clears InQueue and puts the label back to its searching
        // text.
        Receive(new S.CancelPlayerQueue());
        Assert.False(queue.Visible || GameScene.User.InQueue);
        Assert.Equal("Finding Instance....", queue.TextLabel1.Text);
    }

    [Fact]
    public void RespawnBarCountsDownUntilRemoved()
    {
        // One minute five seconds reads "1:05", with the seconds padded to two digits.
        Receive(new S.RespawnTime { Minutes = 1, Seconds = 5 });
        Assert.True(_scene.RespawnTimeDialog.Visible);
        Assert.Equal("Respawning in 1:05", _scene.RespawnTimeDialog.TextLabel1.Text);
        Receive(new S.RespawnTimeRemoval());
        Assert.False(_scene.RespawnTimeDialog.Visible);
    }

    [Fact]
    public void ReadyInstanceIsEnteredThenShowsItsNameTimeAndBoard()
    {
        Receive(new S.EnterInstance { Name = "Crypt" });
        EnterInstanceDialog enter = _scene.EnterInstanceDialog;
        // The window is checked only after a Process pass, which also fills its remaining time.
        _scene.Process();
        Assert.True(enter.Visible);
        Assert.Equal("Crypt instance is ready", enter.TextLabel0.Text);
        Assert.StartsWith("Remaining Time 2", enter.TextLabel2.Text);
        // Accepting sends EnterInstance, and after the next Process the window is hidden.
        Click(Button(enter, 579));
        Assert.IsType<C.EnterInstance>(Sent().Single());
        _scene.Process();
        Assert.False(enter.Visible);

        // Difficulty follows the name in brackets, and ten minutes to expiry read "9:5…" after one
        // Process, just under ten minutes.
        Receive(new S.InstanceStart { Name = "Crypt", Difficulty = InstanceDifficulty.Heroic, ExpireAfterMins = 10, Teams = new List<InstanceTeam> { Team(("Ann", 1), ("Bob", 4)), Team(("Cid", 9)) } });
        Assert.Equal("Crypt [Heroic]", _scene.InstanceInterfaceDialog.InstanceNameLabel.Text);
        _scene.Process();
        Assert.StartsWith("9:5", _scene.InstanceInterfaceDialog.RemainingTime.Text);

        Click(MenuButton("Instance Board"));
        Assert.True(_scene.InstanceBoard.Visible);
        // The board puts every member of every team into one list by kills, highest first: Cid 9,
        // Bob 4, Ann 1.
        Assert.Equal(new[] { "Cid", "Bob", "Ann" }, _scene.InstanceBoard.Rows.Select(r => r.Name.Text));
        // An update replaces the rows, leaving one row with 12 kills.
        Receive(new S.InstanceBoardUpdate { Teams = new List<InstanceTeam> { Team(("Ann", 12)) } });
        Assert.Equal("12", _scene.InstanceBoard.Rows.Single().Kills.Text);
    }

    [Fact]
    public void EndedInstanceOffersTheWayBack()
    {
        Receive(new S.InstanceStart { Name = "Crypt", Teams = new List<InstanceTeam> { Team(("Ann", 1)) } });
        // Ending clears the user's current instance, hides the instance bar and offers the way
        // back, which sends LeaveInstance and closes.
        Receive(new S.InstanceEnded());
        Assert.True(_scene.ExistInstanceDialog.Visible);
        Assert.False(_scene.InstanceInterfaceDialog.Visible);
        Assert.Null(GameScene.User.CurrentMapInstance);
        Click(Button(_scene.ExistInstanceDialog, 579));
        Assert.IsType<C.LeaveInstance>(Sent().Single());
        Assert.False(_scene.ExistInstanceDialog.Visible);
    }

    [Fact]
    public void NpcFinderListsItsCategoryAndQueuesAtTheChosenDifficulty()
    {
        ReceiveInstances();
        Receive(new S.NPCInstanceFinder());
        InstanceListDialog list = _scene.InstanceListDialog;
        InstanceFinderDialog finder = _scene.InstanceFinderDialog;
        // With no flags the NPC finder lists only the PVE maps, Map2 (level 20) before Map1 (40),
        // offers Heroic, and shows the first row's name.
        Assert.Equal(new[] { "Map2", "Map1" }, list.Rows.Select(r => r.MapInstance.Name));
        Assert.True(finder.Visible && finder._difHeroic.Visible);
        Assert.Equal("Map2", finder.Message.Controls.OfType<MirLabel>().First().Text);

        // Row 1 is Map1, so the queue request carries index 1, player 7 and Heroic, after which
        // the queue shows and both finder windows close.
        Click(list.Rows[1]);
        Click(finder._difHeroic);
        Click(Button(finder, 50));
        var queue = Assert.IsType<C.SoloQueueInstance>(Sent().Single());
        Assert.Equal((1, 7u, (byte)InstanceDifficulty.Heroic), (queue.MapInstanceIndex, queue.PlayerIndex, queue.InstanceDifficulity));
        Assert.True(_scene.QueueDialog.Visible);
        Assert.False(finder.Visible || list.Visible);

        // The PvP variant lists only Map3 and hides Heroic; the gold-entry variant lists only
        // Map5.
        Receive(new S.NPCInstanceFinder { IsPvP = true });
        Assert.Equal(new[] { "Map3" }, list.Rows.Select(r => r.MapInstance.Name));
        Assert.False(finder._difHeroic.Visible);
        Receive(new S.NPCInstanceFinder { IsGoldEntry = true });
        Assert.Equal(new[] { "Map5" }, list.Rows.Select(r => r.MapInstance.Name));
    }

    [Fact]
    public void GoldEntryFinderRefusesDuringCooldownThenQueuesAndCancels()
    {
        ReceiveInstances();
        // The menu's gold-entry finder selects the one gold-entry map, Map5.
        Click(MenuButton("Gold Entry Instances"));
        InstanceFinderGoldEntryDialog finder = _scene.InstanceFinderGoldEntryDialog;
        Assert.Equal("Map5", finder.SelectedMapInstance.Name);

        // A queue cooldown ending 12500 after CMain.Time must block queuing, send nothing and show
        // a label saying 12 seconds.
        _scene.Debuffs.Add(new Buff { Type = BuffType.QueueCD, Expire = CMain.Time + 12500 });
        Click(Button(finder, 50));
        Assert.Empty(Sent());
        Assert.Contains(_scene.Controls.OfType<MirLabel>(), l => l.Text == "You cannot use the instance finder queue system for another 12 seconds.");

        _scene.Debuffs.Clear();
        Click(Button(finder, 50));
        Assert.Equal(5, Assert.IsType<C.SoloQueueInstance>(Sent().Single()).MapInstanceIndex);

        // While the user is in a queue the finder offers cancelling; once the server confirms the
        // cancel, the same button queues again.
        GameScene.User.InQueue = true;
        finder.Show();
        Click(Button(finder, 31));
        Assert.IsType<C.CancelPlayerQueue>(Sent().Single());
        Receive(new S.CancelPlayerQueue());
        Click(Button(finder, 50));
        Assert.IsType<C.SoloQueueInstance>(Sent().Single());

        // After an empty instance list arrives while the finder is hidden, showing it gives no
        // selection and no rows.
        finder.Hide();
        Receive(new S.MapInstanceInfo());
        finder.Show();
        Assert.Null(finder.SelectedMapInstance);
        Assert.Empty(finder.Controls.OfType<InstanceRow>());
    }

    [Fact]
    public void PvpFinderListsArenasScrollsTheSelectionAndQueuesTheGroup()
    {
        ReceiveInstances();
        // With a group of two, queuing from the PvP finder sends a group request instead of a solo
        // one.
        GroupDialog.GroupList.AddRange(new[] { "Tester", "Ann" });
        Click(MenuButton("PvP Instances"));
        InstanceFinderPVPDialog finder = _scene.InstanceFinderPVPDialog;
        // Rows may hold empty places, hence the filter; the arena Map4 (10) comes before Map3
        // (30).
        Assert.Equal(new[] { "Map4", "Map3" }, finder.Rows.Where(r => r != null).Select(r => r.MapInstance.Name));
        // The test expects this button to move the selection from Map4 to Map3 before queuing.
        Click(Button(finder, 297));
        Click(Button(finder, 37));
        Assert.Equal(3, Assert.IsType<C.GroupQueueInstance>(Sent().Single()).MapInstanceIndex);
    }

    [Fact]
    public void GroupLootIsVotedOnExpiresAndIsRemoved()
    {
        var info = new ItemInfo { Index = 3, FriendlyName = "Sword" };
        Guid first = Guid.NewGuid(), second = Guid.NewGuid(), third = Guid.NewGuid();
        // Three offers of the same item, each expiring in 60 seconds.
        foreach (Guid id in new[] { first, second, third })
            Receive(new S.GroupLootNotification { GroupLootID = id, ExpirySeconds = 60, Item = new UserItem(info), ItemInfo = info });
        GroupLootDialog loot = GameScene.LootDialogs;
        Assert.True(loot.Visible);
        // Drawing fills each cell's name label.
        loot.Draw();
        Assert.Equal("Sword", loot.Grid[2].nameLabel.Text);
        // A point 30 across and 40 down inside cell 2; hovering there must bring up the item
        // label.
        CMain.MPoint = new Point(loot.Grid[2].DisplayLocation.X + 30, loot.Grid[2].DisplayLocation.Y + 40);
        loot.Grid[2].OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        Assert.NotNull(_scene.ItemLabel);

        // Expiring the second offer makes the next Process vote None on it for player 7 and drop
        // it.
        loot.CurrentItems[1].ExpiryTime = DateTime.Now;

        _scene.Process();
        var expired = Assert.IsType<C.GroupLootItemVote>(Sent().Single());
        Assert.Equal((second, GroupLootVote.None, 7), (expired.LootID, expired.Vote, expired.PlayerIndex));

        // A Need vote on the first offer sends it and removes it, leaving only the third.
        Click(loot.Grid[0].NeedButton);
        var need = Assert.IsType<C.GroupLootItemVote>(Sent().Single());
        Assert.Equal((first, GroupLootVote.Need), (need.LootID, need.Vote));
        Assert.Equal(third, loot.CurrentItems.Single().GroupLootID);

        // Removing the last offer empties the list and hides the window.
        Receive(new S.RemoveGroupLoot { GroupLootID = third });
        Assert.Empty(loot.CurrentItems);
        Assert.False(loot.Visible);
    }

    [Fact]
    public void PokerTableShowsSeatsAndCardsAndBuysIntoAnEmptySeat()
    {
        var game = Guid.NewGuid();
        // Seat 1 appears in Player2Frame, chips are shown as "1,200", and three table cards show
        // Card1 to Card3 but not Card4.
        Receive(new S.PokerGamePacket
        {
            GameId = game, TableName = "T", MinimumBet = 50,
            Players = { new GamePlayerInfo { GameSeatIndex = 1, Name = "Ann", Chips = 1200, Class = MirClass.Taoist, Gender = MirGender.Male } },
            TableCards = { new Card { Value = Value.Ace, Suit = Suit.Spades }, new Card { Value = Value.Two, Suit = Suit.Clubs }, new Card { Value = Value.King, Suit = Suit.Hearts } },
        });
        PokerGameDialog table = _scene.PokerGameDialog;
        Assert.True(table.Visible && table.Card3.Visible && !table.Card4.Visible);
        Assert.Equal((3, 4, 50), (table.Card1.Index, table.Card2.Index, table.Card3.Index));
        Assert.Equal(("Ann", "Chips:1,200", 92), (table.Player2Frame.Name.Text, table.Player2Frame.Chips.Text, table.Player2Frame.AvatarImage.Index));

        // The dealt cards go to the frame of seat 1.
        Receive(new S.PlayerCardsPacket { SeatIndex = 1, PlayerCards = { new Card { Value = Value.Three, Suit = Suit.Diamonds }, new Card { Value = Value.Ten, Suit = Suit.Hearts } } });
        Assert.Equal((9, 38), (table.Player2Frame.Card1.Index, table.Player2Frame.Card2.Index));

        Click(table.Player1Frame.EmptySeat);
        // Key 27, Escape, closes the join form; clicking the empty seat again brings it back with
        // 100 chips filled in.
        table.JoinSeatForm.OnKeyPress(new KeyPressEventArgs((char)27));
        Assert.False(table.JoinSeatForm.Visible);
        Click(table.Player1Frame.EmptySeat);
        Assert.True(table.JoinSeatForm.Visible);
        Assert.Equal("100", table.JoinSeatForm.Chips.Text);
        _scene.Draw(); // a frame first, as the game draws one before the click
        Rectangle create = table.JoinSeatForm.CreateButton.DisplayRectangle;
        ClickAt(new Point(create.X + create.Width / 2, create.Y + create.Height / 2)); // the form lies above the seats
        var join = Assert.IsType<C.CardGameJoinSeat>(Sent().Single());
        // The empty seat of Player1Frame is seat 0, and the join carries the game, that seat and
        // the 100 chips.
        Assert.Equal((game, 0, 100), (join.GameId, join.SeatIndex, join.Chips));

        // Four table cards show Card4 but not Card5.
        var turn = new S.PokerGamePacket { GameId = game, TableName = "T" };
        for (int i = 0; i < 4; i++) turn.TableCards.Add(new Card { Value = Value.Ten, Suit = Suit.Clubs });
        Receive(turn);
        Assert.True(table.Card4.Visible && !table.Card5.Visible);
    }

    [Fact]
    public void JackpotTakesABetAndRevealsTheRoll()
    {
        // A pot of 20000000 reads "20M".
        Receive(new S.NPCPublicGamble { CurrentPot = 20000000 });
        NPCPublicGamblingDialog gamble = _scene.NPCPublicGamblingDialog;
        Assert.True(gamble.Visible);
        Assert.Equal("Prize Pool 20M", gamble.CurrentPot.Text);

        // Bets is zero-based, so Bets[41] stakes number 42 once the message box is confirmed.
        Click(gamble.Bets[41]);
        Click(_scene.Controls.OfType<MirMessageBox>().Last().OKButton);
        Assert.Equal(42u, Assert.IsType<C.PublicGamble>(Sent().Single()).Number);

        // A roll equal to the bet must, after a Process with CMain.Time moved on by one, show Try
        // Again, two number images and the winning text.
        Receive(new S.GambleRollValue { RolledValue = 42, BetValue = 42 });
        CMain.Time++;
        _scene.Process();
        Assert.Equal((true, 83, 81), (gamble.TryAgain.Visible, gamble.RolledValue1.Index, gamble.RolledValue2.Index));
        Assert.Equal("You have won you crazy bastard!", gamble.Description.Text);
    }

    [Fact]
    public void TownDefenseShowsTheTownCountsDownAndHidesWhenNoDefenseIsOn()
    {
        // Phase 1 counts down to the start: 75 seconds read "Begins in 1:15"; phase 0 hides the
        // window.
        Receive(new S.TownDefenseState { Phase = 1, TownHP = 300, TownMaxHP = 900, ContributionPercent = 100, SecondsRemaining = 75, MapTitle = "Bichon" });
        TownDefenseDialog town = _scene.TownDefenseDialog;
        Assert.True(town.Visible);
        Assert.Equal(("Bichon - Town Defense", "300 / 900", "Begins in 1:15"), (town.TitleLabel.Text, town.TownHPLabel.Text, town.TimerLabel.Text));
        Assert.Equal("Reward Progress: 100%", town.ContributionLabel.Text);
        Receive(new S.TownDefenseState { Phase = 0 });
        Assert.False(town.Visible);
    }

    [Fact]
    public void TeamOfferShowsTheTeamsAndJoinsOne()
    {
        var match = Guid.NewGuid();
        // Each team count is shown out of 5.
        Receive(new S.JoinGame { MatchID = match, TeamOnePlayers = 2, TeamTwoPlayers = 4 });
        JoinGameDialog join = _scene.JoinGameDialog;
        Assert.Equal(("Team One 2/5", "Team two 4/5"), (join.TeamOne.Text, join.TeamTwo.Text));
        // Joining team two sends the match, player 7 and TeamTwo, then hides the window.
        Click(join.JoinTeamTwo);
        var team = Assert.IsType<C.JoinTeam>(Sent().Single());
        Assert.Equal((match, 7u, GameTeam.TeamTwo), (team.MatchID, team.PlayerIndex, team.Team));
        Assert.False(join.Visible);
    }

    [Fact]
    public void StatUpgradeAsksForTheChosenItemAndStatAndTakesTheResult()
    {
        var ring = new UserItem(new ItemInfo { Index = 9, Name = "Ring" });
        // The ring goes into the left ring slot, which the upgrade window's grid mirrors.
        GameScene.User.Equipment[(int)EquipmentSlot.RingL] = ring;
        Receive(new S.NPCStatUpgrade());
        NPCStatUpgradeDialog upgrade = _scene.NPCStatUpgradeDialog;
        Assert.True(upgrade.Visible && _scene.InventoryDialog.Visible);

        // Upgrade with no item chosen sends nothing.
        Click(upgrade.UpgradeButton);
        Assert.Empty(Sent());
        MirItemCell chosen = upgrade.Grid[(int)EquipmentSlot.RingL];
        Click(chosen);
        // Once chosen, the cell is drawn with a lime mark just left of it, 9 pixels down from its
        // top.
        chosen.Draw();
        var buffer = (Bitmap)typeof(CMain).GetField("BackBuffer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(Color.Lime.ToArgb(), buffer.GetPixel(chosen.DisplayLocation.X - 1, chosen.DisplayLocation.Y + 9).ToArgb());
        Rectangle box = upgrade.SelectStatType.DisplayRectangle;
        // Just inside the right edge, seven box heights plus 7 pixels below the stat box; the
        // assert makes sure this point also lies over an equipment cell, so the opened list must
        // take the click before that cell.
        Point accuracy = new Point(box.Right - 4, box.Bottom + 7 * box.Height + 7);
        Assert.Contains(upgrade.Grid, cell => cell?.DisplayRectangle.Contains(accuracy) == true);
        // Clicking the box opens its list, and the click below picks Accuracy, which the request
        // must carry with the ring's slot.
        ClickAt(box.Location);
        ClickAt(accuracy);
        Click(upgrade.UpgradeButton);
        var request = Assert.IsType<C.StatUpgradeItem>(Sent().Single());
        Assert.Equal(((byte)EquipmentSlot.RingL, StatUpgradeType.Accuracy), (request.Slot, request.Stat));

        // The result empties that slot in both the window and the user's equipment, whichever stat
        // it reports.
        Receive(new S.StatUpgradeResult { Slot = (byte)EquipmentSlot.RingL, Stat = StatUpgradeType.MC });
        Assert.Null(upgrade.Grid[(int)EquipmentSlot.RingL].Item);
        Assert.Null(GameScene.User.Equipment[(int)EquipmentSlot.RingL]);
    }
}
