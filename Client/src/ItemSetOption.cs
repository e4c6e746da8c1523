
/// <summary>
/// Pairs an ItemSet value with a label and returns the label as its string form.
/// </summary>
public sealed class ItemSetOption
{
    public ItemSet Set { get; }

    public string Label { get; }

    public ItemSetOption(ItemSet set, string label)
    {
        Set = set;
        Label = label;
    }

    public override string ToString()
    {
        return Label;
    }
}
