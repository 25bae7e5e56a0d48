/// <summary>
/// Dialog context carrying a reward's skin type and asset name.
/// </summary>
public class RewardItemContext : DialogContext
{
    public Skin_Type type;
    public string asset_name;
}
