/*
 * Drives a live GameScene through its packet and mouse handlers to check the progress-related
 * windows: achievements and their tracker, titles, ascension, season, rankings, pets, the world
 * map and window layout. Each test gets a new instance, so the constructor runs first for every
 * test. It points Settings at a temp file, installs a fresh scene as the static
 * MirScene.ActiveScene and logs in as "Tester". Dispose undoes both. Server packets go in through
 * Receive and are serialised and parsed first; clicks go in through Click, which skips
 * hit-testing, or ClickAt, which hit-tests like the mouse. Outgoing requests are read back through
 * Sent().
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Client.CaveGuide;
using Client.Envir;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using Xunit;
using static SentPackets;
using C = ClientPackets;
using S = ServerPackets;

public class ProgressTests : System.IDisposable
{
    /// <summary>
    /// Every helper and test works on this scene; it is also the static ActiveScene, which Yes
    /// searches.
    /// </summary>
    private readonly GameScene _scene;

    public ProgressTests()
    {
        // Settings can be saved during a test, so a throwaway file keeps them apart from the real
        // settings; Dispose deletes it.
        Settings.FileName = Path.GetTempFileName();
        MirScene.ActiveScene = _scene = new GameScene();
        // Logs in at level 22, above the UnlockLevel of 20 that the ascension test sets.
        Receive(new S.UserInformation { ObjectID = 1, Name = "Tester", Level = 22 });
        // Most later steps check Sent().Single(), which fails unless the collection Sent() returns
        // holds exactly one packet.
        Sent();
    }

    public void Dispose()
    {
        // Clearing ActiveScene keeps the static scene from leaking into the next test, since xUnit
        // calls Dispose after each test.
        File.Delete(Settings.FileName);
        MirScene.ActiveScene = null;
    }

    /// <summary>Hands the packet to the scene as it comes off the wire.</summary>
    private void Receive(Packet p) => _scene.ProcessPacket(Packet.Receive(p.GetPacketBytes(), true, out _));

    /// <summary>
    /// Calls the click handler directly at 0,0, so it works even on controls that are hidden under
    /// others or placed off the window.
    /// </summary>
    private static void Click(MirControl control) => control.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

    /// <summary>Presses and lets go at the middle of control, which must lie in the game window and take the mouse there.</summary>
    private void ClickAt(MirControl control)
    {
        // Aims at the centre of the control. A control at 100,40 sized 60x20 is pressed at 130,50.
        var p = new System.Drawing.Point(control.DisplayLocation.X + control.Size.Width / 2, control.DisplayLocation.Y + control.Size.Height / 2);
        // CMain.MPoint is set before ControlAt so hover state and the hit-test both see the same
        // point.
        MirControl at = _scene.ControlAt(CMain.MPoint = p);
        // Fails if the centre is off screen or another control lies on top there, because a real
        // player could not click it either.
        Assert.True(new System.Drawing.Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeight).Contains(p) && at == control);
        at.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        at.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }

    private void ClickMenu(string text) => Click(_scene.MenuDialog.Controls.OfType<MirButton>().First(b => b.Text == text));

    /// <summary>
    /// Walks the tree depth first, yielding each control before its children.
    /// </summary>
    private static IEnumerable<MirControl> All(MirControl control) => new[] { control }.Concat(control.Controls.SelectMany(All));

    /// <summary>
    /// Joins only the visible labels, with "|" between them, so Contains checks cannot match hidden
    /// text.
    /// </summary>
    private static string Texts(MirControl control) => string.Join("|", All(control).OfType<MirLabel>().Where(l => l.Visible).Select(l => l.Text));

    /// <summary>
    /// Confirms the message box that comes last in the tree walk, starting from the static scene.
    /// </summary>
    private static void Yes() => Click(All(MirScene.ActiveScene).OfType<MirMessageBox>().Last().YesButton);

    /// <summary>
    /// Every row built here is worth 5 points and needs 10 progress, so the expected totals below
    /// are multiples of 5.
    /// </summary>
    private static ClientAchievementRow Row(int index, string name, bool completed = false) =>
        new ClientAchievementRow { Index = index, Name = name, Points = 5, Completed = completed, ShowProgress = true, RequiredProgress = 10, Description = "About " + name };

    [Fact]
    public void AchievementsOpenFillTrackCompleteAndRestoreTheSavedTrackedList()
    {
        Settings.TrackedAchievements[0] = 3;
        Settings.SaveTrackedAchievements("Tester");
        Receive(new S.UserInformation { ObjectID = 1, Name = "Tester" });

        ClickMenu("Achievements");
        Assert.IsType<C.RequestAchievements>(Sent().Single());
        // The server's total is 10 and it tracks only row 2. Row 3 appears in the tracked list
        // only because it was saved locally.
        Receive(new S.AchievementList { TotalAchievementPoints = 10, Rows = { Row(1, "First Steps", true), Row(2, "Hunter"), Row(3, "Miner"), Row(4, "Fisher") }, TrackedIndexes = { 2 } });
        Assert.Contains("Hunter", Texts(_scene.AchievementDialog));
        Assert.Equal(new[] { 3, 2 }, _scene.AchievementTrackingDialog.TrackedAchievementIds);
        AchievementRow fisher = All(_scene.AchievementDialog).OfType<AchievementRow>().Single(r => r.Achievement?.Index == 4);
        Click(fisher); // without art the window still holds the labels placed right of the rows, and its close button
        var shown = All(_scene.AchievementDialog).Where(c => c is MirLabel l && (l.Text == "Achievement Points: 10" || l.Text == "About Fisher") || c is MirButton b && b.Index == 2814);
        Assert.Equal(3, shown.Count(c => _scene.AchievementDialog.DisplayRectangle.Contains(c.DisplayRectangle) && new System.Drawing.Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeight).Contains(c.DisplayRectangle)));
        // Ticking Fisher's checkbox is expected to send a tracking request with Track set.
        Click(fisher.Controls.OfType<MirCheckBox>().Single());
        Assert.True(Assert.IsType<C.SetAchievementTracking>(Sent().Single()).Track);

        // Once Hunter is completed it leaves the tracked list, Fisher (index 4) takes its place
        // after 3, and an untrack request follows.
        Receive(new S.AchievementUpdate { Row = Row(2, "Hunter", true) });
        Assert.Equal(new[] { 3, 4 }, _scene.AchievementTrackingDialog.TrackedAchievementIds);
        var untrack = Assert.IsType<C.SetAchievementTracking>(Sent().Single());
        Assert.False(untrack.Track);

        _scene.AchievementDialog.Hide();
        // The completion arrives while the window is closed. It shows the popup and adds 5 points
        // to the 10 already known, making 15, and it drops index 3 from tracking.
        Receive(new S.AchievementComplete { AchievementIndex = 3, Name = "Miner", Points = 5 });
        Assert.True(_scene.AchievementCompletePopup.Visible);
        Assert.Equal(15, GameScene.TotalAchievementPoints);
        Assert.Equal(new[] { 4 }, _scene.AchievementTrackingDialog.TrackedAchievementIds);
        // Clicking the popup hides it and opens the achievements window.
        Click(_scene.AchievementCompletePopup);
        Assert.False(_scene.AchievementCompletePopup.Visible);
        Assert.True(_scene.AchievementDialog.Visible);

        // A new list with four tracked rows is laid out by Process. Exactly 11 of the tracker's
        // controls must have their bottom edge within the screen height.
        Receive(new S.AchievementList { Rows = { Row(4, "Fisher"), Row(5, "Cook"), Row(6, "Smith"), Row(7, "Diver"), Row(8, "Scout") }, TrackedIndexes = { 5, 6, 7, 8 } });
        _scene.AchievementTrackingDialog.Process();
        Assert.Equal(11, _scene.AchievementTrackingDialog.Controls.Count(l => l.DisplayRectangle.Bottom <= Settings.ScreenHeight));
    }

    [Fact]
    public void TitleWardrobeListsUnlockedTitlesInTheirColoursAndSelectsOne()
    {
        var appearance = PlayerTitleAppearanceData.CreateDefaults();
        // Slot 2 gets braced text and a red colour. The list shows it as "Slayer", without the
        // braces, in that colour.
        appearance.TitleText[2] = "{Slayer}";
        appearance.ForeColour[2] = System.Drawing.Color.Red.ToArgb();
        Receive(S.TitleAppearanceConfig.FromData(appearance));
        // Only title 2 is unlocked, so the "Slayer" label is unique.
        Receive(new S.UnlockedTitlesList { EquippedTitle = 0, UnlockedTitleIds = new byte[] { 2 } });

        Click(All(_scene.AchievementDialog).OfType<MirButton>().First(b => b.Hint == "Titles"));
        Assert.True(_scene.TitleWardrobeDialog.Visible);
        MirLabel slayer = All(_scene.TitleWardrobeDialog).OfType<MirLabel>().Single(l => l.Text == "Slayer");
        Assert.Equal(System.Drawing.Color.Red.ToArgb(), slayer.ForeColour.ToArgb());

        // Clicks the row that holds the label, not the label, then confirms.
        Click(slayer.Parent);
        Yes();
        Assert.Equal(2, Assert.IsType<C.SelectTitle>(Sent().Single()).TitleId);
    }

    [Fact]
    public void AscensionSpendsPointsClaimsMilestonesResetsAndTogglesTheTracker()
    {
        var config = AscensionConfigData.CreateDefaults();
        config.UnlockLevel = 20;
        config.DefaultTalentMaxRank = 5;
        config.MilestoneTitleText[3] = "Warden";
        Receive(S.AscensionConfig.FromData(config));
        // Talent 0's rank of 5 equals the DefaultTalentMaxRank set above, so that talent is
        // already full.
        Receive(new S.AscensionUpdate { AscensionLevel = 160, AscensionPoints = 3, TalentRanks = new uint[] { 5, 0, 0, 0, 0, 0, 25, 0, 0, 0, 0, 0 } });
        Assert.Equal("Ascension Lv. 160", All(_scene.AscensionLevelTrackerDialog).OfType<MirLabel>().First().Text);

        ClickMenu("Ascension");
        AcsensionDialog dialog = _scene.AcsensionDialog;
        // Both talents are clicked but only talent 1 is expected to send a request, since talent 0
        // is at its maximum rank.
        Click(dialog.TalentButtons[0]);
        Click(dialog.TalentButtons[1]);
        Assert.Equal(1, Assert.IsType<C.SpendAscensionPoint>(Sent().Single()).Talent);

        // Opening milestone 2 offers the "Warden" title as a button. Choosing it claims at once
        // with TitleChoice 0, with no confirmation.
        Click(dialog.MilestoneButtons[2]);
        Click(All(dialog).OfType<MirButton>().Single(b => b.Text == "Warden"));
        var claim = Assert.IsType<C.ChooseAscensionMilestone>(Sent().Single());
        Assert.Equal(2, claim.MilestoneIndex);
        Assert.Equal(0, claim.TitleChoice);
        // Milestone 1 asks first, so its claim is sent only after Yes.
        Click(dialog.MilestoneButtons[1]);
        Yes();
        Assert.Equal(1, Assert.IsType<C.ChooseAscensionMilestone>(Sent().Single()).MilestoneIndex);

        Click(dialog.ResetButton);
        Yes();
        Assert.IsType<C.ResetAscensionPoints>(Sent().Single());

        // The window's single checkbox turns the level tracker off, both in Settings and on
        // screen. The test then turns the setting back on by hand.
        Click(All(dialog).OfType<MirCheckBox>().Single());
        Assert.False(Settings.ShowAscensionLevelTracker || _scene.AscensionLevelTrackerDialog.Visible);
        Settings.ShowAscensionLevelTracker = true;

        // One scene Process call is expected to show the spell bar; slot 0 then starts a summon of
        // type 0.
        _scene.Process();
        Assert.True(_scene.AscensionSpellBarDialog.Visible);
        Click(_scene.AscensionSpellBarDialog.Slots[0]);
        Assert.Equal(0, Assert.IsType<C.StartAscensionSummon>(Sent().Single()).Type);
    }

    [Fact]
    public void SeasonAsksTheServerShowsItsPageAndOpensTheRankings()
    {
        ClickMenu("Season");
        Assert.IsType<C.GetSeasonDialog>(Sent().Single());
        // Two awards at season level 1, one of them gold pass, are enough to open the page. The
        // rank is shown as "Season Rank 4".
        Receive(new S.NPCSeasonDialog { SeasonRank = 4, SeasonMaxExp = 100, Awards = { new SeasonAward { SeasonLevel = 1 }, new SeasonAward { SeasonLevel = 1, IsGoldPass = true } } });
        Assert.True(_scene.SeasonDialog.Visible);
        Assert.Equal("Season Rank 4", _scene.SeasonDialog.PlayerSeasonRank.Text);

        Click(_scene.SeasonDialog.SeasonRankingButton);
        Assert.True(_scene.AdvRankingDialog.Visible);
        // The ranking button opens the ranking window and requests the non-PvP board.
        Assert.False(Assert.IsType<C.GetAdvRanking>(Sent().Single()).IsPvP);
        Receive(new S.AdvRankings { Listings = { new AdvRank_Character_Info { Rank = 1, Name = "Mira", Class = MirClass.Wizard, GameLevel = 20, SeasonLevel = 7 } } });
        // Each listing is shown as rank, name, class, game level and season level on one line.
        Assert.Contains("1. Mira  Wizard Lv.20  Season Lv.7", Texts(_scene.AdvRankingDialog));
    }

    [Fact]
    public void RankingBoardShowsTheServersListInspectsARowAndAsksForAClass()
    {
        ClickMenu("Rankings");
        // The request the menu sends is read off unchecked.
        Sent();
        Receive(new S.Rankings { Listings = { new Rank_Character_Info { PlayerId = 2, Name = "Mira", level = 20, Class = MirClass.Wizard } } });
        RankingDialog.RankingRow row = _scene.RankingDialog.Rows[0];
        Assert.Equal("Mira", row.NameLabel.Text);

        // Sets the clock one tick past GameScene.InspectTime before the row click, which must then
        // send an Inspect.
        CMain.Time = GameScene.InspectTime + 1;
        Click(row);
        var inspect = Assert.IsType<C.Inspect>(Sent().Single());
        // The Inspect carries the listed PlayerId (2) as ObjectID and is marked as coming from the
        // rankings.
        Assert.True(inspect.ObjectID == 2 && inspect.Ranking);
        // Class button 3 asks the server for the board filtered to class 3.
        Click(_scene.RankingDialog.ClassButtons[3]);
        Assert.Equal(3, Assert.IsType<C.GetRanking>(Sent().Single()).ClassFilter);
    }

    [Fact]
    public void PetWindowListsThePetsFollowsTheSummonedOneAndSummons()
    {
        Receive(new S.UpdatePetSystemList { Pets = { new ClientUserPet { PetType = PetSystemType.Ghastly, CustomName = "Spook" } } });
        ClickMenu("Pets");
        PetSystemDialog dialog = _scene.PetSystemDialog;
        Assert.Equal("Spook", dialog.PetButtons[0].NameLabel.Text);
        // Selecting the pet by its icon fills the name field in the detail panel.
        Click(dialog.PetButtons[0].IconButton);
        Assert.Equal("Spook", dialog.PetName.Text);
        Click(dialog.SummonButton);
        Assert.True(Assert.IsType<C.UpdatePetSystem>(Sent().Single()).SummonMe);

        // The server's confirmation sets the summoned flag on the user and shows the dismiss
        // button, enabled.
        Receive(new S.NewPetSystemPet { PetType = PetSystemType.Ghastly, Summoned = true });
        Assert.True(GameScene.User.PetSystemSummoned);
        Assert.True(dialog.DismissButton.Visible && dialog.DismissButton.Enabled);
    }

    [Fact]
    public void WorldMapOpensATownThenACaveWithTheCaveGuidesMonsters()
    {
        _scene.BuffSystem.Show();
        Click(All(_scene.BuffSystem).OfType<MirLabel>().Single(l => l.Text == "BichonWall"));
        // More than one "NaturalCave" label exists; only the visible one, opened by the town
        // click, is clicked.
        Click(All(_scene.BuffSystem).OfType<MirLabel>().Single(l => l.Text == "NaturalCave" && l.Visible));
        // The cave's preview slots must list exactly these two monsters, in this order.
        Assert.Equal(new[] { "Cave Bat", "Cave Spider" }, All(_scene.BuffSystem).OfType<CaveMobPreviewSlot>().Select(s => s.MobName));
    }

    [Fact]
    public void WindowsSizedFromTheirChildrenLieInsideTheGameWindow()
    {
        var screen = new System.Drawing.Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeight);
        // Each window is forced visible and drawn, so its size and location come from its
        // children, before its bounds are checked against the screen.
        foreach (MirControl window in new MirControl[] { _scene.CharacterDialog, _scene.CraftingPanel, GameScene.LootDialogs, _scene.AchievementDialog, _scene.SeasonDialog,
            _scene.ParagonDialog, _scene.ParagonDialogNew, _scene.PetSystemDialog, _scene.RankingDialog, _scene.StorageDialog, _scene.PokerGameDialog })
        {
            window.Visible = true;
            window.Draw();
            // Where it was drawn: the poker table (1050x850) fits nowhere and lies from 0,0.
            Assert.True(window == _scene.PokerGameDialog ? window.Location.IsEmpty : screen.Contains(new System.Drawing.Rectangle(window.Location, window.Size)), window.GetType().Name);
        }
    }

    [Fact]
    public void DialogsLaidOutFromTheirSizeTakeTheirClicksWithoutArt()
    {
        // No title appearance config is received here, so title 2 is labelled with its plain
        // default "Title 2".
        Receive(new S.UnlockedTitlesList { UnlockedTitleIds = new byte[] { 2 } });
        _scene.TitleWardrobeDialog.ShowDialog();
        // Unlike the wardrobe test, this click goes through hit-testing, so the row must be on
        // screen and on top at its centre.
        ClickAt(All(_scene.TitleWardrobeDialog).OfType<MirLabel>().Single(l => l.Text == "Title 2").Parent);
        Yes();
        Assert.Equal(2, Assert.IsType<C.SelectTitle>(Sent().Single()).TitleId);

        // Eighteen empty slots with only the left ring filled, an item of index 9.
        GameScene.User.Equipment = new UserItem[18];
        GameScene.User.Equipment[(int)EquipmentSlot.RingL] = new UserItem(new ItemInfo { Index = 9 });
        Receive(new S.NPCStatUpgrade());
        NPCStatUpgradeDialog upgrade = _scene.NPCStatUpgradeDialog;
        // Every cell of the upgrade grid must take a real click at its centre; the empty grid
        // entries are skipped.
        foreach (MirControl cell in upgrade.Grid.Where(c => c != null))
            ClickAt(cell);
        // Stat type 2 is chosen directly, and the test then expects the request to name MC for the
        // RingL slot.
        upgrade.OnStatTypeSelect(2);
        ClickAt(upgrade.UpgradeButton);
        var request = Assert.IsType<C.StatUpgradeItem>(Sent().Single());
        Assert.Equal(((byte)EquipmentSlot.RingL, StatUpgradeType.MC), (request.Slot, request.Stat));

        Receive(new S.AscensionUpdate { AscensionPoints = 1, TalentRanks = new uint[12] });
        AcsensionDialog ascension = _scene.AcsensionDialog;
        ascension.Show();
        var labels = ascension.TalentRankLabels.Concat(ascension.MilestoneLabels).Select(l => l.DisplayRectangle).ToList();
        // Each rank or milestone label may intersect only itself, so no two of them overlap.
        Assert.All(labels, a => Assert.Single(labels, b => a.IntersectsWith(b)));
        // With one point and all ranks at 0, a hit-tested click on talent 6 spends the point
        // there.
        ClickAt(ascension.TalentButtons[6]);
        Assert.Equal(6, Assert.IsType<C.SpendAscensionPoint>(Sent().Single()).Talent);
    }
}
