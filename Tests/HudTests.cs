/*
 * Runs the whole client against an in-process GameServer.Server scripted by JSON entries, then
 * drives the HUD with clicks, keys and packets, checking both the windows and the lines the server
 * prints to the console. Play resets the shared statics, points Settings.Port at the server,
 * connects, waits for the connect script's item info, runs the test's action, then pumps the
 * network until a condition on the printed log holds. Each wait gives up after five seconds with
 * the log as the failure message, and the server, port, console and active scene are put back even
 * when an assert throws.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client;
using Client.Emoji;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using Newtonsoft.Json.Linq;
using Xunit;
using S = ServerPackets;

public class HudTests
{
    /// <summary>
    /// Connect script: user Anna with 240 of 300 HP and ten inventory slots, slot 0 a rare Ring
    /// (info 1, id 10) with one red socket and slot 1 a Shard (info 2, id 11), followed by the info
    /// of both items.
    /// </summary>
    private const string Items = @"
        {'UserInformation': {'ObjectID': 1, 'Name': 'Anna', 'HP': 240, 'MaxHP': 300, 'Inventory': [
            {'Info': {'Index': 1}, 'UniqueID': 10, 'Grade': 'Rare', 'ItemSockets': [{'Id': '00000000-0000-0000-0000-000000000007', 'Type': 'Red'}]},
            {'Info': {'Index': 2}, 'UniqueID': 11}, null, null, null, null, null, null, null, null]}},
        {'NewItemInfo': {'Info': {'Index': 1, 'Name': 'Ring', 'FriendlyName': 'Ruby Ring', 'Type': 'Ring', 'Set': 30}}},
        {'NewItemInfo': {'Info': {'Index': 2, 'Name': 'Shard', 'FriendlyName': 'Red Shard', 'Type': 'ItemShard', 'Shape': 1}}}";

    /// <summary>
    /// Shared left and right clicks at (0,0); where the position matters, ClickAt sets CMain.MPoint
    /// itself.
    /// </summary>
    private static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), Right = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);

    /// <summary>
    /// Starts the client against the stand-in, whose connect entry holds Items; runs act once the
    /// scene has its user, then the frame loop until done says so of what the stand-in printed,
    /// which it gives back.
    /// </summary>
    private static string Play(string entries, Action act, Func<string, bool> done)
    {
        // The test's entries are appended straight after the connect array, so a non-empty entries
        // string has to begin with a comma; the port the server actually listens on is read back
        // from server.Port after Start.
        var server = new GameServer.Server(JObject.Parse("{'connect': [" + Items + "]" + entries + "}"), 0);
        // Console output is redirected into output so the server's printed lines can be searched;
        // the old writer comes back in finally.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // The stand-in writes from its own threads; writes and reads of output take one lock.
        TextWriter writer = TextWriter.Synchronized(output);
        Func<string> log = () => { lock (writer) return output.ToString(); };
        Console.SetOut(writer);
        server.Start();
        // Earlier tests leave a user, a scene, a selected cell and item infos in these statics,
        // and the wait below looks for item info 2, so they are cleared first.
        MapObject.User = null;
        MirScene.ActiveScene = null;
        GameScene.SelectedCell = null;
        GameScene.ItemInfoList.Clear();
        // Settings.Port is global, so it is saved here and restored in finally.
        int port = Settings.Port;
        Settings.Port = server.Port;
        try
        {
            Network.Connect();
            // The action runs only once item info 2, the last connect entry, has been handled.
            Pump(() => GameScene.ItemInfoList.Exists(i => i.Index == 2), log);
            act();
            // done is handed a fresh copy of the log on every poll.
            Pump(() => done(log()), log);
            return log();
        }
        finally
        {
            server.Stop();
            Settings.Port = port;
            Console.SetOut(console);
            MirScene.ActiveScene = null;
        }
    }

    /// <summary>Presses and lets go in the middle of control, on whatever takes the mouse there.</summary>
    private static void ClickAt(MirControl control, MouseEventArgs e)
    {
        // The centre of the control on screen, e.g. a cell drawn at x 100 that is 36 wide gives x
        // 118.
        CMain.MPoint = new Point(control.DisplayLocation.X + control.Size.Width / 2, control.DisplayLocation.Y + control.Size.Height / 2);
        // The click goes through the scene's hit test, so it reaches whichever control lies on top
        // at that point, which need not be control itself.
        MirControl target = GameScene.Scene.ControlAt(CMain.MPoint);
        target.OnMouseDown(e);
        target.OnMouseUp(e);
    }

    private static void Pump(Func<bool> done, Func<string> log)
    {
        // Handles incoming packets every 10 ms until done holds or five seconds pass; the assert
        // then fails with the log if done never held.
        for (Stopwatch timer = Stopwatch.StartNew(); !done() && timer.ElapsedMilliseconds < 5000; Thread.Sleep(10))
            Network.Process();
        Assert.True(done(), log());
    }

    [Fact]
    public void ChatShowsServerLinesAndObjectEmojisAndSendsTypedTextWithThePrefix()
    {
        // The game window, as the client's start makes it: the chat input is placed on it.
        FieldInfo form = typeof(CMain).Assembly.GetType("Client.Program").GetField("Form");
        TextBox input = null;
        string log;
        using (var window = new CMain())
        {
            form.SetValue(null, window);
            window.Show();
            // The Chat entry sends a plain line from Brom and an object chat from object 1, the
            // user, that carries an emoji token.
            log = Play(@", 'Chat': [{'Chat': {'Message': 'Brom: hi', 'Type': 'Normal'}},
                {'ObjectChat': {'ObjectID': 1, 'Text': 'Anna: hello :e03:', 'Type': 'Normal'}}]",
                () =>
                {
                    // Sent twice, the command must leave layout edit mode off, put a line starting
                    // "[MapLayout] ON" first in the history and never show up in the server log.
                    GameScene.Scene.ChatDialog.Send("/layoutmap");
                    GameScene.Scene.ChatDialog.Send("/layoutmap");
                    // The prefix is put before typed text, so "hello" must reach the server as
                    // "!hello".
                    GameScene.Scene.ChatDialog.ChatPrefix = "!";
                    input = GameScene.Scene.ChatDialog.ChatTextBox.TextBox;
                    input.Visible = true;
                    input.Focus();
                    Assert.True(input.Focused);
                    input.Text = "hello";
                    // A carriage return key press sends the line, after which focus must leave the
                    // chat box.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyPressEventArgs('\r') });
                },
                log => log.Contains("ObjectChat") && GameScene.User.Effects.Count == 1);
            form.SetValue(null, null);
            Assert.False(input.Focused); // the next key goes to the game window
        }
        Assert.Contains("<- Chat {\"Message\":\"!hello\"", log);
        Assert.DoesNotContain("layoutmap", log);
        Assert.False(BuffSystem.LayoutEditModeEnabled);
        Assert.StartsWith("[MapLayout] ON", GameScene.Scene.ChatDialog.History[0].Key);
        Assert.Equal(new[] { "Brom: hi", "Anna: hello :e03:" }, GameScene.Scene.ChatDialog.History.Skip(GameScene.Scene.ChatDialog.History.Count - 2).Select(l => l.Key));
        Assert.IsType<EmojiOverheadEffect>(Assert.Single(GameScene.User.Effects));

        // A space before a token kept as text stays: a gap of at least a space's width parts "and" from ":e99:".
        var buffer = (Bitmap)typeof(CMain).GetField("BackBuffer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        ChatDialog chat = GameScene.Scene.ChatDialog;
        chat.History.Clear();
        chat.ReceiveChat("and :e99:", ChatType.Normal);
        CMain.Graphics.Clear(Color.Black);
        chat.Draw();
        // Gathers every x in the chat's width where any of its first 13 rows has a green value
        // above 100, i.e. where the drawn text shows.
        int[] ink = Enumerable.Range(chat.DisplayLocation.X, chat.Size.Width)
            .Where(x => Enumerable.Range(chat.DisplayLocation.Y, 13).Any(y => buffer.GetPixel(x, y).G > 100)).ToArray();
        // The widest step between neighbouring inked columns must exceed 4 pixels.
        Assert.True(Enumerable.Range(1, ink.Length - 1).Max(i => ink[i] - ink[i - 1]) > 4, string.Join(",", ink));
    }

    [Fact]
    public void SocketWindowOpensFromTheCellAndAShardMovesIntoItThroughTheServer()
    {
        // The server answers the move of shard 11 into ring 10's socket, whose id matches the
        // socket given to the ring in the connect script, with success.
        Play(@", 'MoveSocketShard': [{'MoveSocketShard': {'GridFrom': 'Inventory', 'GridTo': 'ItemSockets', 'ShardUniqueID': 11, 'ItemUniqueID': 10,
                'SocketId': '00000000-0000-0000-0000-000000000007', 'Success': true}}]",
            () =>
            {
                UserItem[] items = GameScene.User.Inventory;
                (items[7], items[8], items[0], items[1]) = (items[0], items[1], null, null); // into the bag's first cells
                MirItemCell[] bag = GameScene.Scene.InventoryDialog.Grid;
                GameScene.Scene.InventoryDialog.Show();
                ClickAt(bag[0], Right);
                Assert.Same(GameScene.Scene.ItemSocketsDialog, GameScene.Scene.Controls.Last()); // it opens above the bag
                ClickAt(bag[1], Left); // picking the shard brings the bag to the front, beside the socket window
                ClickAt(GameScene.Scene.ItemSocketsDialog.Grid[0], Left);
                ClickAt(bag[0], Right);
                Assert.Same(GameScene.Scene.ItemSocketsDialog, GameScene.Scene.Controls.Last()); // and comes to the front when opened again
            },
            log => GameScene.User.Inventory[8] == null);
        // The socket window's first cell must now hold the shard, and that same object must be the
        // ring's equipped shard.
        Assert.Equal("Red Shard", GameScene.Scene.ItemSocketsDialog.Grid[0].Item.FriendlyName);
        Assert.Same(GameScene.Scene.ItemSocketsDialog.Grid[0].Item, GameScene.User.Inventory[7].ItemSockets[0].EquippedShard);
    }

    [Fact]
    public void ItemTooltipNamesTheItemInItsGradeColourWithItsSetLines()
    {
        // Sends set info for set 30, the Ring's Set in the connect script, with an AcInc2 of 3.
        Play("", () => GameScene.Scene.ProcessPacket(new S.ItemSetInfoPacket
        {
            ItemSets = { new ItemSetInfo { SetType = (ItemSet)30, SetName = "Ruby Set", AcInc2 = 3 } }
        }), log => true);
        // Belt cell 0 shows the rare Ring in inventory slot 0; hovering it builds the tooltip.
        GameScene.Scene.BeltDialog.Grid[0].OnMouseMove(Left);
        MirLabel[] lines = GameScene.Scene.ItemLabel.Controls.Cast<MirLabel>().ToArray();
        Assert.Equal(GameScene.Scene.GradeNameColor(ItemGrade.Rare), lines[0].ForeColour);
        // The name line is followed by the set name, a tier line and the AC bonus built from
        // AcInc2 3.
        Assert.Equal(new[] { "Ruby Ring", "Ruby Set", "Tier 2:", "AC +3-3" }, lines.Select(l => l.Text));
        // Belt cell 1 holds the shard, whose tooltip starts with its friendly name.
        GameScene.Scene.BeltDialog.Grid[1].OnMouseMove(Left);
        Assert.Equal("Red Shard", ((MirLabel)GameScene.Scene.ItemLabel.Controls[0]).Text);
        GameScene.Scene.InventoryDialog.OnMouseDown(Left);
        GameScene.Scene.Process();
        Assert.Same(GameScene.Scene.ItemLabel, GameScene.Scene.Controls.Last()); // a click in a window leaves the tooltip above it
    }

    [Fact]
    public void StorageOpensWithTheBagAndItemsGoInAndComeBackThroughTheServer()
    {
        // The server accepts storing from bag slot 0 into storage slot 0, and taking back storage
        // slot 2 into bag slot 7.
        Play(@", 'StoreItem': [{'StoreItem': {'From': 0, 'To': 0, 'Success': true}}], 'TakeBackItem': [{'TakeBackItem': {'From': 2, 'To': 7, 'Success': true}}]",
            () =>
            {
                Assert.False(GameScene.Scene.StorageDialog.Visible);
                // Storage slot 2 gets the item of ItemInfoList[1], the Shard (info 2), while the
                // storage window stays hidden until items are moved.
                GameScene.Scene.ProcessPacket(new S.UserStorage { Storage = new[] { null, null, new UserItem(GameScene.ItemInfoList[1]) } });
                // Picking up the Ring from belt cell 0 and dropping it on storage cell 0 asks to
                // store it from 0 to 0.
                GameScene.Scene.BeltDialog.Grid[0].OnMouseClick(Left);
                GameScene.Scene.StorageDialog.Grid[0].OnMouseClick(Left);
                // Picking up the shard from storage cell 2 and dropping it on the bag's first cell
                // asks to take it back into slot 7, which that cell shows.
                GameScene.Scene.StorageDialog.Grid[2].OnMouseClick(Left);
                GameScene.Scene.InventoryDialog.Grid[0].OnMouseClick(Left);
            },
            log => GameScene.Storage[2] == null && GameScene.User.Inventory[0] == null);
        // Opening storage must also have opened the bag.
        Assert.True(GameScene.Scene.StorageDialog.Visible && GameScene.Scene.InventoryDialog.Visible);
        Assert.Equal("Ruby Ring", GameScene.Storage[0].FriendlyName);
        Assert.Equal("Red Shard", GameScene.Scene.InventoryDialog.Grid[0].Item.FriendlyName);
    }

    [Fact]
    public void ServerPacketsFillTheBagTheInspectAndGroupWindowsAndTheOverlays()
    {
        Play("", () =>
        {
            GameScene scene = GameScene.Scene;
            scene.ProcessPacket(new S.GainedGold { Amount = 500 });
            scene.ProcessPacket(new S.GainedHonor { Amount = 5, WeeklyValue = 25, MaxWeeklyValue = 500 });
            // The inspect packet is kept so it can be handled a second time further on.
            var inspect = new S.PlayerInspect { Name = "Mira", GuildName = "Wardens", GuildRank = "Member", Equipment = new[] { new UserItem(GameScene.ItemInfoList[0]) } };
            scene.ProcessPacket(inspect);
            scene.ProcessPacket(new S.LiveOpening { Active = true, CountdownDisplay = 10 });
            // Alpha 51 of 255 becomes an opacity of 0.2, as asserted below.
            scene.ProcessPacket(new S.MapTransition { Active = true, Alpha = 51 });
            Assert.Same(scene.MapTransitionOverlay, scene.Controls.Last()); // the fade covers the windows
            // Anna added, Mira added, Anna removed: the group list ends as just Mira, and
            // DeleteGroup then empties it.
            scene.ProcessPacket(new S.AddMember { Name = "Anna" });
            scene.ProcessPacket(new S.AddMember { Name = "Mira" });
            scene.ProcessPacket(new S.DeleteMember { Name = "Anna" });
            // The bag is brought up above the inspect window before inspect is handled again.
            scene.InventoryDialog.Show();
            scene.InventoryDialog.Process();
            scene.ProcessPacket(inspect);
            Assert.Same(scene.InspectDialog, scene.Controls.Last()); // a window shown again comes to the front
            scene.ProcessPacket(new S.MapTransition { Active = true, Alpha = 51 });
            Assert.Same(scene.MapTransitionOverlay, scene.Controls.Last()); // and the next fade covers it
        }, log => true);
        GameScene s = GameScene.Scene;
        Assert.Equal("500", s.InventoryDialog.GoldLabel.Text);
        // The honor packet's weekly value is kept in a static on GameScene.
        Assert.Equal(25u, GameScene.HonorWeeklyValue);
        Assert.True(s.InspectDialog.Visible);
        Assert.Equal(new[] { "Mira", "Wardens - Member", "Ruby Ring" }, new[] { s.InspectDialog.NameLabel.Text, s.InspectDialog.GuildLabel.Text, s.InspectDialog.Grid[0].Item.FriendlyName });
        Assert.True(s.LiveOpeningDialog.Visible && s.MapTransitionOverlay.Visible);
        Assert.Equal(0.2F, s.MapTransitionOverlay.Opacity);
        Assert.Equal(new[] { "Mira" }, GroupDialog.GroupList);
        s.ProcessPacket(new S.DeleteGroup());
        Assert.Empty(GroupDialog.GroupList);
    }

    [Fact]
    public void BarButtonsAndTheirKeysOpenTheirWindowsAndLogOutAsksTheServer()
    {
        string log = Play("", () =>
        {
            GameScene s = GameScene.Scene;
            // The character button, the 'i' key, the group button, the Buy GameGold menu entry and
            // the 'q' key must each leave their window visible, as checked below.
            s.RightMain.CharacterButton.OnMouseClick(Left);
            s.OnKeyPress(new KeyPressEventArgs('i'));
            s.ChatControlBar.GroupButton.OnMouseClick(Left);
            s.MenuDialog.Controls.OfType<MirButton>().First(b => b.Text == "Buy GameGold").OnMouseClick(Left);
            s.OnKeyPress(new KeyPressEventArgs('q'));
            s.OnKeyPress(new KeyPressEventArgs('x')); // X alone does nothing
            // With Alt held the 'x' key logs out, which the server must see exactly once.
            CMain.Alt = true;
            s.OnKeyPress(new KeyPressEventArgs('x'));
            CMain.Alt = false;
            s.LeftMain.PvPButton.OnMouseClick(Left);
            // The PvP button asks for confirmation first; Yes sends EnablePvPExpSystem.
            s.Controls.OfType<MirMessageBox>().Last().YesButton.OnMouseClick(Left);
        }, log => log.Contains("<- LogOut") && log.Contains("<- EnablePvPExpSystem"));
        Assert.Single(log.Split('\n'), l => l.Contains("<- LogOut"));
        GameScene scene = GameScene.Scene;
        Assert.True(scene.LeftMain.PvPButton.Visible && scene.LeftMain.ParagonButton.Visible);
        scene.LeftMain.Process();
        // Process fills the health label from the connect script's 240 of 300 HP.
        Assert.Equal("240/300", scene.LeftMain.HealthLabel.Text);
        Assert.Equal(new[] { "LogOut ( Alt + X)", "Exit ( Alt + Q)", "Quests (Q)" }, new[] { scene.ChatControlBar.LogOutButton.Hint, scene.ChatControlBar.ExitButton.Hint, scene.RightMain.QuestButton.Hint });
        Assert.Equal(scene.ChatDialog.Location.Y - 20, scene.ChatControlBar.Location.Y); // as its size button leaves it
        Assert.True(scene.CharacterDialog.Visible && scene.CharacterDialog.CharacterPage.Visible);
        Assert.True(scene.InventoryDialog.Visible && scene.GroupDialog.Visible && scene.BuyGameGoldDialog.Visible && scene.QuestLogDialog.Visible);
        // Each menu button's text, measured with its own font, must fit within the button's width.
        Assert.All(scene.MenuDialog.Controls.OfType<MirButton>(), b => Assert.True(TextRenderer.MeasureText(b.Text, b.Font).Width <= b.Size.Width, b.Text));
    }
}
