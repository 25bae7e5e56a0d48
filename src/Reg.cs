/*
 * Global static state: an app event dispatcher, an ad-retry event, the current scene index and
 * mutable flags.
 */
using UnityEngine;
using UnityEngine.Events;

public static class Reg
{
    public static readonly AppEventDispatcher EventDispatcher = new AppEventDispatcher();
    public static readonly UnityEvent OnRetryShowAdTrigger = new UnityEvent();
    public static int CurrentSceneIndex = 0;
    public static bool isRecordUserBehavior = true;
    public static bool showRateUs = false;
    public static bool levelUpdatenotify = false;
    public static bool isWatchedAdCompleted = false;
}
