/// <summary>
/// Changes the gem balance.
/// </summary>
public class DiamondSystemCtrl : Singleton<DiamondSystemCtrl>
{
    /// <summary>
    /// Adds value to the balance; a negative value spends.
    /// </summary>
    public void UpdateDiamond(double value)
    {
        Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum += value;
    }
}
