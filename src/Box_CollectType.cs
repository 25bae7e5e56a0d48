/// <summary>
/// Kind of a collected box; the code names no kind but the default.
/// </summary>
public enum Box_CollectType
{
    None
}
