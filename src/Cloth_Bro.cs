/// <summary>
/// Outfit with the Cloth_Bro neck item and an empty back slot.
/// </summary>
public class Cloth_Bro : Cloth
{
    public Cloth_Bro()
    {
        BackDressUp = string.Empty;
        NeckDressUp = "Cloth_Bro";
    }
}
