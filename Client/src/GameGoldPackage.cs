// --- Game-Gold Packages ---

public sealed class GameGoldPackage
{
    public int    Pack;
    public int    Pounds;
    public uint   GameGold;

    public GameGoldPackage(int pack, int pounds, uint gameGold)
    {
        Pack     = pack;
        Pounds   = pounds;
        GameGold = gameGold;
    }
}

public static class GameGoldPackages
{
    /// <summary>
    /// This is a fixed price list looked up by Pack, and each Pack value appears once. For example,
    /// pack 10 gives 1100 GameGold.
    /// </summary>
    public static readonly GameGoldPackage[] All = new[]
    {
        new GameGoldPackage( 5,   5,    500),
        new GameGoldPackage(10,  10,   1100),
        new GameGoldPackage(15,  15,   1650),
        new GameGoldPackage(20,  20,   2300),
    };

    /// <summary>
    /// Searches All in order; an unknown pack sets package to null and returns false.
    /// </summary>
    public static bool TryGetByPack(int pack, out GameGoldPackage package)
    {
        for (int i = 0; i < All.Length; i++)
        {
            if (All[i].Pack == pack) { package = All[i]; return true; }
        }
        package = null;
        return false;
    }

    public static bool TryGetGameGold(int pack, out uint gameGold)
    {
        GameGoldPackage p;
        if (TryGetByPack(pack, out p)) { gameGold = p.GameGold; return true; }
        // An unknown pack yields 0 together with false, so callers must check the result rather
        // than the amount.
        gameGold = 0;
        return false;
    }
}
