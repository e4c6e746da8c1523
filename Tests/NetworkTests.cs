/*
 * Exercises the client's network layer against a GameServer.Server started in the same process
 * from a JSON scenario, and the Settings store against a temp file. Both tests change static
 * state: Settings.Port, MirScene.ActiveScene, Settings.FileName, the font and wide-chat settings.
 * They restore it in finally blocks so later tests see the earlier values.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Client;
using Client.MirNetwork;
using Client.MirScenes;
using Newtonsoft.Json.Linq;
using Xunit;

public class NetworkTests
{
    private class RecordingScene : MirScene
    {
        public Packet Received;
        public override void Process() { }
        /// <summary>
        /// Keeps only the last packet handed to the scene, which is all the network test needs.
        /// </summary>
        public override void ProcessPacket(Packet p) => Received = p;
    }

    [Fact]
    public void ClientPacketSentThroughNetworkGetsTheScenarioReply()
    {
        // The scenario answers the client's ClientVersion packet with an EnterInstance packet
        // whose Name is Crypt.
        var server = new GameServer.Server(JObject.Parse("{'ClientVersion': [{'EnterInstance': {'Name': 'Crypt'}}]}"), 0);
        server.Start();
        int port = Settings.Port;
        // The port is read from the server after Start rather than assumed, and the client's
        // setting is pointed at it.
        Settings.Port = server.Port;
        RecordingScene scene = new RecordingScene();
        MirScene.ActiveScene = scene;
        try
        {
            Network.Connect();
            // Network.Process is pumped by hand every 10 ms until a packet arrives or five seconds
            // pass; on timeout Received stays null and the IsType check fails.
            for (Stopwatch timer = Stopwatch.StartNew(); scene.Received == null && timer.ElapsedMilliseconds < 5000;)
            {
                Network.Process();
                Thread.Sleep(10);
            }
            Assert.Equal("Crypt", Assert.IsType<ServerPackets.EnterInstance>(scene.Received).Name);
        }
        finally
        {
            server.Stop();
            Settings.Port = port;
            MirScene.ActiveScene = null;
        }
    }

    [Fact]
    public void SettingsAreSavedAndReadBackWithTrackedAchievementsPerCharacter()
    {
        string fileName = Settings.FileName, fontName = Settings.FontName;
        Settings.FileName = Path.GetTempFileName();
        try
        {
            Settings.FontName = "Futura";
            Settings.WideChat = true;
            Settings.TrackedAchievements = new[] { 3, -1, -1, -1, -1 }; // whatever an earlier test tracked
            // Tracked achievements are stored per character name: Anna's first slot is 3, then
            // Ben's is 7 after the shared array changes.
            Settings.SaveTrackedAchievements("Anna");
            Settings.TrackedAchievements[0] = 7;
            Settings.SaveTrackedAchievements("Ben");

            // These values differ from the saved ones, so Load must overwrite them for the asserts
            // below to pass.
            Settings.FontName = "Tahoma";
            Settings.WideChat = false;
            Settings.Load();
            Assert.Equal("Futura", Settings.FontName);
            Assert.True(Settings.WideChat);
            Settings.LoadTrackedAchievements("Anna");
            Assert.Equal(new[] { 3, -1, -1, -1, -1 }, Settings.TrackedAchievements);
            // A name never saved, Cleo, reads back as five -1 slots rather than the last
            // character's values.
            Settings.LoadTrackedAchievements("Cleo");
            Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Settings.TrackedAchievements);
        }
        finally
        {
            File.Delete(Settings.FileName);
            Settings.FileName = fileName;
            Settings.FontName = fontName;
            Settings.WideChat = false;
        }
    }
}
