using System.IO;
using Client;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void SettingsAreSavedAndReadBackWithTrackedAchievementsPerCharacter()
    {
        string fileName = Settings.FileName, fontName = Settings.FontName;
        Settings.FileName = Path.GetTempFileName();
        try
        {
            Settings.FontName = "Futura";
            Settings.WideChat = true;
            Settings.TrackedAchievements[0] = 3;
            Settings.SaveTrackedAchievements("Anna");
            Settings.TrackedAchievements[0] = 7;
            Settings.SaveTrackedAchievements("Ben");

            Settings.FontName = "Tahoma";
            Settings.WideChat = false;
            Settings.Load();
            Assert.Equal("Futura", Settings.FontName);
            Assert.True(Settings.WideChat);
            Settings.LoadTrackedAchievements("Anna");
            Assert.Equal(new[] { 3, -1, -1, -1, -1 }, Settings.TrackedAchievements);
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
