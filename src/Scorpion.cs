/*
 * Drives a scorpion's Animator through one integer parameter, and the 0, 1 and 2 number keys
 * switch it to idle, hit or stopped. Awake records the starting position. Update checks each frame
 * whether the object has moved farther than distance from that position. The first time it has,
 * Win stops the sound, plays the hit animation, makes the cat panel smile if one exists, and
 * raises GAME_WIN. isWin keeps this from repeating.
 */
using UnityEngine;

public class Scorpion : MonoBehaviour
{

    /// <summary>
    /// Values are passed as the Animator's "Animations" integer, so their order must match the
    /// Animator's transitions.
    /// </summary>
    public enum EAni
    {
        Idel = 0,
        BeAttack,
        Empty
    }

    // 是否被攻击
    private bool attacking = false;
    // 动画
    private Animator ani;
    [SerializeField]
    private float distance;
    private Vector3 initPos;
    private bool isWin = false;
    private AudioSource _audio;

    void Awake()
    {
        Init();
    }

    // Use this for initialization
    protected void Start()
    {
        PlayAni(EAni.Idel);
        _audio = this.gameObject.GetComponent<AudioSource>();
        if(null == _audio)
        {
            // A clip is loaded only for a newly added AudioSource, so an existing one keeps its
            // own clip.
            _audio = this.gameObject.AddComponent<AudioSource>();
            _audio.clip = Resources.Load<AudioClip>("Sound/Game_Scorpion");
        }
    }

    private void PlaySound()
    {
        _audio.Play();
    }


    // Update is called once per frame
    protected void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            PlayAni(EAni.Idel);
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            PlayAni(EAni.BeAttack);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            StopAni();
        }

        // Example: with distance 2, a move of 2.5 units triggers Win once, because isWin is then
        // set.
        if (Vector3.Distance(transform.position, initPos) > distance && !isWin)
        {
            Win();
            isWin = true;
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="eAni"></param>
    public void PlayAni(EAni eAni)
    {
        if (ani.enabled == false)
        {
            ani.enabled = true;
        }

        // Re-enabling first lets a scorpion stopped by StopAni animate again.
        ani.SetInteger("Animations", (int)eAni);
    }


    /// <summary>
    /// 停止动画
    /// </summary>
    public void StopAni()
    {
        // Disabling the Animator freezes the current pose until PlayAni is called again.
        ani.enabled = false;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ani = GetComponent<Animator>();
        initPos = transform.position;
    }


    /// <summary>
    /// 赢了
    /// </summary>
    private void Win()
    {
        _audio.Stop();
        PlayAni(EAni.BeAttack);
        if(DogGame_CatPanel.Instance != null)
        {
            DogGame_CatPanel.Instance.ChangeSmile();
        }

        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
    }

    private void PlayEmpty()
    {
        PlayAni(EAni.Empty);
    }

}
