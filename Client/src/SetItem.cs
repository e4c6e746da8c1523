/// <summary>
/// Records a set name, its item type and an availability flag, all given through the constructor.
/// </summary>
public class SetItem
{
    public bool IsAvailable { get; set; }
    public string SetName { get; set; }
    public ItemType Type { get; set; }

    public SetItem(string setName, bool isAvail, ItemType type)
    {
        SetName = setName;
        IsAvailable = isAvail;
        Type = type;
    }
}
