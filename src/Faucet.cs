/*
 * Spawns water droplet clones at a spawn point at a fixed interval while pouring, pushing each one
 * down and slightly left, until waterYield droplets have been used. Play and Stop switch pouring
 * on and off, and keys 1 and 2 also call them. A WAKE_UP_GAME event resumes pouring while supply
 * remains, and its listener is registered in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Faucet : MonoBehaviour,IWakeUpHandler
{
    [SerializeField]
    private int waterYield;
    [SerializeField]
    private float initSpeed;
    [SerializeField]
    private float startForce;
    [SerializeField]
    private bool bl_play;
    private float timer;
    [SerializeField]
    private GameObject smallWater;
    [SerializeField]
    private GameObject bigWater;
    [SerializeField]
    private GameObject initWaterPoint;
    [SerializeField]
    private bool bl_startPlay = true;
    private List<GameObject> waterList;

    [SerializeField]
    private BeWateredTarget _beWateredTarget;

    private void Awake()
    {
        waterList = new List<GameObject>();
    }

    private void Start()
    {
        if (bl_play)
            Play();

        Reg.EventDispatcher.AddEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);

    }

    private void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);

    }

    void Update()
    {
        if (bl_play)
        {
            timer += Time.deltaTime;
            // The interval is 0.1/initSpeed seconds, so an initSpeed of 2 spawns a droplet every
            // 0.05 s.
            if (timer >= 0.1f / initSpeed)
            {
                // The count is taken before adding the new droplet, so counts 0 and 1 spawn small,
                // 2 spawns big, and every third droplet after that is big.
                if (waterList.Count %3 == 2)
                {
                    InitWater(bigWater);
                }
                else
                {
                    InitWater(smallWater);
                }
                timer = 0;
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Play();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Stop();
        }
    }

    private void InitWater(GameObject waterObj)
    {
        GameObject cloneWater = Object.Instantiate(waterObj, initWaterPoint.transform.position, Quaternion.identity, transform);
        // The clone is activated explicitly so that an inactive template still produces a live
        // droplet.
        cloneWater.SetActive(true);
        cloneWater.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.1f, -1) * startForce);
        waterList.Add(cloneWater);
        // When the supply reaches zero pouring stops, and Play then refuses to restart it.
        waterYield--;
        if (waterYield == 0)
        {
            Stop();
        }
    }

    public void Play()
    {
        if (waterYield <= 0)
            return;

        if (bl_startPlay)
            timer = 0.1f / initSpeed;
        
        bl_play = true;
    }

    public void Stop()
    {
        bl_play = false;
        // Stop resets the timer, so a later Play without bl_startPlay waits a full interval before
        // the next droplet.
        timer = 0;
    }

    private void Over()
    {
        Debug.Log("there");
        _beWateredTarget.GameOverCallBack();
    }


    /// <summary>
    /// Unlike Play, this leaves the timer untouched, so after Stop the next droplet waits a full
    /// interval.
    /// </summary>
    public void OnWakeUp(AppEvent eventData)
    {
        // As in Play, an empty supply does not pour again.
        if (waterYield > 0)
            bl_play = true;
    }
}
