/// <summary>
/// Gifts offered on the result screen.
/// </summary>
public class GiftManager : Singleton<GiftManager>
{
    /// <summary>
    /// The win page offers its video button only when a rewarded video is ready to play.
    /// </summary>
    public bool IsShowWinpageVideoButton()
    {
        return Ads.RewardedVideo.IsReady();
    }
}
