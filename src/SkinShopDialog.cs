/// <summary>
/// 皮肤购买界面脚本
/// </summary>
public class SkinShopDialog : BaseDialog
{
}
