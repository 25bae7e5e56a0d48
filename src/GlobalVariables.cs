/// <summary>
/// State shared between scenes.
/// </summary>
public static class GlobalVariables
{
    /// <summary>
    /// Set when a trial skin is granted; the shop clears it when opened.
    /// </summary>
    public static bool showShopRedPoint;

    /// <summary>
    /// The scene the player came from; the shop's back button returns to it.
    /// </summary>
    public static string PreviousSceneName = string.Empty;
}
