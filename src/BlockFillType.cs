/// <summary>
/// Fill styles of the drawn shapes (the shop's themes).
/// </summary>
public enum BlockFillType
{
    Common = 0,
    Theme_Doodle,
    Theme_Universe
}
