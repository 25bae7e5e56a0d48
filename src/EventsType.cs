/// <summary>
/// Kinds of game event sent through EventManager.
/// </summary>
public enum EventsType
{
    GAME_WIN,
    BEE_START,
    TARGET_FINISH,
    CAT_DRINK,
    SCENE_ENTER,
    FIRST_DRAWLINE,
    AxisCtrl
}
