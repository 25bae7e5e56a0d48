/// <summary>
/// Holds the player's gem data.
/// </summary>
public class DiamondSystemModel : Singleton<DiamondSystemModel>
{
    private DiamondSystemData _data = new DiamondSystemData();

    public DiamondSystemData DiamondSystemdata()
    {
        return _data;
    }

    public bool DiamondIsEnough(double price)
    {
        return _data.DiamondNum >= price;
    }
}
