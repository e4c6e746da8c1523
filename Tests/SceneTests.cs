using System.Diagnostics;
using System.Threading;
using Client;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirScenes;
using Client.MirScenes.Dialogs;
using Newtonsoft.Json.Linq;
using Xunit;

public class SceneTests
{
    [Fact]
    public void UserInformationStartsTheGameSceneAndLaterPacketsReachItsState()
    {
        // Port 0 lets the listener pick a free port, read back through server.Port; the "connect"
        // entry is sent on connection.
        var server = new GameServer.Server(JObject.Parse(@"{'connect': [
            {'InSafeArea': {'Safe': false}},
            {'NewItemInfo': {'Info': {'Index': 12, 'Name': 'GoldRing'}}},
            {'UserInformation': {'ObjectID': 5, 'Name': 'Anna', 'Class': 'Wizard', 'Level': 22, 'Gold': 300, 'HonorWeeklyValue': 20,
                'Inventory': [{'Info': {'Index': 12}}, null, {'Info': {'Index': 13}}]}},
            {'InSafeArea': {'Safe': true}}]}"), 0);
        server.Start();
        int port = Settings.Port;
        Settings.Port = server.Port;
        try
        {
            Network.Connect();
            // Pumps Network.Process until the last scenario packet, InSafeArea true, reaches the
            // user, or five seconds pass.
            for (Stopwatch timer = Stopwatch.StartNew(); GameScene.User?.InSafeZone != true && timer.ElapsedMilliseconds < 5000;)
            {
                Network.Process();
                Thread.Sleep(10);
            }
            Assert.Same(GameScene.Scene, Assert.IsType<GameScene>(MirScene.ActiveScene));
            Assert.True(GameScene.User.InSafeZone);
            Assert.Equal("Anna", GameScene.User.Name);
            Assert.Equal(MirClass.Wizard, GameScene.User.Class);
            Assert.Equal(5u, GameScene.User.Id);
            Assert.Equal(300u, GameScene.Gold);
            Assert.Equal(20u, GameScene.HonorWeeklyValue);
            // Index 12 was described by the earlier NewItemInfo; index 13 never was, so slot 2 has
            // no Info.
            Assert.Equal("GoldRing", GameScene.User.Inventory[0].Info.Name);
            Assert.Null(GameScene.User.Inventory[2].Info);
            Assert.Same(GameScene.User, MapObject.User);
            Assert.Same(GameScene.User, MapControl.User);
            Assert.Same(GameScene.User, MainDialog.User);
        }
        finally
        {
            server.Stop();
            Settings.Port = port;
            // Clearing the active scene keeps this GameScene out of later tests.
            MirScene.ActiveScene = null;
        }
    }

    [Fact]
    public void EffectRunsItsFramesThenTakesItselfOffUnlessRepeating()
    {
        var owner = new MonsterObject();
        var effect = new Effect(null, 100, 4, 400, owner, 1000, false);
        var repeating = new Effect(null, 100, 4, 400, owner, 1000, false) { Repeat = true, RepeatUntil = 2000 };
        owner.Effects.AddRange(new[] { effect, repeating });
        // Time is set by hand, so frame and removal results follow these values alone.
        CMain.Time = 1300;
        Assert.Equal(3, effect.GetFrameIndex());
        CMain.Time = 1500;
        effect.Process();
        repeating.Process();
        // At 1500 the plain effect has removed itself from owner.Effects; the repeating one stays
        // until 2000.
        Assert.Equal(new[] { repeating }, owner.Effects);
        Assert.Equal(1, repeating.GetFrameIndex());
        CMain.Time = 2000;
        repeating.Process();
        Assert.Empty(owner.Effects);
    }
}
