/*
 * Small shared helpers: the item a player sees for an item, points added, and times written out.
 */
using System.Collections.Generic;
using System.Drawing;

public static class Functions
{
    /// <summary>The item as a player of this level and class sees it; items here have one look for all, so it is origin.</summary>
    public static ItemInfo GetRealItem(ItemInfo origin, ushort level, MirClass job, List<ItemInfo> itemList)
    {
        return origin;
    }

    public static Point Add(Point p1, Point p2)
    {
        return new Point(p1.X + p2.X, p1.Y + p2.Y);
    }

    /// <summary>Seconds as days, hours, minutes and seconds, leaving out the larger parts that are zero: "1d 2h 3m 4s", "5m 0s".</summary>
    public static string PrintTimeSpanFromSeconds(long seconds)
    {
        if (seconds < 0) seconds = 0;
        long days = seconds / 86400, hours = seconds / 3600 % 24, minutes = seconds / 60 % 60;
        if (days > 0) return string.Format("{0}d {1}h {2}m {3}s", days, hours, minutes, seconds % 60);
        if (hours > 0) return string.Format("{0}h {1}m {2}s", hours, minutes, seconds % 60);
        if (minutes > 0) return string.Format("{0}m {1}s", minutes, seconds % 60);
        return string.Format("{0}s", seconds);
    }

    /// <summary>A cooldown in milliseconds as a skill bar shows it: whole seconds rounded up under a minute, else whole minutes rounded up.</summary>
    public static string FormatSkillBarCooldown(long milliseconds)
    {
        long seconds = (milliseconds + 999) / 1000;
        return seconds < 60 ? seconds + "s" : (seconds + 59) / 60 + "m";
    }
}
