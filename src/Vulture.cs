/*
 * Drives a vulture's animations, sound and particles, and declares the level won when the body
 * moves farther than a set distance from where it started. Awake caches the Animator and start
 * position, Start plays the idle animation and the sound once, and Update checks the distance each
 * frame, with isWin letting Win fire a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Vulture : FinishPet
{
    /// <summary>
    /// Each value is sent as the integer of the Animator's "Animations" parameter.
    /// </summary>
    public enum EAni {
        Idel=0,
        BeAttack=1,
        Empty=2
    }
    private bool attacking;
    private Animator ani;

    // moving farther than this from the start position wins the level
    [SerializeField]
    private float distance;
    private Vector3 initPos;

    // Win
    private bool isWin;

    AudioSource _audio;
    [SerializeField]
    private ParticleSystem _particleSystem;
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    protected void Start() {
        PlayAni(EAni.Idel);
        _audio = gameObject.GetComponent<AudioSource>();
        // An existing AudioSource keeps its own clip; only a newly added one loads the vulture
        // sound.
        if (null == _audio)
        {
            _audio = gameObject.AddComponent<AudioSource>();
            _audio.clip = Resources.Load<AudioClip>("Sound/Game_Vulture");
        }
        StartCoroutine(PlaySound());
    }

    private IEnumerator PlaySound()
    {
        _audio.volume = 0.5f;
        _audio.Play();
        yield return new WaitForSeconds(_audio.clip.length);
    }

    protected void Update() {
        // Number keys 0, 1 and 2 trigger idle, the hit animation with particles, and stopping the
        // animator by hand.
        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            PlayAni(EAni.Idel);
        }
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            PlayAni(EAni.BeAttack);
            _particleSystem.Play();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            StopAni();
        }
        if (Vector3.Distance(this.transform.position, initPos) > distance && !isWin) {
            Win();
            isWin = true;
        }
    }

    public void PlayAni(EAni eAni) {
        // Re-enables the Animator because StopAni turns it off, and a disabled Animator would not
        // play the new state.
        if (!ani.enabled) {
            ani.enabled = true;
        }
        ani.SetInteger("Animations", (int)eAni);
    }

    public void StopAni() {
        ani.enabled = false;
    }

    private void Init() {
        ani = GetComponent<Animator>();
        initPos = this.transform.position;
    }

    private void Win() {
        _audio.Stop();
        PlayAni(EAni.BeAttack);
        _particleSystem.Play();
        if (DogGame_CatPanel.Instance!=null)
        {
            DogGame_CatPanel.Instance.ChangeSmile();
        }
        EventManager.Instance.InvokingEvent(EventsType.GAME_WIN);
    }

    private void PlayEmpty() {
        PlayAni(EAni.Empty);
    }
}
