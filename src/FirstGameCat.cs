/*
 * Holds the cat's animation until the lid collider leaves its trigger, then starts the animation
 * and meows.
 */
using DG.Tweening;
using UnityEngine;

public class FirstGameCat : MonoBehaviour
{
    private Animator ani;

    [SerializeField]
    private GameObject lid;
    
    private void Awake()
    {
        ani = GetComponent<Animator>();
        // Disabled here so no animation plays before the lid is removed.
        ani.enabled = false;
    }

    /// <summary>
    /// 在当前物体受到触发器影响退出时调用该函数
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit2D(Collider2D other)
    {
        // Only the assigned lid counts; other colliders leaving the trigger are ignored.
        if (other.gameObject == lid)
        {
            ani.enabled = true;
            ani.Play(0);
            SoundHelper.CatMeow();
        }
    }

    private void Win()
    {
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
    }
    
}
