/*
 * Spawns water droplets from initWaterPoint while playing, pushing each along WaterDir with
 * startForce, until waterYield droplets have been made.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterPipe_faucet : MonoBehaviour
{
    [SerializeField]
    private int waterYield;
    [SerializeField]
    private float initSpeed;

    // 水流方向
    public Vector2 WaterDir;
    [SerializeField]
    public float startForce;
    [SerializeField]
    private bool bl_startPlay = true;
    [SerializeField]
    private bool bl_play;
    private float timer;
    [SerializeField]
    private GameObject smallWater;
    [SerializeField]
    private GameObject bigWater;
    // 水流初始化点
    [SerializeField]
    public GameObject initWaterPoint;
    List<GameObject> waterList;

    [SerializeField]
    private BeWateredTarget _beWateredTarget;
    void Awake()
    {
        waterList = new List<GameObject>();
    }
    void Update()
    {
        if (bl_play)
        {
            timer += Time.deltaTime;
            // One droplet per 0.1/initSpeed seconds: initSpeed 2 gives one every 0.05 seconds.
            if (timer >= 0.1f / initSpeed)
            {
                // The count before adding decides size: counts 2, 5, 8 give a big droplet, so
                // every third one is big.
                if (waterList.Count % 3 == 2)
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
        // Keys 1 and 2 start and stop every faucet by hand.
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
        GameObject droplet = Instantiate(waterObj, initWaterPoint.transform.position, Quaternion.identity,this.transform);
        droplet.SetActive(true);
        droplet.GetComponent<Rigidbody2D>().AddForce(WaterDir * startForce);
        waterList.Add(droplet);
        // waterYield counts down the droplets left; at zero the faucet stops and Play refuses to
        // restart.
        waterYield--;
        if (waterYield == 0)
        {
            Stop();
        }
    }

    public void Play()
    {
        if (waterYield <= 0)
        {
            return;
        }
        if (bl_startPlay)
        {
            // Presetting the timer to the full interval makes the first droplet spawn on the next
            // Update instead of one interval later.
            timer = 0.1f / initSpeed;
        }
        bl_play = true;
    }
    public void Stop()
    {
        bl_play = false;
        // Resetting the timer means a restart without bl_startPlay waits a full interval.
        timer = 0;
    }

    private void Over() {
        _beWateredTarget.GameOverCallBack();
    }
}
