/// <summary>
/// Outfit with the Cloth_Angel back item and an empty neck slot.
/// </summary>
public class Cloth_Angel : Cloth
{
    public Cloth_Angel()
    {
      
        BackDressUp = "Cloth_Angel";
        NeckDressUp = string.Empty;
    }
}
