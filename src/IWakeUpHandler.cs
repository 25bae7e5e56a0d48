/// <summary>
/// Objects that resume when the game is woken up (AppEventType.WAKE_UP_GAME).
/// </summary>
public interface IWakeUpHandler
{
    void OnWakeUp(AppEvent eventData);
}
