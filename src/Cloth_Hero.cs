/// <summary>
/// Outfit with the Hat_Hero neck item and an empty back slot.
/// </summary>
public class Cloth_Hero:Cloth
{
    public Cloth_Hero()
    {
        BackDressUp = string.Empty;
        NeckDressUp = "Hat_Hero";
    }
}
