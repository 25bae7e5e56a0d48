/// <summary>
/// Holds one skin's config entry; id stays -1 until assigned.
/// </summary>
public class SkinConfigItemData
{
    public int id { get; set; } = -1;
    public string asset_name { get; set; }
    public double price { get; set; }
    
    public SkinConfigItemData()
    {
    }
}
