/// <summary>
/// None comes first, so an empty Slot (default(Item)) has type None.
/// </summary>
public enum ItemType
{
    None,
    Normal,
    Story,
    Note,
    Img
}

/// <summary>
/// One item row of ItemData. A Note's or Img's id is also its 1-based index into UI_Inventory's
/// noteData_objs or observeImage_objs.
/// </summary>
public struct Item
{
    public int id;
    public string name;
    public ItemType type;
}
