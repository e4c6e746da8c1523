/// <summary>
/// Pairs an item set with a public worn counter, also read via WornItems.
/// </summary>
public class ItemSets
{
    public ItemSet Set;
    public int WornCount;

    public int WornItems { get { return WornCount; } }

    public ItemSets(ItemSet s) { Set = s; }
}
