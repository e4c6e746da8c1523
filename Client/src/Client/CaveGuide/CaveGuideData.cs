/*
 * The cave guide's data: which monsters live in which cave, read from the plain text file
 * CaveGuide.txt beside the exe. Each line is "cave|monster|library|image|x|y": the monster's
 * picture is that image of the library (a path under Data), drawn at x,y on the cave's map (0,0
 * lets the map place it). Empty lines and lines starting with # are skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Client.CaveGuide
{
    public class CaveMob
    {
        public string CaveName, Name, Library;
        public int Image;
        public Point Location;
    }

    public static class CaveGuideData
    {
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CaveGuide.txt");

        private static readonly List<CaveMob> Mobs = new List<CaveMob>();

        public static void Reload()
        {
            Mobs.Clear();
            if (!File.Exists(FileName)) return;

            foreach (string line in File.ReadAllLines(FileName))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] parts = line.Split('|');
                Mobs.Add(new CaveMob
                {
                    CaveName = parts[0].Trim(),
                    Name = parts[1].Trim(),
                    Library = parts[2].Trim(),
                    Image = int.Parse(parts[3]),
                    Location = new Point(int.Parse(parts[4]), int.Parse(parts[5]))
                });
            }
        }

        public static List<CaveMob> GetMobsForCave(string caveName)
        {
            return Mobs.FindAll(mob => string.Equals(mob.CaveName, caveName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
