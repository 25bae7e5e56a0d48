using UnityEngine;

/// <summary>
/// What a faucet waters; told when the watering is over, it finishes the level's target.
/// </summary>
public class BeWateredTarget : MonoBehaviour
{
    public void GameOverCallBack()
    {
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.TARGET_FINISH);
    }
}
