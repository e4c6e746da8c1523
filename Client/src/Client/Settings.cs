/*
 * The client's settings, kept in one plain key=value file (Settings.ini) beside the exe: Load reads
 * it at start, Save writes every public field back, keeping lines it does not know. The tracked
 * achievements are kept per character under "TrackedAchievements.<character name>".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Client
{
    /// <summary>
    /// Holds the client settings as public static fields and keeps them in a key=value file. Load
    /// reads every line into Values and copies the matching entries into the fields; Save copies
    /// the fields back into Values and writes all of Values out. Because Values keeps every key it
    /// has read, lines with no matching field survive a Save, including the per-character tracked
    /// achievement lists.
    /// </summary>
    public static class Settings
    {
        public static string FileName { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.ini");

        public static string IPAddress = "127.0.0.1";
        public static int Port = 7000;

        public static string FontName = "Tahoma";
        public static int ScreenWidth = 1024, ScreenHeight = 768;
        public static int ResolutionInt => ScreenWidth;

        public static bool WideChat, HPView = true, AnimateOrb = true, ShowGuildChat = true, ShowTargetPercentage = true;
        public static int AnimateType;
        public static bool ShowAscensionLevelTracker = true;
        public static int AscensionTrackerX = 10, AscensionTrackerY = 100;

        public static string AccountID = "", BuyGameGoldBaseUrl = "";

        public static int[] TrackedAchievements = { -1, -1, -1, -1, -1 };

        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        /// <summary>
        /// Only public static fields are included, so the FileName property is never read or
        /// written. int[] fields such as TrackedAchievements are left out and stored under their
        /// own per-character keys.
        /// </summary>
        private static IEnumerable<FieldInfo> SavedFields =>
            typeof(Settings).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType != typeof(int[]));

        public static void Load()
        {
            Values.Clear();
            if (File.Exists(FileName))
                foreach (string line in File.ReadAllLines(FileName))
                {
                    // Lines with no '=', or with '=' first, are skipped. Key and value are
                    // trimmed, and a later line with the same key overwrites an earlier one.
                    int split = line.IndexOf('=');
                    if (split > 0) Values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }

            // Fields with no key keep their defaults. Values are converted with the invariant
            // culture, so a bool saved as True reads back as true.
            foreach (FieldInfo field in SavedFields)
                if (Values.TryGetValue(field.Name, out string value))
                    field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        }

        public static void Save()
        {
            foreach (FieldInfo field in SavedFields)
                Values[field.Name] = Convert.ToString(field.GetValue(null), CultureInfo.InvariantCulture);
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        /// <summary>
        /// Fills TrackedAchievements with what was saved for the character; missing slots are -1.
        /// </summary>
        public static void LoadTrackedAchievements(string characterName)
        {
            Values.TryGetValue("TrackedAchievements." + characterName, out string value);
            // A missing key gives an empty string, whose single empty part fails to parse, so
            // every slot becomes -1. "3,7" gives 3, 7, -1, -1, -1, and any parts past the fifth
            // are ignored.
            string[] parts = (value ?? string.Empty).Split(',');
            for (int i = 0; i < TrackedAchievements.Length; i++)
                TrackedAchievements[i] = i < parts.Length && int.TryParse(parts[i], out int index) ? index : -1;
        }

        public static void SaveTrackedAchievements(string characterName)
        {
            // Writes all five slots, -1 included, then saves the whole file.
            Values["TrackedAchievements." + characterName] = string.Join(",", TrackedAchievements);
            Save();
        }
    }
}
