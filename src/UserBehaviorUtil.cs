using UnityEngine;

// Stand-in for the bridge to the platform's user-behaviour tracking (its native plugin is not part
// of this build): each event is written to the log instead, while Reg.isRecordUserBehavior.
public static class UserBehaviorUtil
{
    public static void TrackUserBehavior(string name, string page, bool value)
    {
        if (Reg.isRecordUserBehavior)
        {
            Debug.Log("TrackUserBehavior: " + name + ", " + page + ", " + value);
        }
    }
}
