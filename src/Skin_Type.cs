/// <summary>
/// Skin sections; each name is also its folder under Sprites/SkinItem.
/// </summary>
public enum Skin_Type
{
    Hats,
    Clothers,
    Themes,
    Traces
}
