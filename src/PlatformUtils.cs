using UnityEngine;

// Stand-in for the bridge to the platform's analytics SDK (its native plugin is not part of this
// build): each event is written to the log instead.
public static class PlatformUtils
{
    public static void ReportEvent(string category, string action, string label)
    {
        Debug.Log("ReportEvent: " + category + ", " + action + ", " + label);
    }

    public static void ReportEventByFireBase(string eventName, string json)
    {
        Debug.Log("ReportEventByFireBase: " + eventName + ", " + json);
    }
}
