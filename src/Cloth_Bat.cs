/// <summary>
/// Outfit with the Cloth_Bat back item and an empty neck slot.
/// </summary>
public class Cloth_Bat:Cloth
{
    public Cloth_Bat()
    {
        BackDressUp = "Cloth_Bat";
        NeckDressUp = string.Empty;
    }
}
