/// <summary>
/// String event names for the level-achieved, reward-video and hint actions, sent as analytics
/// event names.
/// </summary>
public class AppEventConstants
    {

        public const string EVENT_NAME_ACHIEVED_LEVEL = "fb_mobile_level_achieved";
        public const string EVENT_NAME_REWARD_VIDEO = "fb_mobile_initiated_checkout";
        public const string EVENT_NAME_HINT = "fb_mobile_search";
    }
