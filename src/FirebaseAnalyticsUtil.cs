/// <summary>
/// Passes an event name and JSON payload unchanged to PlatformUtils' Firebase reporter.
/// </summary>
public static class FirebaseAnalyticsUtil
{
    public static void SendEvent(string eventName, string json)
    {
        PlatformUtils.ReportEventByFireBase(eventName, json);
    }
}
