/*
 * Fades out and destroys the guide when the game's wake-up event fires, subscribing in Start and
 * unsubscribing on destroy.
 */
using static Reg;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 引导猫
/// </summary>
public class Guide : MonoBehaviour, IWakeUpHandler
{
    private void Start()
    {
        EventDispatcher.AddEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);
    }
    public void OnWakeUp(AppEvent eventData)
    {
        GetComponent<Animator>().enabled = false;
        // The object is destroyed only once the half-second fade has completed.
        GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);
    }
}
