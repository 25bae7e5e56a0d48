/// <summary>
/// Skin_Item_Data.State values.
/// </summary>
public enum SkinItemState
{
    Lock = 0,
    Active = 1,
    TimeLimit = 2
}
