/*
 * When the bee-start event fires, waits waitTime seconds and then raises the game-win event. An
 * object tagged Bee entering this trigger schedules a level retry and stops that countdown. The
 * listener is added in Awake and removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class Cat_Beehive : MonoBase
{
    [SerializeField] private float waitTime = 3f;

    private Coroutine _coroutine;

    private void Awake()
    {
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.BEE_START, StartCountDow);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.BEE_START, StartCountDow);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bee"))
        {
            Timer.Schedule(1f, Singleton<GameCtrl>.Instance.RetryLevel, this);
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }
    }

    void StartCountDow()
    {
        // Each event overwrites the handle, so only the latest countdown can be stopped.
        _coroutine = StartCoroutine(CountDow());
    }

    IEnumerator CountDow()
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
    }
}
