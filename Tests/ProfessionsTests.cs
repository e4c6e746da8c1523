/*
 * Drives the client's game scene as a player would. Server packets go into GameScene.ProcessPacket
 * and controls get a synthetic left click. Then the packets the client queued are checked. Scene
 * replaces the static MapObject.User and MirScene.ActiveScene with a fresh user and scene, then
 * calls Sent to drop older packets. The later calls show that Sent returns the packets queued
 * since its previous call and clears them, so each check sees only its own step. xUnit creates one
 * instance per test and disposes it. Dispose then clears the same statics and the selected item
 * cell, so no test inherits another's user, scene or selection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirObjects;
using Client.Envir;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using Xunit;
using static SentPackets;
using C = ClientPackets;
using S = ServerPackets;

public class ProfessionsTests : IDisposable
{
    /// <summary>
    /// One left click at (0, 0), reused for every click in these tests.
    /// </summary>
    private static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

    private static GameScene Scene(TradeProfessionType profession = TradeProfessionType.None)
    {
        // The user starts in a safe zone with the given trade profession; the default gives None.
        MapObject.User = new UserObject(new S.UserInformation { Name = "Anna", TradeProfession = profession }) { InSafeZone = true };
        var scene = new GameScene();
        MirScene.ActiveScene = scene;
        Sent();
        return scene;
    }

    public void Dispose()
    {
        MirScene.ActiveScene = null;
        MapObject.User = null;
        GameScene.SelectedCell = null;
        Sent();
    }

    /// <summary>
    /// Menu entries are matched by their visible text, taking the first button with that text.
    /// </summary>
    private static MirButton MenuButton(GameScene scene, string text) => scene.MenuDialog.Controls.OfType<MirButton>().First(b => b.Text == text);

    [Fact]
    public void ParagonTreeChosenInTheWindowIsSavedOnCloseAndTheStatsAddProfessionAndSetBonuses()
    {
        GameScene scene = Scene();
        // The first tree spell requires 5, below the paragon level of 10 sent next.
        scene.ProcessPacket(new S.ParagonAttributesMax { MaxAttributes = new AttributesMaxPoints { ParagonTreeSpell1Req = 5 } });
        scene.ProcessPacket(new S.ParagonUpdate { Paragon = new ParagonInfo(), ParagonLevel = 10 });
        UserObject user = GameScene.User;
        var setPiece = new ItemInfo { Name = "Band", MinDC = 1, MaxDC = 2, Set = (ItemSet)120 };
        user.Equipment = new UserItem[18];
        // Two pieces of the same two-piece set are worn in slots 7 and 8, and the first also
        // carries a DC enchant.
        user.Equipment[7] = new UserItem(setPiece) { EnchantStat = RefinedValue.DC, EnchantMin = 3, EnchantMax = 4 };
        user.Equipment[8] = new UserItem(setPiece);
        GameScene.ItemSets[(ItemSet)120] = new ItemSetInfo { SetType = (ItemSet)120, MaxPieces = 2, DCInc1 = 5 };

        // Open the window, click the skill, confirm the prompt, click the skill again, then close
        // with the same button; the save is sent on that close.
        scene.LeftMain.ParagonButton.OnMouseClick(Left);
        scene.ParagonDialogNew.Tree1.Skill1.Icon.OnMouseClick(Left);
        scene.Controls.OfType<MirMessageBox>().Last().YesButton.OnMouseClick(Left);
        scene.ParagonDialogNew.Tree1.Skill1.Icon.OnMouseClick(Left);
        scene.LeftMain.ParagonButton.OnMouseClick(Left);

        var save = Assert.IsType<C.SaveParagon>(Sent().Last());
        Assert.Equal((byte)ParagonTalentTreeType.One, save.SelectedTree);
        Assert.True(save.SelectedTierSpell1);
        // Worked numbers: MinDC is 1 + 1 from the pieces, 3 from EnchantMin and 5 from the full
        // set; MaxDC is 2 + 2, 4 from EnchantMax and 5 from the set.
        Assert.Equal(2 + 3 + 5, user.MinDC);
        Assert.Equal(4 + 4 + 5, user.MaxDC);
    }

    [Fact]
    public void TabbedParagonWindowOpensFromTheMenuAndSavesItsPoints()
    {
        GameScene scene = Scene();
        GameScene.User.Paragon.CoreAvailablePoints = 2;
        GameScene.User.ParagonMaxAttributes = new AttributesMaxPoints { MaxLuckPoints = 5, MaxAttackSpeedPoints = 5 };
        MenuButton(scene, "Paragon (tabs)").OnMouseClick(Left);
        Assert.True(scene.ParagonDialog.Visible);
        // One add click spends one of the two core points; after Save the sent packet and the
        // local paragon both hold 1.
        scene.ParagonDialog.Attribute1Add.OnMouseClick(Left);
        scene.ParagonDialog.Save.OnMouseClick(Left);
        var save = Assert.IsType<C.SaveParagon>(Sent().Last());
        Assert.Equal(1, save.CoreAvailablePoints);
        Assert.Equal(1, GameScene.User.Paragon.CoreAvailablePoints);
        // Two toggles send enable then disable, in that order, and nothing else.
        scene.ParagonDialog.ToggleParagon.OnMouseClick(Left);
        scene.ParagonDialog.ToggleParagon.OnMouseClick(Left);
        Assert.Equal(new[] { typeof(C.EnableParagonSystem), typeof(C.DisableParagonSystem) }, Sent().Select(p => p.GetType()));
        // The server's error text appears as a label on the scene.
        scene.ProcessPacket(new S.ParagonError { Error = "Not in a safe zone." });
        Assert.Contains(scene.Controls.OfType<MirLabel>(), l => l.Text == "Not in a safe zone.");
    }

    [Fact]
    public void ProfessionTradeStartsOnlyForATradingProfession()
    {
        GameScene scene = Scene(TradeProfessionType.Herbalism);
        // Herbalism is refused locally with a message; after switching to Blacksmithing the same
        // menu entry asks for a name and sends it.
        MenuButton(scene, "Profession trade").OnMouseClick(Left);
        Assert.Contains(scene.Controls.OfType<MirLabel>(), l => l.Text == "Herbalism does not support player-to-player profession trade.");
        GameScene.User.TradeProfession = TradeProfessionType.Blacksmithing;
        MenuButton(scene, "Profession trade").OnMouseClick(Left);
        MirInputBox box = scene.Controls.OfType<MirInputBox>().Last();
        box.InputTextBox.Text = "Brom";
        box.OKButton.OnMouseClick(Left);
        Assert.Equal("Brom", Assert.IsType<C.ProfessionTradeRequest>(Sent().Last()).Name);
    }

    [Fact]
    public void ProfessionTradeWindowsTakeDepositsTheRulesAllowAndShowTheServersChance()
    {
        GameScene scene = Scene(TradeProfessionType.Blacksmithing);
        var stone = new ItemInfo { Index = 9, Name = "Stone" };
        GameScene.User.Inventory = new UserItem[46];
        // Slots 0 to 3 hold a sword, a ring and two stones; the stones' ItemIndex 9 is listed as a
        // flat bonus item in the accept packet.
        new[] { new UserItem(new ItemInfo { Name = "Sword", Type = ItemType.Weapon }), new UserItem(new ItemInfo { Name = "Ring", Type = ItemType.Ring, MaxDC = 5 }), new UserItem(stone) { ItemIndex = 9 }, new UserItem(stone) { ItemIndex = 9 } }.CopyTo(GameScene.User.Inventory, 0);
        scene.ProcessPacket(new S.ProfessionTradeAccept { Name = "Brom", InitiatorName = "Anna", ProfessionType = 1, FlatBonusItemIndexes = { 9 } });
        Assert.True(scene.TradeDialog.Visible && scene.GuestTradeDialog.Visible && scene.ProfessionTradeInfoDialog.Visible);
        // The server confirms slots 0, 1 and 2, so one stone is already in the trade.
        scene.ProcessPacket(new S.DepositTradeItem { From = 0, To = 0, Success = true });
        scene.ProcessPacket(new S.DepositTradeItem { From = 1, To = 1, Success = true });
        scene.ProcessPacket(new S.DepositTradeItem { From = 2, To = 2, Success = true });

        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 3 };
        // The second stone is refused before anything is sent, because a flat bonus item is
        // already placed.
        scene.TradeDialog.Grid[3].OnMouseClick(Left);
        Assert.Empty(Sent());
        Assert.Contains(scene.Controls.OfType<MirLabel>(), l => l.Text == "Only one flat bonus profession item can be placed in the trade at a time.");
        // Once the server returns the first stone, the same placement goes out with From 3.
        scene.ProcessPacket(new S.RetrieveTradeItem { From = 2, To = 2, Success = true });
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 3 };
        scene.TradeDialog.Grid[3].OnMouseClick(Left);
        var deposit = Assert.IsType<C.DepositTradeItem>(Sent().Last());
        Assert.Equal(3, deposit.From);

        // The success chance from the status packet is shown with a percent sign.
        scene.ProcessPacket(new S.ProfessionTradeStatus { ProfessionType = 1, InitiatorName = "Anna", WeaponName = "Sword", RefineError = "", SuccessChance = 80 });
        Assert.Equal("80%", scene.ProfessionTradeInfoDialog.SuccessChanceValueLabel.Text);
        GameScene.SelectedCell = null;
        // With no cell selected, clicking a filled trade cell asks to take that item back.
        scene.TradeDialog.Grid[0].OnMouseClick(Left);
        Assert.Equal(7, Assert.IsType<C.RetrieveTradeItem>(Sent().Last()).To); // the first empty bag slot, though belt slots are free
        // A refine cancel from the server closes the trade window.
        scene.ProcessPacket(new S.RefineCancel());
        Assert.False(scene.TradeDialog.Visible);
    }

    [Fact]
    public void ProfessionIsChosenFromTheMenuOnce()
    {
        GameScene scene = Scene();
        MenuButton(scene, "Profession").OnMouseClick(Left);
        // The profession is picked by its button's Index, the last button confirms, and Yes in the
        // long message box sends the choice.
        scene.ProfessionSystemDialog.Controls.OfType<MirButton>().First(b => b.Index == 2637).OnMouseClick(Left);
        scene.ProfessionSystemDialog.Controls.OfType<MirButton>().Last().OnMouseClick(Left);
        scene.Controls.OfType<MirLongMessageBox>().Last().YesButton.OnMouseClick(Left);
        Assert.Equal((byte)TradeProfessionType.Herbalism, Assert.IsType<C.SelectTradeProfession>(Sent().Last()).Profession);
        // Opening the station closes the chooser.
        scene.ProcessPacket(new S.OpenTradeProfessionStation { Profession = (byte)TradeProfessionType.Herbalism });
        Assert.False(scene.ProfessionSystemDialog.Visible);
        scene.HerbalismDialog.Hide();
        // Once a station has opened, the same menu entry shows that station again instead of the
        // chooser.
        MenuButton(scene, "Profession").OnMouseClick(Left);
        Assert.True(scene.HerbalismDialog.Visible && !scene.ProfessionSystemDialog.Visible);
    }

    [Fact]
    public void StatusPromptsAndSelfRefineOpenShowThePickersThatSendTheChoice()
    {
        GameScene scene = Scene(TradeProfessionType.Enchanting);
        scene.ProcessPacket(new S.ProfessionTradeAccept { Name = "Brom", InitiatorName = "Brom", ProfessionType = 4 });
        // PromptEnchantStatSelection opens the stat picker, and picking MC sends Stat 2.
        scene.ProcessPacket(new S.ProfessionTradeStatus { ProfessionType = 4, InitiatorName = "Brom", WeaponName = "Ring", RefineError = "", SuccessChance = 40, PromptEnchantStatSelection = true });
        Assert.Equal("40%", scene.ProfessionTradeInfoDialog.SuccessChanceValueLabel.Text);
        scene.ProfessionTradeEnchantStatDialog.McButton.OnMouseClick(Left);
        Assert.Equal(2, Assert.IsType<C.ProfessionTradeSelectEnchantStat>(Sent().Last()).Stat);

        // A self refine opens only the player's own trade grid, not the guest's.
        scene.ProcessPacket(new S.ProfessionSelfRefineOpen { ProfessionType = 6 });
        Assert.True(scene.TradeDialog.Visible && !scene.GuestTradeDialog.Visible);
        scene.ProfessionSelfRefineShardTierDialog.SuperButton.OnMouseClick(Left);
        Assert.Equal((byte)ProfessionSelfRefineShardTier.Super, Assert.IsType<C.ProfessionSelfRefineSelectShardTier>(Sent().Last()).Tier);
    }

    [Fact]
    public void ProfessionTradeRequestIsAnsweredAndASelfRefineTakesItsItemUntilRefined()
    {
        GameScene scene = Scene(TradeProfessionType.ShardCrafting);
        // Yes on the invite sends a reply with AcceptInvite set.
        scene.ProcessPacket(new S.ProfessionTradeRequest { Name = "Brom", ProfessionType = 6 });
        scene.Controls.OfType<MirMessageBox>().Last().YesButton.OnMouseClick(Left);
        Assert.True(Assert.IsType<C.ProfessionTradeReply>(Sent().Last()).AcceptInvite);

        GameScene.User.Inventory = new[] { new UserItem(new ItemInfo { Name = "Ring" }) { UniqueID = 5 } };
        scene.ProcessPacket(new S.ProfessionSelfRefineOpen { ProfessionType = 6 });
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 0 };
        // During a self refine, placing an item sends DepositRefineItem rather than a trade
        // deposit.
        scene.TradeDialog.Grid[0].OnMouseClick(Left);
        Assert.IsType<C.DepositRefineItem>(Sent().Last());
        // The trade cell shows the ring only after the server confirms, and a RefineItem with the
        // same UniqueID empties it again.
        scene.ProcessPacket(new S.DepositRefineItem { From = 0, To = 0, Success = true });
        Assert.Equal(5ul, scene.TradeDialog.Grid[0].Item.UniqueID);
        scene.ProcessPacket(new S.RefineItem { UniqueID = 5 });
        Assert.Null(scene.TradeDialog.Grid[0].Item);
    }

    [Fact]
    public void OnlyAnEnchanterWearsASuperEnchantAndWearingRefreshesTheStats()
    {
        GameScene scene = Scene(TradeProfessionType.Herbalism);
        UserObject user = GameScene.User;
        user.Equipment = new UserItem[18];
        // A soul-bound ring with a DC enchant: MaxDC 1 plus EnchantMax 2.
        user.Inventory = new[] { new UserItem(new ItemInfo { Name = "Ring", MaxDC = 1 }) { UniqueID = 8, SoulBoundId = 3, EnchantStat = RefinedValue.DC, EnchantMax = 2 } };
        var ring = new MirItemCell { GridType = MirGridType.Equipment, ItemSlot = 7 };
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 0 };
        // A herbalist's attempt sends nothing; switching to Enchanting lets the same click send
        // EquipItem.
        ring.OnMouseClick(Left);
        Assert.Empty(Sent());
        user.TradeProfession = TradeProfessionType.Enchanting;
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 0 };
        ring.OnMouseClick(Left);
        Assert.Equal(8ul, Assert.IsType<C.EquipItem>(Sent().Last()).UniqueID);
        scene.ProcessPacket(new S.EquipItem { Grid = MirGridType.Inventory, UniqueID = 8, To = 7, Success = true });
        // 1 from the ring plus 2 from its enchant gives 3, so the stats are refreshed when the
        // server confirms the equip.
        Assert.Equal(3, user.MaxDC);
        scene.ProcessPacket(new S.EquipItem { Grid = MirGridType.Inventory, UniqueID = 8, To = 7, Success = true });
        user.ProfessionInventory = new[] { new UserItem(new ItemInfo { Name = "Band" }) { UniqueID = 9 } };
        // Equipping from the profession inventory swaps: the band lands in slot 7 and the ring
        // already there takes the band's place in that grid.
        scene.ProcessPacket(new S.EquipItem { Grid = MirGridType.ProfessionInventory, UniqueID = 9, To = 7, Success = true });
        Assert.Equal((9ul, 8ul), (user.Equipment[7].UniqueID, user.ProfessionInventory[0].UniqueID));
    }

    /// <summary>
    /// Flattens every descendant depth-first, each control before its own children, so nested cells
    /// and buttons can be found by type.
    /// </summary>
    private static IEnumerable<MirControl> All(MirControl control) => control.Controls.SelectMany(c => new[] { c }.Concat(All(c)));

    [Fact]
    public void StationAsksForItsRecipesAndCraftsThePlacedMaterialsShowingTheResultOnItsPanel()
    {
        GameScene scene = Scene(TradeProfessionType.Herbalism);
        var herb = new ItemInfo { Index = 3, Name = "Herb" };
        GameScene.User.Inventory = new[] { new UserItem(herb) { UniqueID = 77 } };
        MenuButton(scene, "Profession").OnMouseClick(Left);
        Assert.True(scene.HerbalismDialog.Visible);
        // Opening the station asks the server for recipes, with Herbalism sent as profession 5.
        Assert.Equal(5, Assert.IsType<C.RequestTradeProfessionRecipes>(Sent().Last()).Profession);

        var recipe = new CraftingInfo { UniqueIndex = 4, Item = new ItemInfo { Name = "Potion" }, ItemList = { new CraftRequiering { ItemReq = herb } } };
        scene.ProcessPacket(new S.TradeProfessionRecipeList { Profession = 5, Recipes = { new TradeProfessionRecipeInfo { Recipe = recipe } }, CurrentTier = 2, TotalCrafts = 7, ProgressDenominator = 10 });
        // Clicking the visible preview cell leaves no item selected.
        All(scene.HerbalismDialog).OfType<MirItemCell>().First(c => c.GridType == MirGridType.TradeProfessionPreview && c.Visible && c.Enabled).OnMouseClick(Left);
        Assert.Null(GameScene.SelectedCell);
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 0 };
        All(scene.HerbalismDialog).OfType<MirItemCell>().First(c => c.GridType == MirGridType.TradeProfessionCrafting).OnMouseClick(Left);
        // The fill button is found by its Index.
        MirButton fill = All(scene.HerbalismDialog).OfType<MirButton>().First(b => b.Index == 244);
        fill.OnMouseClick(Left);
        fill.OnMouseClick(Left); // fills again from the cell the first fill took
        Assert.Equal("[Trade craft] Auto-filled materials from inventory.", scene.ChatDialog.History.Last().Key);
        scene.HerbalismDialog.CraftButton.OnMouseClick(Left);
        var craft = Assert.IsType<C.StartTradeProfessionCraft>(Sent().Last());
        // The craft carries recipe 4 and only the herb's UniqueID 77; the second fill added no
        // extra material.
        Assert.Equal(new[] { 4, 77 }, new[] { craft.RecipeUniqueIndex, (int)craft.MaterialUniqueIds.Single() });

        // The craft result updates the panel's tier and craft-count label.
        scene.ProcessPacket(new S.TradeProfessionCraftResult { State = 1, CurrentTier = 3, TotalCrafts = 8, ProgressDenominator = 10 });
        Assert.Contains(All(scene.HerbalismDialog).OfType<MirLabel>(), l => l.Text == "Tier 3  |  Crafts: 8");
    }

    [Fact]
    public void CraftingWindowOpensWithTheServersRecipeAndCraftsThePlacedMaterials()
    {
        GameScene scene = Scene();
        var herb = new ItemInfo { Index = 3, Name = "Herb" };
        GameScene.User.Inventory = new[] { new UserItem(herb) { UniqueID = 77 } };
        // The crafting info packet alone opens the panel with that recipe.
        scene.ProcessPacket(new S.CraftingInfoPacket { Info = new CraftingInfo { UniqueIndex = 9, Item = new ItemInfo { Name = "Potion" }, ItemList = { new CraftRequiering { ItemReq = herb } } } });
        Assert.True(scene.CraftingPanel.Visible);
        GameScene.SelectedCell = new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 0 };
        scene.CraftingPanel.ItemCells[0].OnMouseClick(Left);
        // The start button is found by its hint text.
        All(scene.CraftingPanel).OfType<MirButton>().First(b => b.Hint == "Start Crafting").OnMouseClick(Left);
        var start = Assert.IsType<C.StartCraftingItem>(Sent().Last());
        Assert.Equal(new[] { 9, 77 }, new[] { start.ItemIndex, (int)start.MaterialIndex.Single() });
    }

    [Fact]
    public void AutocraftFillsFromTheBagAndCraftsWhenItsBarRunsOutOnALaterFrame()
    {
        // The herb sits at slot 7 of a 46-slot bag, so the autocraft must search the bag rather
        // than use the first slot.
        GameScene scene = Scene(TradeProfessionType.Herbalism);
        var herb = new ItemInfo { Index = 3, Name = "Herb" };
        GameScene.User.Inventory = new UserItem[46];
        GameScene.User.Inventory[7] = new UserItem(herb) { UniqueID = 77 };
        MenuButton(scene, "Profession").OnMouseClick(Left);
        var recipe = new CraftingInfo { UniqueIndex = 4, Item = new ItemInfo { Name = "Potion" }, ItemList = { new CraftRequiering { ItemReq = herb } } };
        scene.ProcessPacket(new S.TradeProfessionRecipeList { Profession = 5, Recipes = { new TradeProfessionRecipeInfo { Recipe = recipe } }, ProgressDenominator = 10 });
        // The click goes to the parent of the button with Index 180, and the amount box that opens
        // is confirmed as it stands.
        All(scene.HerbalismDialog).OfType<MirButton>().First(b => b.Index == 180).Parent.OnMouseClick(Left);
        scene.Controls.OfType<MirAmountBox>().Last().OKButton.OnMouseClick(Left);
        // Drops anything sent on setup so the check below sees only what the frame sends.
        Sent();
        // Advancing CMain.Time by five seconds and running one Process frame lets the bar run out,
        // and the craft then goes out with the herb taken from the bag.
        CMain.Time += 5000;
        scene.Process();
        Assert.Equal(77ul, Assert.IsType<C.StartTradeProfessionCraft>(Sent().Last()).MaterialUniqueIds.Single());
    }

    [Fact]
    public void LayoutCommandTypedInChatTogglesTheCraftingLayoutModeInsteadOfBeingSent()
    {
        GameScene scene = Scene();
        // The flag is static on TradeProfessionCraftingPanel, so the test toggles it back; leaving
        // it on would carry into later tests.
        scene.ChatDialog.Send("/layoutcraft");
        Assert.True(TradeProfessionCraftingPanel.LayoutEditModeEnabled);
        scene.ChatDialog.Send("/layoutcraft");
        Assert.False(TradeProfessionCraftingPanel.LayoutEditModeEnabled);
        // The command is handled locally, so no chat packet reaches the server.
        Assert.Empty(Sent());
    }
}
