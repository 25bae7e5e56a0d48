/// <summary>
/// The player's gems.
/// </summary>
public class DiamondSystemData
{
    public double DiamondNum;
}
