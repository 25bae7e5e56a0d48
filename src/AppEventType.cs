/// <summary>
/// Kinds of event sent through Reg.EventDispatcher.
/// </summary>
public enum AppEventType
{
    WAKE_UP_GAME,
    SET_ISON,
    SET_HorizontalHeight,
    HORIZONTAL_PLANE,
    EVENT_GET_REWARD
}
