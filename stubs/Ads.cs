// Stand-in for the ad SDK's rewarded video: no ad network is reached here, so no video is ever
// ready unless a test's own call says one is.
namespace Ads
{
    public static class RewardedVideo
    {
        private static bool ready;

        public static bool IsReady()
        {
            return ready;
        }

        /// <summary>
        /// Test-only: makes a rewarded video count as ready (or not).
        /// </summary>
        public static void SetReadyForTest(bool value)
        {
            ready = value;
        }

        internal static void Reset()
        {
            ready = false;
        }
    }
}
